/*
 * One entity's id, name and inactive flag, as read.
 */
using Obdero.Contracts.Frontend.Entities;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.GetEntities
{
    internal class DTEntity : IEntity
    {
        public int EntityId { get; set; }
        public string Name { get; set; }
        public bool Inactive { get; set; }
    }
}
