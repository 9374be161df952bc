/*
 * Returns the result of a license put query: an error message, the product to put, stock lines,
 * the scanned SSCC, a completion flag and the storage bin to put to.
 */
using VELVATRO.DTO.SmartSCAN.WMS;
using System.Collections.Generic;

namespace Obdero.WebAPI.DTO.SmartSCAN.WMS
{
    public class DTOQueryPutLicenseResponse
    {
        public string ErrorMessage { get; set; }
        public DTOPutProduct PutProduct { get; set; }
        public List<DTOJobDetail> Stock { get; set; }
        public string ScannedSscc { get; set; }
        public bool Completed { get; set; }
        public string PutStorageBinFullName { get; set; }

        /// <summary>
        /// Clears Stock before dropping it, so any other holder of the same list also sees it
        /// empty. The class declares no IDisposable, so callers have to call this themselves.
        /// </summary>
        public void Dispose()
        {
            PutProduct = null;
            if (Stock is object)
            {
                Stock.Clear();
                Stock = null;
            }
        }

        /// <summary>
        /// With a product, it gives for example "Product:P1 - LP:[L1] - Qty:'2 x Cartons'"; without
        /// one it gives a fixed message. Qty is DTOPutProduct's stored QuantitySummary.
        /// </summary>
        public override string ToString()
        {
            if (PutProduct is object)
            {
                string product = PutProduct.ProductCode;
                string lp = PutProduct.LicensePlateNumber;
                string qty = PutProduct.QuantitySummary;
                return string.Format("Product:{0} - LP:[{1}] - Qty:'{2}'", product, lp, qty);
            }
            else
                return "No product included in response";
        }
    }
}
