/*
 * One docket's entry in the generate-groups response, with fields for its group label and an error
 * message.
 */
using Obdero.Contracts.Frontend.PickDockets.GeneratePickDocketGroupLabels;

namespace Obdero.Client.Infrastructure.Services.Api.PickDockets.DTClasses.GenerateGroupLabels
{
	internal class DTDocketGroup : IDocketGroup
	{
		public int DocketId { get; set; }
		public string GroupPickLabel { get; set; }
		public string ErrorMessage { get; set; }
	}
}
