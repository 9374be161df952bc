/*
 * Empty ISenderReceiverCollection implementation that sender-receiver search responses are read
 * into.
 */
using Obdero.Contracts.Frontend.SenderReceivers.GetSenderReceivers;

namespace Obdero.Client.Infrastructure.Services.Api.SenderReceivers.DTClasses;

internal class DTSenderReceiverCollection : ISenderReceiverCollection
{
}
