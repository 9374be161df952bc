/*
 * Shipping unit as read back. It adds Id and an optional inactive timestamp, and its tare weight
 * is never null here, though optional when creating.
 */
using Obdero.Contracts.Frontend.Entities.ShippingUnits.GetShippingUnits;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.GetShippingUnits
{
  internal class DTShippingUnit : IShippingUnit
  {
    public int Id { get; set; }
    public string Name { get; set; }
    public decimal MaxWeight { get; set; }
    public decimal MaxCubic { get; set; }
    public int? HandlingUnitTypeId { get; set; }
    public decimal TareWeight { get; set; }
    public DateTimeOffset? InactiveDateTime { get; set; }
  }
}
