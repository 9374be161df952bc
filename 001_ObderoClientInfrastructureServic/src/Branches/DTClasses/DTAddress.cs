/*
 * Mutable address DTO behind IAddress; every member is nullable, so any subset of fields may be
 * absent, including LocationId.
 */
using Obdero.Contracts.Frontend.Branches;

namespace Obdero.Client.Infrastructure.Services.Api.Branches.DTClasses
{
    public class DTAddress : IAddress
    {
        public string? Address1 { get; set; }
        public string? Address2 { get; set; }
        public string? Address3 { get; set; }
        public string? Suburb { get; set; }
        public string? State { get; set; }
        public string? Postcode { get; set; }
        public string? Country { get; set; }
        public int? LocationId { get; set; }
    }
}
