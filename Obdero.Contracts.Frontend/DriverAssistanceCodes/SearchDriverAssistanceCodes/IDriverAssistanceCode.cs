/*
 * Contract with no members for one driver assistance code.
 */
namespace Obdero.Contracts.Frontend.DriverAssistanceCodes.SearchDriverAssistanceCodes;

public interface IDriverAssistanceCode
{
}
