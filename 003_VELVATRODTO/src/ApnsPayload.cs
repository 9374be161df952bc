/*
 * Shapes an Apple push body: msg carries a typed message with its payload string, and aps starts
 * with content-available set to 1 and no sound.
 */
namespace VELVATRO.DTO {
    using Newtonsoft.Json;

    public class ApnsPayload {
        public ApnsMessage msg { get; set; }
        public APNSData aps { get; set; } = new APNSData();
    }

    public class APNSData {
        /// <summary>
        /// Newtonsoft writes this property under the hyphenated JSON name, which a C# identifier
        /// cannot hold.
        /// </summary>
        [JsonProperty("content-available")]
        public int contentAvailable { get; set; } = 1;
        public string sound { get; set; }
    }


    public class ApnsMessage {
        public PushPayload.PushMessageType MsgType { get; set; }
        public string MsgPayload { get; set; }
    }
}
