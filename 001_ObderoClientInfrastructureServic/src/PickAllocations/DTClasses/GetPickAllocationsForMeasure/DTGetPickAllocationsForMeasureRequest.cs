/*
 * Body that GetPickAllocationsForMeasureAsync posts to the get-measured path; the service first
 * checks that the license plate id list is non-null and non-empty.
 */
using System.Collections.Generic;
using Obdero.Contracts.Frontend.PickAllocations.GetPickAllocationsForMeasure;

namespace Obdero.Client.Infrastructure.Services.Api.PickAllocations.DTClasses.GetPickAllocationsForMeasure
{
    internal class DTGetPickAllocationsForMeasureRequest : IGetPickAllocationsForMeasureRequest
    {
        #region Properties

        public IEnumerable<int> LicensePlateIds { get; set; }

        #endregion
    }
}
