/*
 * Empty request contract for relocating a license plate consolidation.
 */
namespace Obdero.Contracts.Frontend.LicensePlateConsolidations.RelocateConsolidation;

public interface IRelocateConsolidationRequest
{
}
