/*
 * Selects the SQLite database a connection targets: general data or language translations.
 */
namespace InterLayer
{
    public enum SqliteDataBaseType
    {
        GeneralDataBase,
        LanguageTranslationDataBase
    }
}
