/*
 * Defines the JSON shape of a metadata search result and the set of filters sent to the search
 * endpoint.
 */
using Obdero.Contracts.Frontend.RepositoryFiles.GetRepositoryFilesMetadata;
using Obdero.ErpShared.Enums.RepositoryFiles;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Obdero.Client.Infrastructure.Services.Api.Repository.DTClasses
{
    internal class DTRepositoryFileMetadataCollection : IRepositoryFileMetadataCollection
    {
        public IReadOnlyCollection<DTRepositoryFileMetadata> Metadatas { get; set; }
        /// <summary>
        /// Metadatas deserializes as the concrete DTRepositoryFileMetadata type. This read-only
        /// view hands the same collection out as the interface type, through covariance, without
        /// copying it.
        /// </summary>
        [JsonIgnore]
        IReadOnlyCollection<IRepositoryFileMetadata> IRepositoryFileMetadataCollection.Metadatas => Metadatas;
    }

    /// <summary>
    /// Holds the filter criteria for SearchRepositoryFileMetadataAsync. Each array or collection
    /// becomes its own query key, and ParentRecordTypeId is sent only when it has a value.
    /// </summary>
    public class DTRepositoryFileMetadataCollectionRequest
    {
        public int[] ParentIds { get; set; }
        public int? ParentRecordTypeId { get; set; }
        public string[] Names { get; set; }
        public string[] FileExtensions { get; set; }
        public int[] UserIds { get; set; }
        public LegacyInternalType[] LegacyInternalTypes { get; set; }
        public IReadOnlyCollection<int> EntityIds { get; set; }
        public IReadOnlyCollection<string> References1 { get; set; }
        public IReadOnlyCollection<string> References2 { get; set; }
        public IReadOnlyCollection<string> References3 { get; set; }
        public IReadOnlyCollection<string> References4 { get; set; }
    }
}
