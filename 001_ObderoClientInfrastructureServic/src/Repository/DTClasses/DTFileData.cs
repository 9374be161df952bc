/*
 * Holds a downloaded repository file's media type, file name and content stream, as filled from an
 * HTTP response by the repository service.
 */
using Obdero.Contracts.Frontend.RepositoryFiles.GetRepositoryFilesData;
using System.IO;

namespace Obdero.Client.Infrastructure.Services.Api.Repository.DTClasses
{
    internal sealed class DTFileData : IRepositoryFilesData
    {
        public string ContentType { get; set; }
        public string FileName { get; set; }
        public Stream FileStream { get; set; }
    }
}
