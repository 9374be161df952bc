/*
 * Integer ids, one property per kind: serial, batch, SSCC, third party and date requirement.
 */
using Obdero.Contracts.Frontend.Entities.LicensePlateReferences;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses
{
    public class DTSystemReferenceIds : ISystemReferenceIds
    {
        public int Serial { get; set; }

        public int Batch { get; set; }

        public int Sscc { get; set; }

        public int ThirdParty { get; set; }

        public int DateRequirement { get; set; }
    }
}
