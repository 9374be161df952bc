/*
 * Result of creating a shipping record for a docket, carrying the new record's id and its number.
 */
using Obdero.Contracts.Frontend.PickDockets.CreateShippingRecordForDocket;

namespace Obdero.Client.Infrastructure.Services.Api.PickDockets.DTClasses.CreateShippingRecord
{
	internal class DTCreatedShippingRecordForDocket : ICreatedShippingRecordForDocket
	{
		public int ShippingRecordId { get; set; }

		public string ShippingRecordNumber { get; set; }
	}
}
