/*
 * Empty contract for repository file data; declares no members at all.
 */
namespace Obdero.Contracts.Frontend.RepositoryFiles.GetRepositoryFilesData;

public interface IRepositoryFilesData
{
}
