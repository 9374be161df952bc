/*
 * Settings update with one flag, DisableBasicAuthentication, false unless set.
 */
namespace Obdero.Client.Infrastructure.Services.Authentication.DTClasses;

public class DTUpdateAuthenticationSettings
{
    public bool DisableBasicAuthentication { get; set; }
}
