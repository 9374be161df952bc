/*
 * Declares an interface exposing a get-only IReadOnlyCollection, with its Count, of
 * ISplitLicensePlate items.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Stock.SplitStock;

public interface ISplitLicensePlateCollection
{
    IReadOnlyCollection<ISplitLicensePlate> SplitLicensePlates { get; }
}
