/*
 * Address contract with no members, used as IBranch's physical and postal address.
 */
namespace Obdero.Contracts.Frontend.Branches;

public interface IAddress
{
}
