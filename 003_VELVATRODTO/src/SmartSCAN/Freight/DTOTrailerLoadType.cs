/*
 * Lists trailer load kinds; Trailer is an alias of TrailerLoad, and both equal 0.
 */
namespace VELVATRO.DTO.SmartSCAN.Freight {
    public class DTOTrailerLoadType {

        public enum LoadType {
            TrailerLoad,
            ContainerLoad,
            Manual,
            Delivery,
            Trailer = TrailerLoad,

        }
    }
}
