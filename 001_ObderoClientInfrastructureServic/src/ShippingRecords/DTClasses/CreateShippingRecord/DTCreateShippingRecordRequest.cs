/*
 * Empty request body that ShippingRecordService posts to create a shipping record.
 */
namespace Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.CreateShippingRecord;

public class DTCreateShippingRecordRequest
{
}
