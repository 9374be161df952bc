/*
 * One entry in the hourly-rate list that FleetService returns for a fleet. EffectiveFrom is a
 * plain DateTime, while CreatedDateTime carries an offset.
 */
using Obdero.Contracts.Frontend.Fleets.GetRatePerHour;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.Fleets.DTClasses
{
	internal class DTFleetRatePerHour : IFleetRatePerHour
	{
		public int RatePerHourHistoryId { get; set; }

		public int FleetId { get; set; }

		public decimal Amount { get; set; }

		public DateTime EffectiveFrom { get; set; }

		public DateTimeOffset CreatedDateTime { get; set; }

		public string CreatedBy { get; set; }
	}
}
