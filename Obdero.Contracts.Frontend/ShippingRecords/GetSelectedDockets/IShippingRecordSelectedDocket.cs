/*
 * Empty contract for one docket selected on a shipping record.
 */
namespace Obdero.Contracts.Frontend.ShippingRecords.GetSelectedDockets;

public interface IShippingRecordSelectedDocket
{
}
