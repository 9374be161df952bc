/*
 * Client-side data holder for one driver assistance code, implementing IDriverAssistanceCode.
 */
using Obdero.Contracts.Frontend.DriverAssistanceCodes.SearchDriverAssistanceCodes;

namespace Obdero.Client.Infrastructure.Services.Api.DriverAssistanceCodes.DTClasses
{
  public class DTDriverAssistanceCode : IDriverAssistanceCode
  {
    public int DriverAssistanceCodeId { get; set; }

    public string Code { get; set; }

    public string Description { get; set; }

    public int EntityId { get; set; }

    public bool Inactive { get; set; } = false;

    /// <summary>
    /// For Code "X" and Description "Y" this yields "X - Y"; a null part is joined as an empty
    /// string.
    /// </summary>
    public string CompoundDescription => Code + " - " + Description;
  }
}
