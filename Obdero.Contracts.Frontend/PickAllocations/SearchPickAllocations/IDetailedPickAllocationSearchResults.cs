/*
 * Exposes detailed pick allocation search results as an enumerable sequence of items.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.PickAllocations.SearchPickAllocations;

public interface IDetailedPickAllocationSearchResults
{
    IEnumerable<IDetailedPickAllocationSearchResult> DetailedPickAllocations { get; }
}
