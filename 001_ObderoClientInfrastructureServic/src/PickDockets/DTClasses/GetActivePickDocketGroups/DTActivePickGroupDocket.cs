/*
 * A docket inside an active pick group, identified by both its numeric id and its docket number.
 */
using Obdero.Contracts.Frontend.PickDockets.GetActivePickDocketGroupLabels;

namespace Obdero.Client.Infrastructure.Services.Api.PickDockets.DTClasses.GetActivePickDocketGroups
{
	internal class DTActivePickGroupDocket : IActivePickGroupDocket
	{
		public int DocketId { get; set; }
		public string DocketNumber { get; set; }
	}
}
