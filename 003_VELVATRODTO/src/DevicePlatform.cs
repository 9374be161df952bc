/*
 * Names the device platforms; numbering starts at 1, so 0 has no name.
 */
namespace VELVATRO.DTO {
    public enum DevicePlatform {
        Android = 1,
        iOS = 2
    }
}
