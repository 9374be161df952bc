/*
 * An empty logout response that carries no data.
 */
namespace VELVATRO.DTO
{
    public class DriverLogoutResponse
    {
        public DriverLogoutResponse()
        {
        }
    }
}
