/*
 * Wraps one predefined value of a global parameter data type for display and data binding.
 * ToString gives its name and the browsable Caption gives its caption, while the members hidden
 * from browsing expose the definition, its id and a status text. Every text member returns an
 * empty string when no definition was supplied.
 */
using InterLayer.Common;
using InterLayer.LanguageSupport;
using System.ComponentModel;

namespace Manager.Database.InterlayerTools
{
    public class MPredefinedValue
    {
        private GlobalParameterDataTypePredefinedValue predefinedValue;
        private int pValue;

        public MPredefinedValue(GlobalParameterDataTypePredefinedValue predefinedValue)
        {
            this.predefinedValue = predefinedValue;
        }

        [Browsable(false)]
        public GlobalParameterDataTypePredefinedValue Definition
        {
            get
            {
                return predefinedValue;
            }
        }

        public override string ToString()
        {
            if (Definition == null)
            {
                return string.Empty;
            }
            return Definition.Name;
        }

        [Browsable(true)]
        public string Caption
        {
            get
            {
                if (Definition == null)
                {
                    return string.Empty;
                }
                return Definition.Caption;
            }
        }

        [Browsable(false)]
        public string ReportStatusPresentation
        {
            get
            {
                // A definition whose Id is 7 gives an empty string here, although Caption above
                // still returns its caption.
                if (Definition != null && Definition.Id != 7)
                    return Definition.Caption;
                else
                    return string.Empty;
            }
        }

        public string GetCaption(Language language)
        {
            // Applies the same Id 7 exclusion as ReportStatusPresentation, but takes the caption
            // for the given language.
            if (Definition != null && Definition.Id != 7)
                return Definition.GetCaption(language, false);
            else
                return string.Empty;
        }

        [Browsable(false)]
        public int Value
        {
            get
            {
                return Definition.Id;
            }
            set
            {
                pValue = value;
            }
        }
    }
}
