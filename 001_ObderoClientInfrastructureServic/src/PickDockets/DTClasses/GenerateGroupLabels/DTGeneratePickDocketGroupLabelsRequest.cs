/*
 * Body of the generate-groups POST, listing the dockets to group; the service copies the caller's
 * ids into an array.
 */
using Obdero.Contracts.Frontend.PickDockets.GeneratePickDocketGroupLabels;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.PickDockets.DTClasses.GenerateGroupLabels
{
	internal class DTGeneratePickDocketGroupLabelsRequest : IGeneratePickDocketGroupLabelsRequest
	{
		public IReadOnlyCollection<int> DocketIds { get; set; }
	}
}
