using System.ComponentModel.DataAnnotations;
namespace Obdero.ErpShared.Enums.Reports
{
    /// <summary>
    /// Many names share a number, such as -3, across different report kinds, so the number alone
    /// does not identify a template; the report kind has to be known as well.
    /// </summary>
    public enum DefaultTemplateTypes
    {
        [Display(Name = "Standard Form")]
        Standard_Form = 0,
        /// <summary>
        /// PrePrinted and Legacy share -1, so converting -1 back to a name may give either one.
        /// </summary>
        PrePrinted = -1,
        Legacy = -1, // Standard Form for Delivery Receipts
        // Invoice
        [Display(Name = "Use Default Form")]
        Use_Default_Form = -2,
        // Manifest
        [Display(Name = "Manifest Export Star Track")]
        ManifestExportStarTrack = -2,
        /// <summary>
        /// None shares -1000 with Edi_Manifest_Standard.
        /// </summary>
        None = -1000,
        // General Statement
        Standard_Form_Excel = -5,
        StandardFormCSV = -6,
        // Freight Invoice
        FreightInvoice_StandardFormWithDetails = -3,
        FreightInvoice_StandardFormWithFullDetails = -4,
        /// <summary>
        /// Shares -5 with Standard_Form_Excel.
        /// </summary>
        FreightInvoice_StandardFormWithRemittance = -5,
        // Account Statement
        Statement_StandardFormWithRemittance = -3,
        // Invoice CSV
        FreightCSVInoice_InvoiceCSVWithDetails = -3,
        // Consignment Note
        ConsignmentNote_3Parts = -3,
        // Runsheet
        Runsheet_DriverRunsheet = -3,
        Runsheet_LTMRunsheet = -4,
        // Courier Consignment Note Delivery
        ConsignmentNoteDelivery_Standard = -3,
        ConsignmentNoteDelivery_3Parts = -4,
        // Payroll
        MF_ADM_RCTI_Standard = -3,
        MF_ADM_With_SPA_Standard = -4,
        // WMS: License Plate Label
        WMSLicensePlateLabel_2D = -3,
        // Drive Fatigue: Driver Safe Plan
        DriverFatigue_DriverSafePlan_Standard = -3,
        // WMS: SSCC Label (A5)
        WMSSSCCLabelA5_Standard = -3,
        // RemittanceAdvice
        Remittance_StandardFormAllReferences = -10,
        // Labels
        Star_Track_Label = -101,
        // Tolling
        Edi_Manifest_Standard = -1000,
        // General Invoice for Tolling
        [Display(Name = "Standard Form MYOB")]
        StandardInvoiceProcessExportMYOB = -1001,
        /// <summary>
        /// The labels tell the MYOB and Xero exports apart for users.
        /// </summary>
        [Display(Name = "Standard Form Xero")]
        StandardInvoiceProcessExportXero = -1002,

        // WMS Charge Summary CSV
        WMSChargeSummaryCSVReportByProductStandardForm = -3

    }
}
