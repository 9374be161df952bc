/*
 * Settable data holder for a single branch that implements IBranch. The address properties are
 * typed as concrete DTAddress. The explicit IBranch members return those same objects as IAddress,
 * so code reading through the interface sees the addresses without the concrete type.
 */
using Obdero.Client.Infrastructure.Services.Api.Branches;
using Obdero.Contracts.Frontend.Branches;

namespace Obdero.Client.Infrastructure.Services.Api.Branches.DTClasses
{
    internal class DTBranch : IBranch
    {
        public int BranchId { get; set; }
        public string Name { get; set; }
        public bool IsHeadOffice { get; set; }
        public bool Inactive { get; set; }
        public string TimeZoneId { get; set; }
        public DTAddress PostalAddress { get; set; }
        public DTAddress PhysicalAddress { get; set; }
        /// <summary>
        /// Nullable, so an absent latitude or longitude stays null instead of defaulting to zero.
        /// </summary>
        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }
        public bool IsRoadTrainStation { get; set; }

        #region IBranch implementation

        IAddress IBranch.PostalAddress => PostalAddress;
        IAddress IBranch.PhysicalAddress => PhysicalAddress;

        #endregion
    }
}
