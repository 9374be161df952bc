/*
 * Read model of an entity's general settings: web address, SMTP mail connection, email colour,
 * default cost centre and a set of feature switches.
 */
namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses
{
    public class DTEntitySettings : Contracts.Frontend.Entities.EntitySettings.IEntitySettings
    {
        public string WebAddress { get; set; }
        public string SMTPServer { get; set; }
        /// <summary>
        /// Nullable, so a missing port stays distinct from zero.
        /// </summary>
        public int? SMTPPort { get; set; }
        /// <summary>
        /// The flags here are plain bools, so an absent value reads as false; the update request
        /// uses bool? instead.
        /// </summary>
        public bool SMTPAuthentication { get; set; }
        public string SMTPDomain { get; set; }
        public string SMTPUsername { get; set; }
        public string SMTPPassword { get; set; }
        public string EmailColour { get; set; }
        public int? DefaultCostCentreId { get; set; }
        public bool SSLConnection { get; set; }
        public bool Depreciation { get; set; }
        public bool LoanAmortisation { get; set; }
        public bool LicensePlateManagementEnabled { get; set; }
        public bool ForceLicensePlatesOnly { get; set; }
        public bool RemoveConsignmentBranchRestrictions { get; set; }
        public bool RunsheetOptimisation { get; set; }
        public bool MasterAssetEntity { get; set; }
        public bool LocalDepotManifests { get; set; }
    }
}
