/*
 * Deserialization target for SubstituteAsync. The concrete List holds the rows, and the explicit
 * interface member hands back that same list as IEnumerable<ISubstitutedPickAllocation>, so a null
 * list surfaces as null.
 */
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.PickAllocations.DTClasses.SubstitutePickAllocations
{
    using Obdero.Contracts.Frontend.PickAllocations.SubstitutePickAllocations;

    public class DTSubstitutedPickAllocationCollection : ISubstitutedPickAllocationCollection
    {
        #region Properties

        public List<DTSubstitutedPickAllocation> SubstitutedPickAllocations { get; set; }

        #endregion

        #region Implementation of ISubstitutedPickAllocationCollection

        IEnumerable<ISubstitutedPickAllocation> ISubstitutedPickAllocationCollection.SubstitutedPickAllocations => SubstitutedPickAllocations;

        #endregion
    }
}
