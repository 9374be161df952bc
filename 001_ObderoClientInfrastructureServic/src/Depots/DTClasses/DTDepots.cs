/*
 * Empty IDepots implementation that DepotService reads the depots response into.
 */
using Obdero.Contracts.Frontend.Depots.GetDepots;

namespace Obdero.Client.Infrastructure.Services.Api.Depots.DTClasses;

internal class DTDepots : IDepots
{
}
