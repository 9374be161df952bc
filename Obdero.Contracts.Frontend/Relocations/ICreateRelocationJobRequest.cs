/*
 * Empty request contract for creating a relocation job; no members.
 */
namespace Obdero.Contracts.Frontend.Relocations;

public interface ICreateRelocationJobRequest
{
}
