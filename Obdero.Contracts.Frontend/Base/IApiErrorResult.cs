/*
 * Contract for API error results; it declares no members.
 */
namespace Obdero.Contracts.Frontend.Base;

public interface IApiErrorResult
{
}
