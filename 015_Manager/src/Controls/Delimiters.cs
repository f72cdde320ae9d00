using Manager.Util;

namespace Manager.Controls
{
    /// <summary>
    /// The texts offered for joining several values of one field. The caption is the text
    /// itself, as ApplicationSettings.GetDelimiterCharacter uses the stored caption.
    /// </summary>
    public class Delimiters : CaptionNamePairCollection
    {
        public Delimiters()
        {
            Add(new CaptionNamePair(", ", "Comma"));
            Add(new CaptionNamePair("; ", "Semicolon"));
            Add(new CaptionNamePair(" ", "Space"));
        }
    }
}
