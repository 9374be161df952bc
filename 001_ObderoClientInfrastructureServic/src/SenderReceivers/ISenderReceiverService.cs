using Obdero.Client.Infrastructure.Services.Api.SenderReceivers.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.Debtors.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.SenderReceivers.GetReceiverWmsFreightConsolidationSettings;
using Obdero.Contracts.Frontend.SenderReceivers.GetSenderReceivers;
using Obdero.ErpShared.Enums.SenderReceiver;
using System.Collections.Generic;
using System.Threading;

namespace Obdero.Client.Infrastructure.Services.Api.SenderReceivers;

/// <summary>
/// Sender and receiver lookups and settings, including the online users that belong to a sender or
/// receiver.
/// </summary>
public interface ISenderReceiverService
{
    /// <summary>
    /// Search SenderReceivers by status.
    /// </summary>
    Task<IResult<ISenderReceiverCollection>> SearchSenderReceiversAsync(int entityId, IEnumerable<SenderReceiverStatus> statuses = null, CancellationToken cancelToken = default);

    /// <summary>
    /// Retrieves a receivers wms freight consolidation settings.
    /// </summary>
    Task<IResult<IReceiverWmsFreightConsolidationSettings>> GetReceiverWmsFreightConsolidationSettingsAsync(int receiverId, CancellationToken cancelToken = default);

    /// <summary>
    /// Updates a receivers wms freight consolidation settings.
    /// </summary>
    Task<IResult> UpdateReceiverWmsFreightConsolidationSettingsAsync(int receiverId, DTUpdateReceiverWmsFreightConsolidationSettingsRequest updatedSettings);

    /// <summary>
    /// Creates an online user.
    /// </summary>
    Task<IResult<int>> CreateOnlineUserAsync(int senderReceiverId, DTCreateOnlineUserRequest createOnlineUserRequest);

    /// <summary>
    /// Updates an online user settings.
    /// </summary>
    Task<IResult> UpdateOnlineUserSettingsAsync(int senderReceiverId, int userId, DTUpdateOnlineUserSettingsRequest updateOnlineUserRequest);
}
