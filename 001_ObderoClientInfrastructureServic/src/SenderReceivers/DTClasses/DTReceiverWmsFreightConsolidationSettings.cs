/*
 * Empty IReceiverWmsFreightConsolidationSettings implementation that SenderReceiverService reads
 * the settings response into.
 */
using Obdero.Contracts.Frontend.SenderReceivers.GetReceiverWmsFreightConsolidationSettings;

namespace Obdero.Client.Infrastructure.Services.Api.SenderReceivers.DTClasses;

internal class DTReceiverWmsFreightConsolidationSettings : IReceiverWmsFreightConsolidationSettings
{
}
