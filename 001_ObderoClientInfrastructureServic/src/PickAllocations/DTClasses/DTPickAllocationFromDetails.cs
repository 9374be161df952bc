/*
 * Identifies one allocation source as an id paired with a record type id; the search request
 * carries a list of these pairs.
 */
using System.Text.Json.Serialization;

namespace Obdero.Client.Infrastructure.Services.Api.PickAllocations.DTClasses
{
    using Obdero.Contracts.Frontend.PickAllocations.SearchPickAllocations;

    public class DTPickAllocationFromDetails : IPickAllocationFromDetails
    {
        #region Properties

        public int AllocationFromId { get; set; }

        public int AllocationFromRecordTypeId { get; set; }

        #endregion
    }
}
