/*
 * Marks a driver standby request as added or removed; 0 has no name.
 */
namespace VELVATRO.DTO {
    public enum DriverStandbyRequestType {
        Request = 1,
        Remove = 2
    }
}
