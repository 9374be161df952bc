/*
 * Describes one container on a job (AllocatedJob.ContainerInfo): its number, release and
 * pre-advice references, type string and gate PIN, with nullable temperature, door orientation and
 * tare weight left null when not given.
 */
using System;

namespace VELVATRO.DTO {
    public class Containers {
        public String ContainerNumber { get; set; }
        public String ReleaseNumber { get; set; }
        public Int32 PreAdviceID { get; set; }
        public String PreAdviceCode { get; set; }
        public decimal? Temperature { get; set; }
        public String DangerousGoodsDeclarationNumber { get; set; }
        public ContainerDoorOrientation? DoorOrientation { get; set; }
        public String ContainerType { get; set; }
        public String GatePIN { get; set; }
        public decimal? TareWeightTonnes { get; set; }
    }
}
