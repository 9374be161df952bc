/*
 * Employee approval state, with NotApproved as the default 0.
 */
namespace Obdero.ErpShared.Enums.Resources
{
    public enum EmployeeStatus
    {
        NotApproved = 0,
        Approved = 1,
        Terminated = 2
    }
}
