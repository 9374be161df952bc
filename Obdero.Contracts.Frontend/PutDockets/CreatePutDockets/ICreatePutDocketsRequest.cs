/*
 * Empty request contract for creating put dockets; declares no members.
 */
namespace Obdero.Contracts.Frontend.PutDockets.CreatePutDockets;

public interface ICreatePutDocketsRequest
{
}
