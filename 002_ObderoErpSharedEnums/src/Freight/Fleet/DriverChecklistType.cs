/*
 * Says whether a driver checklist is for login (the default 0) or logout.
 */
namespace Obdero.ErpShared.Enums.Freight.Fleet
{
    public enum DriverChecklistType : short
    {
        Login = 0, 
        Logout = 1
    }
}
