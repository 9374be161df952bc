/*
 * Data part of an Fcm message; other_key is preset to true.
 */
namespace VELVATRO.DTO {
    public class FcmDataPayload {
        public string MsgType { get; set; }
        public string MsgPayload { get; set; }
        public bool other_key { get; set; } = true;
    }
}
