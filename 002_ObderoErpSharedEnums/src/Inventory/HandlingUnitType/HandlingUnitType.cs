namespace Obdero.ErpShared.Enums.Inventory.HandlingUnitType
{
    /// <summary>
    /// This is based on IHandlingUnitType.HandlingUnitNumber to determine if the HandlingUnitType is system or not
    /// </summary>
    public enum HandlingUnitType
    {
        /// <summary>
        /// Values 0 and 100 split standard from system types, leaving room for more between them.
        /// </summary>
        Standard = 0,
        System = 100
    }
}
