/*
 * Pairs an attribute name from a structure parameter with the matching attribute name from a
 * measurement parameter.
 */
namespace InterLayer.ParameterMappings
{
    public class AttributeMap
    {
        public string SpAttribute { get; set; }

        public string MpAttribute { get; set; }

        public AttributeMap()
        {

        }

        public AttributeMap(string spAttribute, string mpAttribute)
        {
            SpAttribute = spAttribute;
            MpAttribute = mpAttribute;
        }

    }
}
