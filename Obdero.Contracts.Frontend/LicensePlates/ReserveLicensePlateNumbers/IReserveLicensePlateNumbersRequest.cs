/*
 * Empty request contract for reserving license plate numbers; no members.
 */
namespace Obdero.Contracts.Frontend.LicensePlates.ReserveLicensePlateNumbers;

public interface IReserveLicensePlateNumbersRequest
{
}
