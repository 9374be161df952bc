/*
 * Receives the next-availability reply for a fleet. The depot and the time are both nullable, so
 * either may be absent.
 */
using Obdero.Contracts.Frontend.Fleets.GetNextAvailability;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.Fleets.DTClasses
{
	internal class DTFleetNextAvailability : IFleetNextAvailability
	{
		public int FleetId { get; set; }
		public int? NextAvailableDepotId { get; set; }
		public DateTimeOffset? NextAvailableDateTime { get; set; }
	}
}
