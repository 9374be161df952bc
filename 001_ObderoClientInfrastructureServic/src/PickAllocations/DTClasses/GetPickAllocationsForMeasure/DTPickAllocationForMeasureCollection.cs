/*
 * Holds the get-measured response; the explicit IPickAllocationsForMeasureCollection member
 * returns the same PickAllocations sequence typed as the interface, which works because
 * IEnumerable<T> is covariant.
 */
using System.Collections.Generic;
using Obdero.Contracts.Frontend.PickAllocations.GetPickAllocationsForMeasure;

namespace Obdero.Client.Infrastructure.Services.Api.PickAllocations.DTClasses.GetPickAllocationsForMeasure
{
    public class DTPickAllocationForMeasureCollection : IPickAllocationsForMeasureCollection
    {
        #region Properties

        public IEnumerable<DTPickAllocationForMeasure> PickAllocations { get; set; }

        #endregion

        #region Implementation of IPickAllocationsForMeasureCollection

        /// <summary>
        /// Returns the stored reference rather than a copy, so changes to the concrete sequence
        /// show through the interface.
        /// </summary>
        IEnumerable<IPickAllocationForMeasure> IPickAllocationsForMeasureCollection.PickAllocations => this.PickAllocations;

        #endregion
    }
}
