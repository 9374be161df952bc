/*
 * Declares a member-less interface; an implementer provides nothing but the type itself.
 */
namespace Obdero.Contracts.Frontend.StorageBins;

public interface IDetailedStorageBin
{
}
