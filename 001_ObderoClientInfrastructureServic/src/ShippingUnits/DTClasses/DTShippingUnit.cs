/*
 * Holds one shipping unit as plain settable properties, exposed to callers through IShippingUnit;
 * ShippingUnitsService reads search responses into collections of it.
 */
using System;
using Obdero.Contracts.Frontend.ShippingUnits.SearchShippingUnits;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingUnits.DTClasses
{
    internal class DTShippingUnit : IShippingUnit
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public decimal MaxWeight { get; set; }
        public decimal MaxCubic { get; set; }
        public int? HandlingUnitTypeId { get; set; }
        public decimal TareWeight { get; set; }
        /// <summary>
        /// Nullable, so a unit with no inactive time is distinguishable from one that has a
        /// timestamp.
        /// </summary>
        public DateTimeOffset? InactiveDateTime { get; set; }
        public int? DebtorId { get; set; }
        public int EntityId { get; set; }
    }
}
