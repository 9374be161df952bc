/*
 * Lists the kinds of data an EDI exchange can carry, numbered 1 to 16 with no zero member. Each
 * member has a SystemEDIDataType attribute whose Options, joined with |, mark it with some mix of
 * AllowImport, AllowUpdate, AllowExport and SystemDataType. Display attributes give readable
 * labels to every member except Consignment and Docket.
 */
namespace Obdero.ErpShared.Enums.Edi
{
    public enum EdiDataType : int
    {
        /// <summary>
        /// One of four members with AllowUpdate; the others are Warehouse_Stock, Creditor and
        /// Freight_Job. Because it has no Display attribute, a label lookup for it finds none.
        /// </summary>
        [SystemEDIDataType(SystemEDIDataTypeAttribute.Options.AllowImport | 
                           SystemEDIDataTypeAttribute.Options.AllowUpdate | 
                           SystemEDIDataTypeAttribute.Options.AllowExport)]
        Consignment = 1,

        [System.ComponentModel.DataAnnotations.Display(Name = "Sender/Receiver")]
        [SystemEDIDataType(SystemEDIDataTypeAttribute.Options.AllowImport |
                           SystemEDIDataTypeAttribute.Options.AllowExport)]
        SenderReceiver = 2,


        [SystemEDIDataType(SystemEDIDataTypeAttribute.Options.AllowImport |
                           SystemEDIDataTypeAttribute.Options.AllowExport)]
        Docket = 3,

        /// <summary>
        /// Sets AllowImport alone, as do AssetMeters, BankReconciliation, PreAdvice and
        /// FreightConsolidation.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Freight Scan Barcode")]
        [SystemEDIDataType(SystemEDIDataTypeAttribute.Options.AllowImport)]
        FreightScanBarcode = 4,

        /// <summary>
        /// SystemDataType appears on only three members: this one, Creditor and Warehouse_Products.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Warehouse Stock")]
        [SystemEDIDataType(SystemEDIDataTypeAttribute.Options.SystemDataType |
                           SystemEDIDataTypeAttribute.Options.AllowImport |
                           SystemEDIDataTypeAttribute.Options.AllowUpdate |
                           SystemEDIDataTypeAttribute.Options.AllowExport)]
        Warehouse_Stock = 5,

        [System.ComponentModel.DataAnnotations.Display(Name ="Creditor")]
        [SystemEDIDataType(SystemEDIDataTypeAttribute.Options.SystemDataType | 
                           SystemEDIDataTypeAttribute.Options.AllowImport | 
                           SystemEDIDataTypeAttribute.Options.AllowUpdate | 
                           SystemEDIDataTypeAttribute.Options.AllowExport)]
        Creditor = 6,

        [System.ComponentModel.DataAnnotations.Display(Name = "General Invoice")]
        [SystemEDIDataType(SystemEDIDataTypeAttribute.Options.AllowImport |
                           SystemEDIDataTypeAttribute.Options.AllowExport)]
        GeneralInvoice = 7,

        /// <summary>
        /// ConsignmentInvoice and Import_File are the only members that have AllowExport without
        /// AllowImport.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Consignment Invoice")]
        [SystemEDIDataType(SystemEDIDataTypeAttribute.Options.AllowExport)]
        ConsignmentInvoice = 8,

        [System.ComponentModel.DataAnnotations.Display(Name = "Asset Meters")]
        [SystemEDIDataType(SystemEDIDataTypeAttribute.Options.AllowImport)]
        AssetMeters = 9,

        /// <summary>
        /// Unlike Warehouse_Stock, this member pairs SystemDataType with AllowImport only, with no
        /// AllowUpdate or AllowExport.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Warehouse Products")]
        [SystemEDIDataType(SystemEDIDataTypeAttribute.Options.SystemDataType |
                           SystemEDIDataTypeAttribute.Options.AllowImport)]
        Warehouse_Products = 10,

        [System.ComponentModel.DataAnnotations.Display(Name = "Freight Job")]
        [SystemEDIDataType(SystemEDIDataTypeAttribute.Options.AllowImport |
                           SystemEDIDataTypeAttribute.Options.AllowUpdate |
                           SystemEDIDataTypeAttribute.Options.AllowExport)]
        Freight_Job = 11,

        [System.ComponentModel.DataAnnotations.Display(Name = "GL Journal/Transactions")]
        [SystemEDIDataType(SystemEDIDataTypeAttribute.Options.AllowImport | 
                           SystemEDIDataTypeAttribute.Options.AllowExport)]
        GLJournal = 12,


        [System.ComponentModel.DataAnnotations.Display(Name = "Import File response")]
        [SystemEDIDataType(SystemEDIDataTypeAttribute.Options.AllowExport)]
        Import_File = 13,
        
        [System.ComponentModel.DataAnnotations.Display(Name = "Bank Reconciliation")]
        [SystemEDIDataType(SystemEDIDataTypeAttribute.Options.AllowImport)]
        BankReconciliation = 14,

        [System.ComponentModel.DataAnnotations.Display(Name = "Pre-Advice")]
        [SystemEDIDataType(SystemEDIDataTypeAttribute.Options.AllowImport)]
        PreAdvice = 15,

        [System.ComponentModel.DataAnnotations.Display(Name = "Freight Consolidation")]
        [SystemEDIDataType(SystemEDIDataTypeAttribute.Options.AllowImport)]
        FreightConsolidation = 16
    }
}
