/*
 * Driver checklist creation request: one checklist header plus its item selections as an
 * enumerable sequence.
 */
using System.Collections.Generic;
namespace Obdero.Contracts.Frontend.Freight.CreateDriverCheckListSelections;

public interface ICreateDriverChecklistRequest
{
    IDriverChecklistToCreate DriverChecklistToCreate { get; }
    IEnumerable<IDriverChecklistSelectionToCreate> DriverChecklistSelections { get; }
}
