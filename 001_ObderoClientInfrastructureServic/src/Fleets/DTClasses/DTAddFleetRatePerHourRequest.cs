/*
 * Carries the amount and effective date that FleetService posts to add an hourly rate to a fleet.
 */
using Obdero.Contracts.Frontend.Fleets.FleetRatePerHour;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.Fleets.DTClasses
{
	public class DTAddFleetRatePerHourRequest : IAddFleetRatePerHourRequest
	{
		public decimal Amount { get; set; }

		public DateTime EffectiveFrom { get; set; }
	}
}
