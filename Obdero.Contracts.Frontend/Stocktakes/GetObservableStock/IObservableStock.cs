/*
 * Declares an interface with no members, so implementing it adds only the type.
 */
namespace Obdero.Contracts.Frontend.Stocktakes.GetObservableStock;

public interface IObservableStock
{
}
