/*
 * Docket entry in a pick group: integer id and string number.
 */
namespace Obdero.Contracts.Frontend.PickDockets.GetActivePickDocketGroupLabels;

public interface IActivePickGroupDocket
{
    int DocketId { get; }
    string DocketNumber { get; }
}
