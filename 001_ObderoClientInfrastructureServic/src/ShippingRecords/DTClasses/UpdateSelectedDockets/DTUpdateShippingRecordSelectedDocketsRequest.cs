/*
 * Request that carries the ids of the dockets to set as selected on a shipping record.
 */
using Obdero.Contracts.Frontend.ShippingRecords.UpdateSelectedDockets;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.UpdateSelectedDockets
{
    internal class DTUpdateShippingRecordSelectedDocketsRequest : IUpdateSelectedDocketsRequest
    {
        public IReadOnlyCollection<int> SelectedDocketIds { get; set; }
    }
}
