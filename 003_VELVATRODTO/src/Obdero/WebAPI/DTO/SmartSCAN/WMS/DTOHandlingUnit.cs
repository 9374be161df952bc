/*
 * A handling unit id and name, listed in DTOPutProduct.HandlingUnits.
 */
namespace Obdero.WebAPI.DTO.SmartSCAN.WMS
{
    public class DTOHandlingUnit
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
