/*
 * Packs an app exception for logging. It records when the exception occurred, whether it was
 * handled, device data and a dictionary of extra values. DTOException turns a .NET Exception into
 * plain message, source and stack trace text, following the inner exceptions down the chain.
 */
namespace VELVATRO.DTO.SmartSCAN {
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;

    public class DTOAppException {
        public DateTime occuredAt { get; set; }
        public DateTime occuredAtUTC { get; set; }
        public Boolean handled { get; set; }

        public DTOException exception { get; set; }

        public Dictionary<string, string> extra { get; set; } = new Dictionary<string, string>();
        public string deviceId { get; set; }

        public int MobilityDeviceId { get; set; }
        public string where { get; set; }
        public string deviceVersion { get; set; }
    }

    public class DTOException {
        /// <summary>
        /// Newtonsoft uses this empty constructor during deserialization instead of the Exception
        /// overload.
        /// </summary>
        [JsonConstructor]
        public DTOException() { }

        public DTOException(Exception ex) {
            this.message = ex.Message;
            this.source = ex.Source;
            this.stackTrace = ex.StackTrace;
            // Recursion stops at the first null InnerException. For example, A wrapping B wrapping
            // nothing gives two nested levels.
            if (ex.InnerException != null) {
                this.innerException = new DTOException(ex.InnerException);
            }
        }

        public DTOException innerException { get; set; }
        public string message { get; set; }
        public string source { get; set; }
        public string stackTrace { get; set; }
    }
}
