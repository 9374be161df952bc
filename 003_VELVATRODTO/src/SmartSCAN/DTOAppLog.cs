/*
 * Log entry with a name, a description and message info; ToString formats them into one line.
 */
namespace VELVATRO.DTO.SmartSCAN {
    using Newtonsoft.Json;

    public class DTOAppLog {
        public string name { get; set; }
        public string desc { get; set; }
        public SSMessageInfo msg { get; set; }

        public override string ToString() {
            // msg must be set first, or reading SentAt throws NullReferenceException.
            return $"SentAt:'{this.msg.SentAt}' - Name:'{this.name}' - Description:'{this.desc}'";
        }
    }
}
