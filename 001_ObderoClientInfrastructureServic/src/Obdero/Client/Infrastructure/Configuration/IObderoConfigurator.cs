using System;

namespace Obdero.Client.Infrastructure.Configuration;

/// <summary>
/// Options passed to AddObderoInfrastructure; WithApiAddress is required.
/// </summary>
public interface IObderoConfigurator
{
    void WithApiAddress(Func<IServiceProvider, string> baseAddressConfigurator);

    /// <summary>
    /// Using this turns off bearer-token handling on the authenticated client.
    /// </summary>
    void WithApiKeyAuthentication(Func<IServiceProvider, string> apiKeyConfigurator);

    void UsingInMemoryStorage();

    void UsingLocalStorage();
}
