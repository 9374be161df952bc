/*
 * Declares the license plate calls the client makes: reserving plate numbers for a warehouse,
 * creating plates from a request, and searching them. Each call wraps its payload in an IResult.
 */
using Obdero.Client.Infrastructure.Services.Api.LicensePlates.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.LicensePlates.ReservePregeneratedLicensePlateNumbers;
using Obdero.Contracts.Frontend.LicensePlates.SearchLicensePlates;

namespace Obdero.Client.Infrastructure.Services.Api.LicensePlates;

public interface ILicensePlateService
{
    Task<IResult<DTReservedLicensePlateNumbers>> ReserveLicensePlateNumbersAsync(int warehouseId, int reservationCount);
    /// <summary>
    /// This takes the same warehouse and count as ReserveLicensePlateNumbersAsync but returns a
    /// contracts interface rather than a DT class.
    /// </summary>
    Task<IResult<IReservedPregeneratedLicensePlateNumbers>> ReservePregeneratedLicensePlateNumbersAsync(int warehouseId, int reservationCount);
    Task<IResult<DTCreatedLicensePlates>> CreateLicensePlateNumbersAsync(DTCreateLicensePlatesRequest createLicensePlatesRequest);
    Task<IResult<ILicensePlateCollection>> SearchLicensePlatesAsync(DTSearchLicensePlatesRequest request, CancellationToken cancelToken = default);
}
