/*
 * Holds the shipping number string returned by a reservation request.
 */
using Obdero.Contracts.Frontend.ShippingRecords.ReserveShippingNumber;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.ReserveShippingNumber
{
    internal class DTReservedShippingNumber : IReservedShippingNumber
    {
        public string ReservedShippingNumber { get; set; }
    }
}
