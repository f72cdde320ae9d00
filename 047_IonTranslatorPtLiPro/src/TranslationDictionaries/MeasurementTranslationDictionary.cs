/*
 * Holds one shared static list of test translations, which the static constructor fills by running
 * three translator-building methods in turn.
 */
using System.Collections.Generic;
using Ion.Translator.PtLiPro.Common;
using Ion.Translator.PtLiPro.Model;

namespace Ion.Translator.PtLiPro.TranslationDictionaries
{
    public partial class MeasurementTranslationDictionary
    {
        #region Translator

        /// <summary>
        /// Readonly fixes only the reference, so entries can still be added to the list.
        /// </summary>
        public static readonly List<TestTranslation> IdTranslator = new List<TestTranslation>();

        /// <summary>
        /// Runs once, before the class is first used.
        /// </summary>
        static MeasurementTranslationDictionary()
        {
            DeltaPatTranslator();
            SigmaPatTranslator();
            MultiserviserTranslator();
        }

        #endregion
    }
}
