/*
 * Records a new allocation type for one consignment.
 */
namespace VELVATRO.DTO {
    public class LocalJobTypeChanges {
        public int ConsignmentID { get; set; }
        public AllocationType AllocationType { get; set; }
    }
}
