/*
 * Holds the id and number returned after a shipping record is created, exposed through the
 * ICreatedShippingRecord contract.
 */
using Obdero.Contracts.Frontend.ShippingRecords.CreateShippingRecord;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.CreateShippingRecord
{
    internal class DTCreatedShippingRecord : ICreatedShippingRecord
    {
        public int Id { get; set; }
        public string Number { get; set; }
    }
}
