/*
 * Carries the metadata of one repository file as it is deserialized from JSON: identifiers, the
 * parent link, four reference strings, the legacy type, the scan folder, the source, the capture
 * time, an address and a position.
 */
using Obdero.Client.Infrastructure.Services.Api.Consignments.DTClasses;
using Obdero.Contracts.Frontend.RepositoryFiles.GetRepositoryFilesMetadata;
using Obdero.ErpShared.Enums.RepositoryFiles;
using System;
using System.Text.Json.Serialization;

namespace Obdero.Client.Infrastructure.Services.Api.Repository.DTClasses
{
    internal sealed class DTRepositoryFileMetadata : IRepositoryFileMetadata
    {
        public int Id { get; set; }
        public int EntityId { get; set; }
        public int? ParentId { get; set; }
        public int? ParentRecordTypeId { get; set; }
        public string Name { get; set; }
        public string Extension { get; set; }
        public string Reference1 { get; set; }
        public string Reference2 { get; set; }
        public string Reference3 { get; set; }
        public string Reference4 { get; set; }
        public int? UserId { get; set; }
        public LegacyInternalType LegacyInternalType { get; set; }
        public int? LegacyPositionId { get; set; }
        public int? ScanFolderID { get; set; }
        public string ScanFolderName { get; set; }
        public RepositoryFileSource Source { get; set; }
        public DTPoint Position { get; set; }
        /// <summary>
        /// The interface exposes Position as IPoint, and this explicit member returns the concrete
        /// DTPoint. JSON binds through the public DTPoint property, while this interface view is
        /// excluded from serialization.
        /// </summary>
        [JsonIgnore]
        Contracts.Frontend.Locations.IPoint IRepositoryFileMetadata.Position => Position;
        public DateTimeOffset? TakenAtDateTime { get; set; }
        public string Address { get; set; }
    }
}
