namespace Ion.Sdk.Ici.Data.Common
{
    /// <summary>
    /// A parameter holding one value as text.
    /// </summary>
    public class IciBaseParameterWithGeneralValue : IciBaseParameter
    {
        public IciBaseParameterWithGeneralValue(int parameterId, string value) : base(parameterId)
        {
            Value = value;
        }

        public string Value { get; set; }

        public override bool HasValue => Value != null;
    }
}
