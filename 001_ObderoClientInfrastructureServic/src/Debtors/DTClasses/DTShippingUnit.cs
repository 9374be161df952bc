/*
 * Read model for one shipping unit in a GET response. Unlike the create and update payloads,
 * TareWeight here is never null, while InactiveDateTime may be null.
 */
using Obdero.Contracts.Frontend.Debtors.ShippingUnits.GetShippingUnits;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.Debtors.DTClasses;

internal class DTShippingUnit : IShippingUnit
{
    public int Id { get; set; }
    public string Name { get; set; } = null!;
    public decimal MaxWeight { get; set; }
    public decimal MaxCubic { get; set; }
    public int? HandlingUnitTypeId { get; set; }
    public decimal TareWeight { get; set; }
    public DateTimeOffset? InactiveDateTime { get; set; }
}
