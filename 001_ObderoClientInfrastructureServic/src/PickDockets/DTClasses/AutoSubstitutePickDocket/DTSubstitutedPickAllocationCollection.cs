/*
 * Response wrapper for auto-substitution. Deserialization fills the public typed list, and the
 * explicit interface member returns that same list, which IReadOnlyCollection covariance allows
 * without copying.
 */
using Obdero.Contracts.Frontend.PickDockets.AutoSubstitutePickDocket;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.PickDockets.DTClasses.AutoSubstitutePickDocket
{
	internal class DTSubstitutedPickAllocationCollection : ISubstitutedPickAllocationCollection
	{
		public IReadOnlyCollection<DTSubstitutedPickAllocation> SubstitutedPickAllocations { get; set; }

		IReadOnlyCollection<ISubstitutedPickAllocation> ISubstitutedPickAllocationCollection.SubstitutedPickAllocations => this.SubstitutedPickAllocations;
	}
}
