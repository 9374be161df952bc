/*
 * List of entities returned by the API.
 */
using Obdero.Contracts.Frontend.Entities;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.GetEntities
{
    internal class DTEntities : IEntities
    {
        public IReadOnlyCollection<DTEntity> List { get; set; }

        /// <summary>
        /// The same list, typed as IEntity for the contract.
        /// </summary>
        IReadOnlyCollection<IEntity> IEntities.List => List;
    }
}
