/*
 * Metadata of one consignment attachment, exposed as IConsignmentAttachmentMetadata; nullable
 * descriptive fields sit beside two enums, LegacyInternalType and Source, that are not nullable.
 */
using Obdero.ErpShared.Enums.RepositoryFiles;

namespace Obdero.Client.Infrastructure.Services.Api.Consignments.DTClasses
{
    internal class DTConsignmentAttachmentMetadata : Obdero.Contracts.Frontend.Consignments.IConsignmentAttachmentMetadata
    {
        public int Id { get; set; }
        public int EntityId { get; set; }
        public string? Name { get; set; }
        public string? FileExtension { get; set; }
        public string? Reference1 { get; set; }
        public string? Reference2 { get; set; }
        public string? Reference3 { get; set; }
        public string? Reference4 { get; set; }
        public int? UserId { get; set; }
        public LegacyInternalType LegacyInternalType { get; set; }
        public int? LegacyPositionId { get; set; }
        /// <summary>
        /// The suffix is spelled ID here, unlike Id elsewhere; it must keep matching the interface
        /// member it implements.
        /// </summary>
        public int? ScanFolderID { get; set; }
        public string? ScanFolderName { get; set; }
        public RepositoryFileSource Source { get; set; }
    }
}
