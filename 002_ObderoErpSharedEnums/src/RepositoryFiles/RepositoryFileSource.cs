/*
 * Where a repository file came from, each member with a Display name, and SystemGenerated as the
 * default 0.
 */
using System.ComponentModel.DataAnnotations;
namespace Obdero.ErpShared.Enums.RepositoryFiles
{
    public enum RepositoryFileSource
    {
        [Display(Name = "System Generated")]
        SystemGenerated = 0,
        [Display(Name = "User Entry")]
        UserEntry = 1,
        [Display(Name = "Portal")]
        Portal = 2
    }
}
