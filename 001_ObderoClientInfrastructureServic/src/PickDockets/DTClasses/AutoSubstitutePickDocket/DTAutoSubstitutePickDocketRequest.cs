/*
 * Body of the auto-substitute POST; the docket id travels in the route, not here.
 */
using Obdero.Contracts.Frontend.PickDockets.AutoSubstitutePickDocket;

namespace Obdero.Client.Infrastructure.Services.Api.PickDockets.DTClasses.AutoSubstitutePickDocket
{
	internal class DTAutoSubstitutePickDocketRequest : IAutoSubstitutePickDocketRequest
	{
		public int LicensePlateId { get; set; }
	}
}
