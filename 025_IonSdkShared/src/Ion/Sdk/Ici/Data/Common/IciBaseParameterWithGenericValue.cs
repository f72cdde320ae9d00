using System.Collections.Generic;
using System.Linq;

namespace Ion.Sdk.Ici.Data.Common
{
    /// <summary>
    /// A parameter holding a list of values, each with its own id (a multi-value parameter).
    /// </summary>
    public class IciBaseParameterWithGenericValue : IciBaseParameter
    {
        public IciBaseParameterWithGenericValue(int parameterId) : base(parameterId)
        {
        }

        public List<IciGenericValue> Values { get; } = new List<IciGenericValue>();

        public override bool HasValue => Values.Any();
    }

    public class IciGenericValue
    {
        public IciGenericValue(int id, string value)
        {
            Id = id;
            Value = value;
        }

        public int Id { get; set; }

        public string Value { get; set; }
    }
}
