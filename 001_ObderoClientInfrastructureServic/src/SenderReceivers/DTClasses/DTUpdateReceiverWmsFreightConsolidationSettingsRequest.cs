/*
 * Empty settings body that SenderReceiverService sends as JSON in a PUT.
 */
namespace Obdero.Client.Infrastructure.Services.Api.SenderReceivers.DTClasses;

public class DTUpdateReceiverWmsFreightConsolidationSettingsRequest
{
}
