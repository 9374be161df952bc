/*
 * Third-party integration of a freight service, with None as 0, the default when unset.
 */
namespace Obdero.ErpShared.Enums.Freight.Service
{
    public enum ServiceThirdPartyIntegration
    {
        None = 0,
        StarTrack_E__Connote = 1
    }
}
