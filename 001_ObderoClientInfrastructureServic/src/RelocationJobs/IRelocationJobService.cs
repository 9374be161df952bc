/*
 * Declares the relocation job calls for a warehouse. They reserve a job number, create a job with
 * a number and movement date, add or delete its detail lines, and confirm or cancel it. Lookups go
 * by id, by job number within a warehouse, or by unconfirmed details over a date range.
 */
using Obdero.Client.Infrastructure.Services.Api.RelocationJobs.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.RelocationJobs.ReserveRelocationNumber;
using System;
using System.Threading;

namespace Obdero.Client.Infrastructure.Services.Api.RelocationJobs;

public interface IRelocationJobService
{
    Task<IResult<DTRelocationJob>> GetRelocationJobByIdAsync(int relocationJobId, CancellationToken cancelToken = default);
    Task<IResult<DTRelocationJobCollection>> SearchRelocationJobsAsync(int warehouseId, string jobNumber, CancellationToken cancelToken = default);
    /// <summary>
    /// This works per warehouse rather than per job. Both dates are nullable, unlike the movement
    /// date that CreateJobAsync requires.
    /// </summary>
    Task<IResult<DTRelocationJobDetails>> GetUnconfirmedRelocationJobDetailsAsync(int warehouseId, DateTime? startDate, DateTime? endDate, CancellationToken cancelToken = default);
    Task<IResult<DTRelocationJobDetails>> GetRelocationJobDetailsAsync(int relocationJobId, CancellationToken cancelToken = default);
    Task<IResult> ConfirmJobAsync(int relocationJobId);
    /// <summary>
    /// Takes the job number as a string, while ReserveJobNumberAsync returns a contracts response
    /// for a warehouse.
    /// </summary>
    Task<IResult<DTCreatedRelocationJob>> CreateJobAsync(string number, int warehouseId, DateTime movementDate);
    Task<IResult<DTCreatedRelocationJobDetails>> CreateJobDetailsAsync(int relocationJobId, DTCreateRelocationJobDetailsRequest jobDetailsToCreate);
    Task<IResult> CancelJobAsync(int relocationJobId);
    /// <summary>
    /// A detail is identified by both the job id and its own id.
    /// </summary>
    Task<IResult> DeleteJobDetailAsync(int relocationJobId, int jobDetailId);
    Task<IResult<IReserveRelocationNumberResponse>> ReserveJobNumberAsync(int warehouseId);
}
