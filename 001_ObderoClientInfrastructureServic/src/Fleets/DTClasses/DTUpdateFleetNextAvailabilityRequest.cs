/*
 * Body of the PUT to the availability path for a fleet. Clearing availability uses a DELETE on
 * that same path instead.
 */
using Obdero.Contracts.Frontend.Fleets.UpdateNextAvailability;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.Fleets.DTClasses
{
	public class DTUpdateFleetNextAvailabilityRequest : IUpdateFleetNextAvailabilityRequest
	{
		public int? NextAvailableDepotId { get; set; }
		public DateTimeOffset? NextAvailableDateTime { get; set; }
	}
}
