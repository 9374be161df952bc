/*
 * Internal response wrapper for substitutable stock; the explicit ISubstitutableStockCollection
 * member exposes the same read-only collection under the interface element type, relying on
 * IReadOnlyCollection<T> covariance.
 */
using System.Collections.Generic;
using Obdero.Contracts.Frontend.PickAllocations.GetSubstitutableStock;

namespace Obdero.Client.Infrastructure.Services.Api.PickAllocations.DTClasses.GetSubstitutableStock
{
    internal class DTSubstitutableStockCollection : ISubstitutableStockCollection
    {
        #region Properties

        public IReadOnlyCollection<DTSubstitutableStock> SubstitutableStock { get; set; }

        #endregion

        #region Implementation

        IReadOnlyCollection<ISubstitutableStock> ISubstitutableStockCollection.SubstitutableStock => SubstitutableStock;

        #endregion
    }
}
