using Obdero.ErpShared.Enums.Docket;

namespace Obdero.Contracts.Frontend.Dockets.GetDockets;

public interface IDocket
{
    int DocketId { get; }
    string DocketNumber { get; }
    DocketStatus DocketStatus { get; }
}
