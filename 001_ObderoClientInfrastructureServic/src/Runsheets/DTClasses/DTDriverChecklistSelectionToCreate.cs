/*
 * One item answer inside a create request, identified by item id, with its description and
 * selected flag, held in DriverChecklistSelections.
 */
using Obdero.Contracts.Frontend.Freight.CreateDriverCheckListSelections;

namespace Obdero.Client.Infrastructure.Services.Api.Runsheets.DTClasses
{
    public class DTDriverChecklistSelectionToCreate : IDriverChecklistSelectionToCreate
    {
        public int DriverChecklistItemId { get; set; }
        public string DriverChecklistItemDescription { get; set; }
        public bool Selected { get; set; }
    }
}
