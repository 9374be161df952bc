/*
 * Device GPS audit event: Entered (0) or Exited (1).
 */
namespace Obdero.ErpShared.Enums.Location
{
    public enum DeviceGpsAuditEventType
    {
        Entered = 0,
        Exited = 1
    }
}
