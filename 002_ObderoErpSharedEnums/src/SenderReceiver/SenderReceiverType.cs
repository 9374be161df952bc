/*
 * Role of a sender/receiver record, with Both as 0.
 */
namespace Obdero.ErpShared.Enums.SenderReceiver
{
    public enum SenderReceiverType
    {
        Both = 0,
        Sender = 1,
        Receiver = 2
    }
}
