/*
 * Empty request body that GpsHistoryService posts as JSON to the search route.
 */
namespace Obdero.Client.Infrastructure.Services.Api.GpsHistory.DTClasses;

public class DTSearchDeviceGpsPositionRequest
{
}
