/*
 * One license plate reference: its id, name, value type and an optional owning entity id that may
 * be null.
 */
using Obdero.Contracts.Frontend.Entities.LicensePlateReferences;
using Obdero.ErpShared.Enums.Inventory.LicensePlate;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses
{
    public class DTLicensePlateReference : ILicensePlateReference
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public LicensePlateReferenceValueType ValueType { get; set; }
        public int? EntityId { get; set; }
    }
}
