/*
 * Empty request contract for updating a shipping record; no members.
 */
namespace Obdero.Contracts.Frontend.ShippingRecords.UpdateShippingRecord;

public interface IUpdateShippingRecordRequest
{
}
