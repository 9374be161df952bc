/*
 * Marks a single enum field with EDI data-type flags. The internal constructor takes one combined
 * Options value and unpacks each bit into its own boolean, so only this assembly can apply it.
 */
using System;

namespace Obdero.ErpShared.Enums.Edi;

[AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
public class SystemEDIDataTypeAttribute : Attribute
{
    /// <summary>
    /// For example, AllowImport | AllowExport (value 10) sets those two true and leaves the others
    /// false.
    /// </summary>
    internal SystemEDIDataTypeAttribute(Options options)
    {
        SystemDataType = options.HasFlag(Options.SystemDataType);
        AllowImport = options.HasFlag(Options.AllowImport);
        AllowUpdate = options.HasFlag(Options.AllowUpdate);
        AllowExport = options.HasFlag(Options.AllowExport);
    }

    [Flags]
    internal enum Options : byte
    {
        None = 0,
        SystemDataType = 1 << 0,
        AllowImport = 1 << 1,
        AllowUpdate = 1 << 2,
        AllowExport = 1 << 3,
    }

    public bool SystemDataType { get; set; }

    public bool AllowImport { get; set; }

    public bool AllowUpdate { get; set; }

    public bool AllowExport { get; set; }
}
