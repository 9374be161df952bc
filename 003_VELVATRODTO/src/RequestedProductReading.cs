/*
 * Describes one requested product reading for a consignment detail line: code, description, two
 * values and a barcode.
 */
namespace VELVATRO.DTO {
    public class RequestedProductReading {

        public int ProductReadingId { get; set; }
        public int ConsignmentID { get; set; }
        public int ConsignmentDetailID { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public decimal Value { get; set; }
        public decimal SecondValue { get; set; }
        public string Barcode { get; set; }

        /// <summary>
        /// Returns a new instance with all eight properties copied. Strings are shared, but since
        /// strings cannot change, the copy is still fully independent.
        /// </summary>
        public RequestedProductReading Copy() {
            return new RequestedProductReading() {
                ProductReadingId = ProductReadingId,
                ConsignmentID = ConsignmentID,
                ConsignmentDetailID = ConsignmentDetailID,
                Code = Code,
                Description = Description,
                Value = Value,
                SecondValue = SecondValue,
                Barcode = Barcode,
            };
        }

    }
}
