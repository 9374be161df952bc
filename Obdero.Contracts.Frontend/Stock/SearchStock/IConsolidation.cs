/*
 * Declares an interface requiring a single get-only string property, Number.
 */
namespace Obdero.Contracts.Frontend.Stock.SearchStock;

public interface IConsolidation
{
    string Number { get; }
}
