/*
 * Exposes detailed replenishment job search results as a read-only collection.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.ReplenishmentJobs.SearchReplenishmentJobs;

public interface IDetailedReplenishmentJobCollection
{
    IReadOnlyCollection<IDetailedReplenishmentJob> ReplenishmentJobs { get; }
}
