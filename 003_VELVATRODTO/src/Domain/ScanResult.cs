namespace VELVATRO.DTO.Domain
{
    /// <summary>
    /// Outcome of a linehaul scan, as the server reports it in LinehaulScanResult and LinehaulItemScanResult.
    /// </summary>
    public enum ScanResult
    {
        Ok,
        NotFound,
        WrongLoad,
        Error
    }
}
