/*
 * Sender/receiver states coded 10, 20 and 30, so 0 names none.
 */
namespace Obdero.ErpShared.Enums.SenderReceiver
{
    public enum SenderReceiverStatus
    {
        New = 10,
        Approved = 20,
        Online = 30,
    }
}
