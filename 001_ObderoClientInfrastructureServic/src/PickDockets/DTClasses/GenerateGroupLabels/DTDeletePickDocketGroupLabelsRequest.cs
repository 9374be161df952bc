/*
 * Body of the delete-groups POST; the service fills it with the caller's labels copied into an
 * array.
 */
using Obdero.Contracts.Frontend.PickDockets.DeletePickDocketGroupLabels;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.PickDockets.DTClasses.GenerateGroupLabels
{
	internal class DTDeletePickDocketGroupLabelsRequest : IDeletePickDocketGroupLabelsRequest
	{
		public IReadOnlyCollection<string> GroupPickLabels { get; set; }
	}
}
