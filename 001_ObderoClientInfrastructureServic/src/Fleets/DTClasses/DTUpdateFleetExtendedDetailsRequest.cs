/*
 * Body of the PUT that replaces the optimisation figures for a fleet. The fleet id travels in the
 * URL, not in this body.
 */
namespace Obdero.Client.Infrastructure.Services.Api.Fleets.DTClasses
{
    public class DTUpdateFleetExtendedDetailsRequest
    {
        public decimal OptimisationWeightCapacity { get; set; }

        public decimal OptimisationPalletCapacity { get; set; }

        public decimal OptimisationHeight { get; set; }

        public decimal OptimisationLength { get; set; }
    }
}
