using Obdero.Client.Infrastructure.Services.Api.Runsheets.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Freight.CreateDriverCheckListSelections;
using Obdero.ErpShared.Enums.Freight.Fleet;
using System.Collections.Generic;
using System.Threading;

namespace Obdero.Client.Infrastructure.Services.Api.Runsheets;

/// <summary>
/// Run sheet checklists and delivery ordering.
/// </summary>
public interface IRunsheetService
{
    /// <summary>
    /// Gets checklists (finalised and in-progress) completed for a run sheet's delivery.
    /// </summary>
    /// <param name="id">Id of run sheet.</param>
    Task<IResult<IEnumerable<DTDriverChecklistForRunsheetReturned>>> GetDriverChecklistsAsync(int id);

    /// <summary>
    /// Gets a driver checklist for a run sheet.
    /// </summary>
    /// <param name="id">Id of run sheet.</param>
    /// <param name="driverChecklistId">Id of driver checklist.</param>
    Task<IResult<IEnumerable<DTDriverChecklistSelectionForRunsheetReturned>>> GetDriverChecklistSelectionsAsync(int id, int driverChecklistId);

    /// <summary>
    /// Creates a driver checklist for a run sheet
    /// </summary>
    /// <param name="runsheetId">Id of run sheet.</param>
    /// <param name="request">Driver checklist request data.</param>
    /// <param name="checklistType">Completion type of checklist (pickup or delivery).</param>
    Task<IResult> CreateDriverChecklistAndSelectionsAsync(int runsheetId, ICreateDriverChecklistRequest request, DriverChecklistType checklistType);

    /// <summary>
    /// Optimises the order in which deliveries are received in the run sheet.
    /// </summary>
    /// <param name="runsheetId">Id of run sheet.</param>
    Task<IResult> OptimiseRunsheetAsync(int runsheetId, CancellationToken cancelToken = default);
}
