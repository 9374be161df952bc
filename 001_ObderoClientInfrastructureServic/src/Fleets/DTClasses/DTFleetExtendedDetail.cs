/*
 * Holds the four optimisation figures for a fleet, keyed by FleetId. FleetService fills it from
 * the GET on the fleet's details path.
 */
using Obdero.Contracts.Frontend.Fleets;

namespace Obdero.Client.Infrastructure.Services.Api.Fleets.DTClasses
{
    public class DTFleetExtendedDetail : IFleetDetail
    {
        public int FleetId { get; set; }

        public decimal OptimisationWeightCapacity { get; set; }

        public decimal OptimisationPalletCapacity { get; set; }

        public decimal OptimisationHeight { get; set; }

        public decimal OptimisationLength { get; set; }
    }
}
