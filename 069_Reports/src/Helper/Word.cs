/*
 * Holds one word of text and whether it is shown bold.
 */
namespace Reports.Helper
{
    public class Word
    {
        public Word(string w, bool isBold)
        {
            Text = w;
            Bold = isBold;
        }

        public string Text { get; set; }
        public bool Bold { get; set; }
    }
}
