/*
 * Docket summary: account owner id, its record type id, the docket id, the docket number and its
 * DocketStatus.
 */
using Obdero.ErpShared.Enums.Docket;

namespace Obdero.Contracts.Frontend.Dockets.GetDockets;

public interface IDocket
{
    int AccountOwnerId { get; }
    int AccountOwnerRecordTypeId { get; }
    int DocketId { get; }
    string DocketNumber { get; }
    DocketStatus DocketStatus { get; }
}
