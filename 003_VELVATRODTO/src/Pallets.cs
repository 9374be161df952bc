/*
 * Pallet counts by type as nullable ints, where null means not given, plus total spaces as a
 * decimal.
 */
namespace VELVATRO.DTO {
    public class Pallets {
        public int? CustOwn { get; set; }
        public int? Chep { get; set; }
        public int? Losc { get; set; }
        public int? ChepEx { get; set; }
        public int? LoscEx { get; set; }
        public decimal TotalSpaces { get; set; }

    }
}
