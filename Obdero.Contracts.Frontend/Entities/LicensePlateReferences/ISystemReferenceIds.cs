/*
 * System reference ids contract; it declares no members.
 */
namespace Obdero.Contracts.Frontend.Entities.LicensePlateReferences;

public interface ISystemReferenceIds
{
}
