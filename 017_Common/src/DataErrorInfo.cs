/*
 * Keeps one error message per property name and exposes them through IDataErrorInfo, with the
 * empty-string key holding the object-level Error.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Common
{
    public class DataErrorInfo : IDataErrorInfo
    {
        private readonly Dictionary<string, string> propertyErrors = new Dictionary<string, string>();

        public string this[string propertyName]
        {
            get { return GetError(propertyName); }
        }

        public string Error
        {
            get { return GetError(string.Empty); }
        }

        public void Clear()
        {
            propertyErrors.Clear();
        }

        public void SetError(string propertyName, string errorText)
        {
            // A null name is stored under the empty key, so it sets the Error text.
            propertyErrors[propertyName ?? string.Empty] = errorText;
        }

        private string GetError(string propertyName)
        {
            if (!propertyErrors.ContainsKey(propertyName))
            {
                return string.Empty;
            }
            // Missing keys and null messages both read as an empty string.
            return propertyErrors[propertyName] ?? string.Empty;
        }

    }
}
