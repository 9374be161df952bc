/*
 * Empty IGpsHistoryCollection implementation that GpsHistoryService reads the search response
 * into.
 */
using Obdero.Contracts.Frontend.GpsHistory;

namespace Obdero.Client.Infrastructure.Services.Api.GpsHistory.DTClasses;

internal class DTGpsHistoryCollection : IGpsHistoryCollection
{
}
