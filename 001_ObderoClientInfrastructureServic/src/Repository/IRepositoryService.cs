using Obdero.Client.Infrastructure.Services.Api.Repository.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.RepositoryFiles.GetRepositoryFilesData;
using Obdero.Contracts.Frontend.RepositoryFiles.GetRepositoryFilesMetadata;
using System.IO;
using System.Threading;

namespace Obdero.Client.Infrastructure.Services.Api.Repository;

/// <summary>
/// File repository access. Files are addressed by their repository id.
/// </summary>
public interface IRepositoryService
{
    /// <summary>
    /// Gets a file by the repository id.
    /// </summary>
    Task<IResult<IRepositoryFilesData>> GetRepositoryFileDataByIdAsync(int repositoryId, CancellationToken cancelToken = default);

    /// <summary>
    /// Gets a thumbnail by the repository id.
    /// </summary>
    Task<IResult<IRepositoryFilesData>> GetRepositoryFileThumbnailByIdAsync(int repositoryId, int width = 0, CancellationToken cancelToken = default);

    /// <summary>
    /// Gets a repository file metadata object by the repository id.
    /// </summary>
    Task<IResult<IRepositoryFileMetadata>> GetRepositoryFileMetadataByIdAsync(int repositoryId, CancellationToken cancelToken = default);

    /// <summary>
    /// Gets the repository files metadata by search criteria.
    /// </summary>
    Task<IResult<IRepositoryFileMetadataCollection>> SearchRepositoryFileMetadataAsync(DTRepositoryFileMetadataCollectionRequest request, CancellationToken cancelToken = default);

    /// <summary>
    /// Creates a REST API file with the data provided.
    /// </summary>
    Task<IResult> UploadFileDataAsync(int fileId, Stream fileStream, string fileName);
}
