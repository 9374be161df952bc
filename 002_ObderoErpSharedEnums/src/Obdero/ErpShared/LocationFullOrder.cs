/*
 * A sort key of four order numbers compared in turn: row, bay, tier, then bin. Equals and
 * GetHashCode use the same four values, so equal keys hash alike.
 */
using System;

namespace Obdero.ErpShared;

public class LocationFullOrder : IComparable
{
    public int RowOrder { get; set; }
    public int BayOrder { get; set; }
    public int TierOrder { get; set; }
    public int BinOrder { get; set; }

    public int CompareTo(object obj)
    {
        // A null argument sorts before any instance.
        if (obj == null) return 1;

        if (obj is not LocationFullOrder otherLocation)
        {
            throw new ArgumentException("Object is not a LocationFullOrder");
        }

        // A later field decides only when every earlier one ties, so row 2 bay 9 sorts before row
        // 3 bay 1.
        var comparison = RowOrder.CompareTo(otherLocation.RowOrder);
        if (comparison != 0) return comparison;

        comparison = BayOrder.CompareTo(otherLocation.BayOrder);
        if (comparison != 0) return comparison;

        comparison = TierOrder.CompareTo(otherLocation.TierOrder);
        if (comparison != 0) return comparison;

        return BinOrder.CompareTo(otherLocation.BinOrder);
    }

    public override bool Equals(object obj)
    {
        var other = obj as LocationFullOrder;
        if (other == null) return false;

        return RowOrder == other.RowOrder &&
               BayOrder == other.BayOrder &&
               TierOrder == other.TierOrder &&
               BinOrder == other.BinOrder;
    }

    public override int GetHashCode()
    {
        var hashCode = 340286095;
        // Multiplying before each add makes the hash depend on field order, so swapping the row
        // and bay values usually changes it.
        hashCode = hashCode * -1521134295 + RowOrder.GetHashCode();
        hashCode = hashCode * -1521134295 + BayOrder.GetHashCode();
        hashCode = hashCode * -1521134295 + TierOrder.GetHashCode();
        hashCode = hashCode * -1521134295 + BinOrder.GetHashCode();
        return hashCode;
    }
}
