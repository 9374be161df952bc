/*
 * Describes the docket through which stock was put away: its numbers and references, sender and
 * source, the docket item line, ten exchange reference slots and a container pre-advice number.
 * The values are plain properties read through IPutDocket.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedStockOnHand;
using Obdero.ErpShared.Enums.Docket;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;
public partial class DTPutDocket : IPutDocket
{
    public int Id { get; set; }
    public string Number { get; set; }
    public string InvoiceNumber { get; set; }
    public string AdditionalReferences { get; set; }
    public string OrderNumber { get; set; }
    public string Reference { get; set; }
    public string Sender { get; set; }
    /// <summary>
    /// Not nullable, so it holds the enum's zero value when unset.
    /// </summary>
    public DocketSource Source { get; set; }
    /// <summary>
    /// Points to the single docket item line this stock came from, not to the docket as a whole.
    /// </summary>
    public int DocketItemId { get; set; }

    /// <summary>
    /// Ten numbered exchange reference slots, each an independent string.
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

    public string ContainerPreAdviceNumber { get; set; }
}
