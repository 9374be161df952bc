/*
 * Carries a single flag answering whether a serial exists.
 */
using Obdero.Contracts.Frontend.Stock.SerialExists;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTSerialExists : ISerialExists
    {
        public bool SerialExists { get; set; }
    }
}
