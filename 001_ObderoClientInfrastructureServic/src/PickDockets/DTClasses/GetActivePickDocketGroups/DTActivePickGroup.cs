/*
 * One active pick group, made of a label and its dockets; the typed docket list is handed to
 * interface callers through covariance without copying.
 */
using Obdero.Contracts.Frontend.PickDockets.GetActivePickDocketGroupLabels;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.PickDockets.DTClasses.GetActivePickDocketGroups
{
	internal class DTActivePickGroup : IActivePickGroup
	{
		public string Label { get; set; }
		public IReadOnlyCollection<DTActivePickGroupDocket> Dockets { get; set; }
		IReadOnlyCollection<IActivePickGroupDocket> IActivePickGroup.Dockets => this.Dockets;
	}
}
