/*
 * Top-level response of the active-groups GET; the service deserializes into this concrete type
 * and returns it as IActivePickGroupCollection.
 */
using Obdero.Contracts.Frontend.PickDockets.GetActivePickDocketGroupLabels;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.PickDockets.DTClasses.GetActivePickDocketGroups
{
	internal class DTActivePickGroupCollection : IActivePickGroupCollection
	{
		public IReadOnlyCollection<DTActivePickGroup> PickGroups { get; set; }

		IReadOnlyCollection<IActivePickGroup> IActivePickGroupCollection.PickGroups => this.PickGroups;
	}
}
