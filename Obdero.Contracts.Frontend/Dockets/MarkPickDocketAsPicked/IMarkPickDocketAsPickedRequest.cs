/*
 * Request contract for marking a pick docket as picked; it declares no members.
 */
namespace Obdero.Contracts.Frontend.Dockets.MarkPickDocketAsPicked;

public interface IMarkPickDocketAsPickedRequest
{
}
