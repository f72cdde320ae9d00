/*
 * Formats an entity kind as the decimal text of its integer value.
 */
namespace InterLayer.BaseClasses
{
    public static class EntityTypeOverload
    {
        public static string ToIntString(this EntityType entity)
        {
            return ((int)entity).ToString();
        }
    }
}
