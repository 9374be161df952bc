/*
 * Defines break start and finish markers and the two push-notification service kinds.
 */
namespace VELVATRO.DTO {

    public enum BreakType {
        Start,
        Finish
    }



    public enum DeviceNotificationType {
        APNS,
        FCM
    }
}
