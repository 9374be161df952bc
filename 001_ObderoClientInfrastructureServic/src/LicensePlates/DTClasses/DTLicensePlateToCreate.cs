/*
 * One plate to create: its number, product, and owner ID with record type, used as items of
 * DTCreateLicensePlatesRequest.
 */
using Obdero.Contracts.Frontend.LicensePlates.CreateLicensePlates;

namespace Obdero.Client.Infrastructure.Services.Api.LicensePlates.DTClasses
{
    public class DTLicensePlateToCreate : ILicensePlateToCreate
    {
        public string LicensePlateNumber { get; set; }
        public int ProductId { get; set; }
        public int AccountOwnerId { get; set; }
        public int AccountOwnerRecordTypeId { get; set; }
    }
}
