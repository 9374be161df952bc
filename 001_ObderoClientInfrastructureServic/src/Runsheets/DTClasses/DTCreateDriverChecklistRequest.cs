/*
 * Holds the data for creating one driver checklist along with its item selections, as an
 * implementation of ICreateDriverChecklistRequest with settable properties.
 */
using System.Collections.Generic;
using Obdero.Contracts.Frontend.Freight.CreateDriverCheckListSelections;

namespace Obdero.Client.Infrastructure.Services.Api.Runsheets.DTClasses
{
    public class DTCreateDriverChecklistRequest : ICreateDriverChecklistRequest
    {
        public IDriverChecklistToCreate DriverChecklistToCreate { get; set; }
        public IEnumerable<IDriverChecklistSelectionToCreate> DriverChecklistSelections { get; set; }
    }
}
