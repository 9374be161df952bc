/*
 * Put docket behind a workshop stock row: the docket id and number, invoice and order numbers,
 * references, sender, its DocketSource and the DocketItemId of the line. It holds no logic.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedWorkshopStockOnHand;
using Obdero.ErpShared.Enums.Docket;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.GetDetailedWorkshopStockOnHand;

public class DTPutDocket : IPutDocket
{
    public int Id { get; set; }
    public string Number { get; set; }
    public string InvoiceNumber { get; set; }
    public string AdditionalReferences { get; set; }
    public string OrderNumber { get; set; }
    public string Reference { get; set; }
    public string Sender { get; set; }
    public DocketSource Source { get; set; }
    public int DocketItemId { get; set; }
    /// <summary>
    /// ExchangeReference1 to ExchangeReference10 are ten separate string fields, addressed by name
    /// rather than by index.
    /// </summary>
    public string ExchangeReference1 { get; set; }
    public string ExchangeReference2 { get; set; }
    public string ExchangeReference3 { get; set; }
    public string ExchangeReference4 { get; set; }
    public string ExchangeReference5 { get; set; }
    public string ExchangeReference6 { get; set; }
    public string ExchangeReference7 { get; set; }
    public string ExchangeReference8 { get; set; }
    public string ExchangeReference9 { get; set; }
    public string ExchangeReference10 { get; set; }
}
