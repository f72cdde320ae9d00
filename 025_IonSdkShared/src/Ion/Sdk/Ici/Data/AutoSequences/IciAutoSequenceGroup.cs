namespace Ion.Sdk.Ici.Data.AutoSequences
{
    /// <summary>
    /// An autotest (auto sequence) group: its name and the content of its .atmpx file, which is
    /// what instruments store and send.
    /// </summary>
    public class IciAutoSequenceGroup
    {
        public IciAutoSequenceGroup(string name, byte[] content)
        {
            Name = name;
            Content = content;
        }

        public string Name { get; }

        public byte[] Content { get; }
    }
}
