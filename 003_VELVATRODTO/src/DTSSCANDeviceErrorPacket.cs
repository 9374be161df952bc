/*
 * Pairs a SmartSCAN message with the exception raised while handling it.
 */
using System;

namespace VELVATRO.DTO
{
    public class DTSSCANDeviceErrorPacket
    {
        public SmartSCAN.SSMessageInfo SSMessageInfo { get; set; }
        public Exception Exception { get; set; }

        /// <summary>
        /// As the only constructor, it requires both the message info and the exception up front.
        /// </summary>
        public DTSSCANDeviceErrorPacket(SmartSCAN.SSMessageInfo messageInfo, Exception exception)
        {
            SSMessageInfo = messageInfo;
            Exception = exception;
        }
    }
}
