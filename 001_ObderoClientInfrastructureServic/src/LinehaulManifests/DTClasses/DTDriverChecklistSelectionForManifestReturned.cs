/*
 * Holds one checklist item description and its selected flag, the element type read by
 * GetDriverChecklistSelectionsAsync.
 */
using Obdero.Contracts.Frontend.Freight.GetDriverChecklistSelection;

namespace Obdero.Client.Infrastructure.Services.Api.LinehaulManifests.DTClasses
{
    public class DTDriverChecklistSelectionForManifestReturned : IDriverChecklistSelectionReturned
    {
        public string DriverChecklistItemDescription { get; set; }

        public bool Selected { get; set; }
    }
}
