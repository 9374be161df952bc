/*
 * Request that carries the full list of additional reference strings for a shipping record as a
 * read-only collection.
 */
using Obdero.Contracts.Frontend.ShippingRecords.UpdateShippingRecordAdditionalReferences;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.UpdateAdditionalReferences
{
    internal class DTUpdateAdditionalReferencesRequest : IUpdateShippingRecordAdditionalReferencesRequest
    {
        public IReadOnlyCollection<string> AdditionalReferences { get; set; }
    }
}
