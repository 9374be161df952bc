using System;

namespace SmartSCAN
{
    /// <summary>
    /// Status marks a stock row can carry; BinStockExpandableAdapter's rows start with none.
    /// </summary>
    [Flags]
    public enum StatusFlags
    {
        None = 0
    }
}
