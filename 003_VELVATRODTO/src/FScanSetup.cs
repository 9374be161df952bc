/*
 * Lists barcode formats with a LastUpdated stamp; each format pairs an Identifier with a
 * BarcodeRow string.
 */
using System.Collections.Generic;

namespace VELVATRO.DTO
{
    public class FSBarcodeFormats
    {
        public long LastUpdated { get; set; }
        public List<FSBarcodeFormat> BarcodeFormats { get; set; }
    }

    public class FSBarcodeFormat
    {
        public string Identifier { get; set; }
        public string BarcodeRow { get; set; }
    }
}
