using Obdero.Contracts.Frontend.Dockets.GetDocketServiceCharges;
using System.Diagnostics.CodeAnalysis;

namespace Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses
{
    /// <summary>
    /// DTO for a service charge belonging to a docket.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class DTDocketServiceCharge : IDocketServiceCharge
    {
        /// <inheritdoc cref="IDocketServiceCharge.DocketServiceChargeId" />
        public int? DocketServiceChargeId { get; set; }

        /// <inheritdoc cref="IDocketServiceCharge.ServiceChargeId" />
        public int ServiceChargeId { get; set; }

        /// <inheritdoc cref="IDocketServiceCharge.ScheduleId" />
        public int? ScheduleId { get; set; }

        /// <inheritdoc cref="IDocketServiceCharge.Code" />
        public string Code { get; set; }

        /// <inheritdoc cref="IDocketServiceCharge.Description" />
        public string Description { get; set; }

        /// <inheritdoc cref="IDocketServiceCharge.Mandatory" />
        public bool Mandatory { get; set; }

        /// <inheritdoc cref="IDocketServiceCharge.Percent" />
        public bool Percent { get; set; }

        /// <inheritdoc cref="IDocketServiceCharge.ChargeAmount" />
        public decimal ChargeAmount { get; set; }

        /// <inheritdoc cref="IDocketServiceCharge.ApplyAsMinimum" />
        public bool ApplyAsMinimum { get; set; }

        /// <inheritdoc cref="IDocketServiceCharge.Quantity" />
        public decimal Quantity { get; set; }
    }
}
