/*
 * Holds the relative route templates for an entity's freight settings, with the entity id filled
 * into {0}.
 */
namespace Obdero.Client.Infrastructure.Services.Api.Entities.EntityFreight
{
    internal static class EntityFreightSettingsEndpoints
    {
        public const string GET_FREIGHT_ENTITY_SETTINGS = "entities/{0}/freight-settings";
        /// <summary>
        /// Holds the same path as the read constant above.
        /// </summary>
        public const string PUT_FREIGHT_ENTITY_SETTINGS = "entities/{0}/freight-settings";
    }
}
