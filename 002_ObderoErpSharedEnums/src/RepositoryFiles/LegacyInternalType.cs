/*
 * Internal type codes for repository files, running 0 to 12 with no gaps, with Document as the
 * default 0.
 */
namespace Obdero.ErpShared.Enums.RepositoryFiles
{
    public enum LegacyInternalType
    {
        Document = 0,
        Image = 1,
        VlinkPdaUpdate = 2,
        FreightScanPdaUpdate = 3,
        ConsignmentAttachment = 4,
        ConsingmentPdaImage = 5,
        WmsPdaUpdate = 6,
        AndroidPUDUpdate = 7,
        WorkshopPdaUpdate = 8,
        AccountStatement = 9,
        PODImage = 10,
        ManifestExport = 11,
        Ftp = 12
    }
}
