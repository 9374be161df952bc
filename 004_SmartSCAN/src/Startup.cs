/*
 * Builds a generic host once and keeps its service provider in a static property. The rest of the
 * app reaches HTTP clients and scoped services through this provider. ConfigureServices registers
 * two named JSON clients and the infrastructure services aimed at the ERP address. Init must run
 * before CreateScope or GetHttpClientFactory, since both dereference the provider it stores.
 */
using Obdero.Client.Infrastructure.Extensions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;

namespace SmartSCAN
{
    public static class Startup
    {
        /// <summary>
        /// Null until Init runs; the application constructor calls Init.
        /// </summary>
        private static IServiceProvider _serviceProvider { get; set; }

        public static void Init()
        {
            var host = new HostBuilder()
                .UseContentRoot(Directory.GetCurrentDirectory())
                .ConfigureServices(ConfigureServices)
                .Build();

            _serviceProvider = host.Services;
        }

        /// <summary>
        /// The caller owns the returned scope and must dispose it to release the scoped services.
        /// </summary>
        public static IServiceScope CreateScope()
        {
            return _serviceProvider.CreateScope();
        }

        public static IHttpClientFactory GetHttpClientFactory()
        {
            // Throws if no factory is registered; the AddHttpClient calls below register one.
            return _serviceProvider.GetRequiredService<IHttpClientFactory>();
        }

        private static void ConfigureServices(HostBuilderContext ctx, IServiceCollection services)
        {
            services.AddHttpClient("DeviceApi",
                (serviceProvider, httpClient) =>
                {
                    //configure
                    httpClient.DefaultRequestHeaders.Accept.Clear();
                    httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(System.Net.Mime.MediaTypeNames.Application.Json));

                    // The configure callback runs each time the factory creates this client, so
                    // Database.BaseUrl is read then and a changed URL reaches clients created
                    // later.
                    httpClient.BaseAddress = new Uri(Database.BaseUrl);
                });                    

            // This client has no base address, so requests made with it need absolute URIs.
            services.AddHttpClient("TestApi",
                (serviceProvider, httpClient) =>
                {
                    //configure
                    httpClient.DefaultRequestHeaders.Accept.Clear();
                    httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(System.Net.Mime.MediaTypeNames.Application.Json));
                });

            services.AddObderoInfrastructure(configure =>
            {
                // A delegate is passed rather than a value, so Database.ErpUrl is read whenever
                // the library invokes it.
                configure.WithApiAddress(_ => Database.ErpUrl);
            });
        }
    }
}
