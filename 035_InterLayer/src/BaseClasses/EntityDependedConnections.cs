/*
 * Pairs an entity kind with the BaseCoreEntity it refers to; the parameterless constructor leaves
 * Entity null and EntityType at its default.
 */
using InterLayer.Core;

namespace InterLayer.BaseClasses
{
    public class EntityDependedConnections
    {
        public EntityType EntityType { get; set; }
        public BaseCoreEntity Entity { get; set; }

        public EntityDependedConnections()
        {
        }

        public EntityDependedConnections(EntityType entityType, BaseCoreEntity entity)
        {
            EntityType = entityType;
            this.Entity = entity;
        }
    }
}
