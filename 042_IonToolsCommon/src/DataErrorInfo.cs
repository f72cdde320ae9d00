/*
 * Collects validation messages per property in batches for data binding: SetError calls accumulate
 * messages, then Evaluate announces HasErrors and each property that has errors. The first
 * SetError after an Evaluate wipes the previous batch, so each round fully replaces earlier
 * errors, and evaluatePending records which phase the object is in.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Ion.Tools.Common
{
    public class DataErrorInfo : INotifyDataErrorInfo, INotifyPropertyChanged
    {
        public bool HasErrors
        {
            get { return currentErrors.Count > 0; }
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A null or empty name flattens every stored message; otherwise the stored list itself is
        /// returned, or an empty list for an unknown name.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            Dictionary<string, List<string>> errors = currentErrors;
            List<string> result = new List<string>();
            if (string.IsNullOrEmpty(propertyName))
            {
                result.AddRange(errors.Values.SelectMany(e => e));
            }
            else
            {
                if (errors.ContainsKey(propertyName))
                {
                    return errors[propertyName] ?? result;
                }
            }

            return result;
        }

        public void Clear()
        {
            // Keys are copied first because the dictionary is emptied before the notifications, so
            // handlers already see no errors.
            List<string> errorsToRemove = new List<string>(currentErrors.Keys);
            currentErrors.Clear();
            foreach (string propertyName in errorsToRemove)
            {
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        public void SetError(string propertyName, string error)
        {
            // A new batch after Evaluate: old errors are cleared and announced as changed.
            if (!evaluatePending)
            {
                Clear();
            }
            evaluatePending = true;
            // Null names share the empty key, so such messages only come back through the
            // all-errors query.
            if (propertyName == null)
            {
                propertyName = string.Empty;
            }
            Dictionary<string, List<string>> errors = currentErrors;
            if (!errors.ContainsKey(propertyName))
            {
                errors[propertyName] = new List<string>();
            }
            errors[propertyName].Add(error);
        }

        public void Evaluate()
        {
            OnPropertyChanged("HasErrors");
            foreach (string propertyName in currentErrors.Keys)
            {
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            }
            // Closes the batch so the next SetError starts over.
            evaluatePending = false;
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private bool evaluatePending = true;
        private readonly Dictionary<string, List<string>> currentErrors = new Dictionary<string, List<string>>();
    }
}
