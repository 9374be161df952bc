/*
 * Update body for entity settings that matches DTEntitySettings field for field, but with every
 * flag as bool?. It also adds two email fields that the read model lacks.
 */
using Obdero.Contracts.Frontend.Entities.EntitySettings;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses
{
    public class DTUpdateEntitySettingRequest : IUpdateEntitySettings
    {
        public string WebAddress { get; set; }
        public string SMTPServer { get; set; }
        public int? SMTPPort { get; set; }
        /// <summary>
        /// A flag left null is serialized as null, not false; how null is read is up to the server.
        /// </summary>
        public bool? SMTPAuthentication { get; set; }
        public string SMTPDomain { get; set; }
        public string SMTPUsername { get; set; }
        public string SMTPPassword { get; set; }
        public string EmailColour { get; set; }
        public int? DefaultCostCentreId { get; set; }
        public bool? SSLConnection { get; set; }
        /// <summary>
        /// Plain string; any list format inside it is not enforced here.
        /// </summary>
        public string ImportedAssetMeterReadingsEmails { get; set; }
        public string ComplianceEmailAddress { get; set; }
        public bool? Depreciation { get; set; }
        public bool? LoanAmortisation { get; set; }
        public bool? LicensePlateManagementEnabled { get; set; }
        public bool? ForceLicensePlatesOnly { get; set; }
        public bool? RemoveConsignmentBranchRestrictions { get; set; }
        public bool? RunsheetOptimisation { get; set; }
        public bool? MasterAssetEntity { get; set; }
        public bool? LocalDepotManifests { get; set; }
    }
}
