/*
 * File metadata whose Position uses the Locations IPoint with nullable coordinates.
 */
namespace Obdero.Contracts.Frontend.RepositoryFiles.GetRepositoryFilesMetadata;

public interface IRepositoryFileMetadata
{
    Obdero.Contracts.Frontend.Locations.IPoint Position { get; }
}
