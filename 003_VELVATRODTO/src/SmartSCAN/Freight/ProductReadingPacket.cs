/*
 * Batches product readings under a PUDMessageInfo header rather than SSMessageInfo.
 */
using System.Collections.Generic;

namespace VELVATRO.DTO.SmartSCAN.Freight {
    public class ProductReadingPacket {
        public List<DTOProductReading> ProductReadings { get; set; }
        public PUDMessageInfo MessageInfo { get; set; }
    }
}
