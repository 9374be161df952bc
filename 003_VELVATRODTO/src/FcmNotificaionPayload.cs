/*
 * Notification text for an Fcm message, with sound preset to "default".
 */
namespace VELVATRO.DTO {
    public class FcmNotificaionPayload {
        public string body { get; set; }
        public string title { get; set; }
        public string sound { get; set; } = "default";
    }
}
