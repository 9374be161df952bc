/*
 * Empty contract for a sender/receiver collection; declares no members.
 */
namespace Obdero.Contracts.Frontend.SenderReceivers.GetSenderReceivers;

public interface ISenderReceiverCollection
{
}
