/*
 * Empty ICreatedConsignment implementation that ShippingRecordService reads the consignment reply
 * into.
 */
using Obdero.Contracts.Frontend.ShippingRecords.CreateConsignment;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.CreateConsignment;

internal class DTCreatedConsignment : ICreatedConsignment
{
}
