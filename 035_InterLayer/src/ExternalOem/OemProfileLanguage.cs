/*
 * Stores a language id and looks up its Language from IntLayer.Languages each time Lang is read.
 */
namespace InterLayer.ExternalOem
{
    public class OemProfileLanguage
    {
        public int Id { get; }

        public global::InterLayer.LanguageSupport.Language Lang =>
            InterLayer.IntLayer.Languages.GetById(Id);

        public OemProfileLanguage(int id)
        {
            Id = id;
        }
    }
}
