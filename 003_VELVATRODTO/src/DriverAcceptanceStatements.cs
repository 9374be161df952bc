/*
 * Holds the login and logout statement text with a LastUpdatedUTC stamp.
 */
namespace VELVATRO.DTO
{
    public class DriverAcceptanceStatements
    {
        public string Login { get; set; }
        public string Logout { get; set; }
        public long LastUpdatedUTC { get; set; }
    }
}
