/*
 * Body posted by LicensePlateService for both the plain and the pregenerated number reservations.
 */
using Obdero.Contracts.Frontend.LicensePlates.ReserveLicensePlateNumbers;

namespace Obdero.Client.Infrastructure.Services.Api.LicensePlates.DTClasses
{
    class DTReserveLicensePlateNumbersRequest : IReserveLicensePlateNumbersRequest
    {
        public int WarehouseId { get; set; }
        public int ReservationCount { get; set; }
    }
}
