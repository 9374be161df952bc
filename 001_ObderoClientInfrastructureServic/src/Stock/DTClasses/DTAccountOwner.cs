/*
 * Holds an account owner's id, record type id and name for a detailed stock-on-hand record through
 * IAccountOwner.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedStockOnHand;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTAccountOwner : IAccountOwner
    {
        public int Id { get; set; }
        public int RecordTypeId { get; set; }
        public string Name { get; set; }
    }
}
