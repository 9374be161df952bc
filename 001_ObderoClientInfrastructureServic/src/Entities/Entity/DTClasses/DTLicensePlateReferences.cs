/*
 * Groups the license plate references with the system reference ids.
 */
using Obdero.Contracts.Frontend.Entities.LicensePlateReferences;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses
{
    public class DTLicensePlateReferences : ILicensePlateReferences
    {
        public DTSystemReferenceIds SystemReferenceIds { get; set; }
        /// <summary>
        /// The explicit interface members expose the concrete properties under their contract
        /// types; since List&lt;T&gt; implements IEnumerable&lt;T&gt;, References is returned as
        /// is.
        /// </summary>
        ISystemReferenceIds ILicensePlateReferences.SystemReferenceIds => SystemReferenceIds;
        public List<DTLicensePlateReference> References { get; set; }
        IEnumerable<ILicensePlateReference> ILicensePlateReferences.References => References;
    }
}
