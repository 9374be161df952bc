/*
 * Generate-groups response. Deserialization fills the typed list, and the explicit interface
 * member returns the same list as IDocketGroup items through covariance.
 */
using Obdero.Contracts.Frontend.PickDockets.GeneratePickDocketGroupLabels;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.PickDockets.DTClasses.GenerateGroupLabels
{
	internal class DTGeneratedPickDocketGroupLabels : IGeneratedPickDocketGroupLabels
	{
		public IReadOnlyCollection<DTDocketGroup> DocketGroups { get; set; }
		IReadOnlyCollection<IDocketGroup> IGeneratedPickDocketGroupLabels.DocketGroups => this.DocketGroups;
	}
}
