/*
 * Empty ICreatedShippingRecordUnits implementation that the reply to unit creation is read into.
 */
using Obdero.Contracts.Frontend.ShippingRecords.CreateShippingRecordUnits;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.CreateShippingRecordUnits;

internal class DTCreatedShippingRecordUnits : ICreatedShippingRecordUnits
{
}
