/*
 * Contract with no members for one docket service charge.
 */
namespace Obdero.Contracts.Frontend.Dockets.GetDocketServiceCharges;

public interface IDocketServiceCharge
{
}
