/*
 * One attachment to create on a consignment; ConsignmentService posts an array of these as a
 * single JSON body.
 */
using Obdero.ErpShared.Enums.RepositoryFiles;


namespace Obdero.Client.Infrastructure.Services.Api.Consignments.DTClasses
{
    public class DTCreateConsignmentAttachments : Obdero.Contracts.Frontend.Consignments.ICreateConsignmentAttachments
    {
        /// <summary>
        /// The null! initializer only silences the nullable warning; Name stays null until a caller
        /// sets it.
        /// </summary>
        public string Name { get; set; } = null!;
        public string? FileExtension { get; set; }

        public string? Reference1 { get; set; }
        public string? Reference2 { get; set; }
        public string? Reference3 { get; set; }
        public string? Reference4 { get; set; }

        public Obdero.Contracts.Frontend.Locations.IPoint? Position { get; set; }
        public System.DateTimeOffset? TakenAtDateTime { get; set; }

        public LegacyInternalType LegacyInternalType { get; set; }

        public RepositoryFileSource Source { get; set; }

        /// <summary>
        /// Any use of Content raises a compile-time obsolete warning; the message limits it to one
        /// client application and points others to a separate upload endpoint.
        /// </summary>
        [System.Obsolete("This property should only be populated from Obdero Driver. All other applications should leave this property null and use the Repository UploadFileData endpoint.")]
        public byte[]? Content { get; set; }
    }
}
