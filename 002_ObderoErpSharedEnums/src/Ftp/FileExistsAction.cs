/*
 * Short-backed choice of what to do when a target file already exists, with Replace as the default
 * 0.
 */
namespace Obdero.ErpShared.Enums.Ftp
{
    public enum FileExistsAction : short
    {
        Replace = 0,
        AddSuffix = 1
    }
}
