using Obdero.Contracts.Frontend.Dockets.GetDockets;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses
{
    /// <summary>
    /// DTO to deserialise API responses into.
    /// </summary>
    internal class DTDocketCollection : IDocketCollection
    {
        /// <inheritdoc cref="IDocketCollection.Dockets" />
        public IEnumerable<DTDocket> Dockets { get; set; }
        /// <summary>
        /// The explicit interface member exposes the concrete list as the contract type, so the
        /// serializer fills DTDocket objects while callers see IDocket; a null list stays null.
        /// </summary>
        IEnumerable<IDocket> IDocketCollection.Dockets => Dockets;
    }
}
