/*
 * Groups consignment ids with a reason text and the originating PUD message.
 */
namespace VELVATRO.DTO
{
    public class ConsignmentNotify
    {
        public int[] ConsignmentIds { get; set; }
        public string Reason { get; set; }
        public PUDMessageInfo PudMsg { get; set; }
    }
}
