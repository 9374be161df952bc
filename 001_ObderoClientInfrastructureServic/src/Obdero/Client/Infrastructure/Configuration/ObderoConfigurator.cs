/*
 * Collects the choices made in the AddObderoInfrastructure callback: the API address and API key
 * factories plus the storage type. These are read back afterwards when services are registered.
 */
using Obdero.Client.Infrastructure.Configuration.Enums;
using System;

namespace Obdero.Client.Infrastructure.Configuration;

internal class ObderoConfigurator : IObderoConfigurator
{
    /// <summary>
    /// If no Using method is called, this stays InMemory, because that member has value zero and
    /// the property starts at its default.
    /// </summary>
    public StorageType StorageType { get; private set; }

    public Func<IServiceProvider, string> ApiBaseAddressConfigurator { get; private set; }

    public Func<IServiceProvider, string> ApiKeyConfigurator { get; private set; }

    public void WithApiAddress(Func<IServiceProvider, string> baseAddressConfigurator)
    {
        ApiBaseAddressConfigurator = baseAddressConfigurator;
    }

    public void UsingInMemoryStorage()
    {
        StorageType = StorageType.InMemory;
    }

    public void UsingLocalStorage()
    {
        StorageType = StorageType.LocalStorage;
    }

    public void WithApiKeyAuthentication(Func<IServiceProvider, string> apiKeyConfigurator)
    {
        ApiKeyConfigurator = apiKeyConfigurator;
    }
}
