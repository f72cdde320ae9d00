/*
 * A row holding an optional date, shown alongside the inspection item rows and formatted by
 * culture; while no date is set it shows nothing.
 */
using InterLayer.LanguageSupport;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Linq;

namespace Manager.Database.DataSets
{
    public class DateTimeRowObject : INotifyPropertyChanged, IRowObject<DateTime?>, IRowObject
    {
        private string name;
        private DataHelper.CategoryIndex categoryIndex;
        public XElement XElement { get; set; }
        /// <summary>
        /// Only Name raises PropertyChanged; setting Value sends no notification.
        /// </summary>
        public string Name { get => name; set { name = value; OnPropertyChanged(nameof(Name)); } }
        public DateTime? Value { get; set; }

        /// <summary>
        /// Uses the current thread's culture, unlike GetCaption.
        /// </summary>
        public string ValuePresentation => Value?.ToString(CultureInfo.CurrentCulture);

        /// <summary>
        /// The culture comes from the language code, and CultureInfo.GetCultureInfo throws
        /// CultureNotFoundException for a code it does not know.
        /// </summary>
        public string GetCaption(Language language)
        {
            return Value?.ToString(CultureInfo.GetCultureInfo(language.LanguageCode));
        }

        public DataHelper.CategoryIndex CategoryIndex { get => categoryIndex; set => categoryIndex = value; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
