/*
 * Declares an interface requiring a single get-only string property, FullName.
 */
namespace Obdero.Contracts.Frontend.Stock.SearchStock;

public interface IStorageBin
{
    string FullName { get; }
}
