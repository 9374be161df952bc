/*
 * Driver assistance codes from the search, held in a read-only counted collection.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.DriverAssistanceCodes.SearchDriverAssistanceCodes;

public interface IDriverAssistanceCodeCollection
{
    IReadOnlyCollection<IDriverAssistanceCode> DriverAssistanceCodes { get; }
}
