/*
 * Element type that GetDriverChecklistSelectionsAsync deserialises: one checklist item's
 * description and whether it was selected.
 */
using Obdero.Contracts.Frontend.Freight.GetDriverChecklistSelection;

namespace Obdero.Client.Infrastructure.Services.Api.Runsheets.DTClasses
{
    public class DTDriverChecklistSelectionForRunsheetReturned : IDriverChecklistSelectionReturned
    {
        public string DriverChecklistItemDescription { get; set; }
        public bool Selected { get; set; }
    }
}
