namespace SmartSCAN
{
    // Represents a single line in a service lines list
    public class DocketServiceLine
    {
        // Integrated service charge type identifier
        public int ServiceChargeId { get; set; }
        // The code - eg Quarantinetype.Code
        public string Code { get; set; }
        // The description - eg Quarantinetype.Description
        public string Description { get; set; }
        // Current quantity of the item
        public decimal Quantity { get; set; }
        // Original Quantity of the item
        public decimal OriginalQuantity { get; set; }
        // Item is mandatory, cannot be removed
        public bool Mandatory { get; set; }
    }
}
