/*
 * Public class that declares no members and implements no interface.
 */
namespace Obdero.Client.Infrastructure.Services.Authentication.DTClasses;

public class DTCurrentAuthenticationSettings
{
}
