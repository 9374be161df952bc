/*
 * Holds a shipping record's additional reference strings and returns them through the
 * IShippingRecordAdditionalReferences contract as a read-only collection that the caller cannot
 * change through that type.
 */
using Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecordAdditionalReferences;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.GetAdditionalReferences
{
    internal class DTShippingRecordAdditionalReferences : IShippingRecordAdditionalReferences
    {
        public IReadOnlyCollection<string> References { get; set; }
    }
}
