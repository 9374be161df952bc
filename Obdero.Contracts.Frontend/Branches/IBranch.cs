/*
 * Branch contract exposing two read-only addresses: physical and postal.
 */
namespace Obdero.Contracts.Frontend.Branches;

public interface IBranch
{
    IAddress PhysicalAddress { get; }
    IAddress PostalAddress { get; }
}
