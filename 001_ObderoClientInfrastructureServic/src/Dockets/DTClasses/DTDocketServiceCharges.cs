using Obdero.Contracts.Frontend.Dockets.GetDocketServiceCharges;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses
{
    /// <summary>
    /// The service charges belonging to a docket.
    /// </summary>
    public class DTDocketServiceCharges : IDocketServiceCharges
    {
        /// <inheritdoc cref="IDocketServiceCharges.DocketServiceCharges"/>
        public IEnumerable<DTDocketServiceCharge> DocketServiceCharges { get; set; }
        /// <summary>
        /// Explicit implementation keeps the public property concrete so deserialization can build
        /// DTDocketServiceCharge items, while the interface returns the same sequence; null passes
        /// through unchanged.
        /// </summary>
        IEnumerable<IDocketServiceCharge> IDocketServiceCharges.DocketServiceCharges => DocketServiceCharges;
    }
}
