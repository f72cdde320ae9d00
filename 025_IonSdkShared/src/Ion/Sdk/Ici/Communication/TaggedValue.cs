namespace Ion.Sdk.Ici.Communication
{
    /// <summary>
    /// One "TAG=VALUE" field of an instrument's answer, e.g. PROJECT=Site 1 or F=report.txt.
    /// </summary>
    public class TaggedValue
    {
        public TaggedValue(string tag, string value)
        {
            Tag = tag;
            Value = value;
        }

        public string Tag { get; }

        public string Value { get; }

        public override string ToString() => Tag + "=" + Value;
    }
}
