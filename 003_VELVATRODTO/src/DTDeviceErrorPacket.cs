/*
 * Pairs a PUD message with the exception raised while handling it.
 */
using System;

namespace VELVATRO.DTO
{
    public class DTDeviceErrorPacket
    {
        public PUDMessageInfo PUDMessageInfo { get; set; }
        public Exception Exception { get; set; }

        /// <summary>
        /// Declaring this constructor removes the parameterless one, so creating a packet needs
        /// both values.
        /// </summary>
        public DTDeviceErrorPacket(PUDMessageInfo messageInfo, Exception exception)
        {
            this.PUDMessageInfo = messageInfo;
            Exception = exception;
        }
    }
}
