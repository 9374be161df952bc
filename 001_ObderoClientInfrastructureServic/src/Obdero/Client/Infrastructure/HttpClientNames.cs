/*
 * Names of the two named HttpClients the infrastructure registers.
 */
namespace Obdero.Client.Infrastructure;

public static class HttpClientNames
{
    public const string AUTHENTICATED_ERP = "";
    public const string UNAUTHENTICATED_ERP = "Unauthenticated";
}
