/*
 * Empty request contract for auto-substituting a pick docket; no members.
 */
namespace Obdero.Contracts.Frontend.PickDockets.AutoSubstitutePickDocket;

public interface IAutoSubstitutePickDocketRequest
{
}
