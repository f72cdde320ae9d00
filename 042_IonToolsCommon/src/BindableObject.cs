using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Ion.Tools.Common
{
    /// <summary>
    /// Base of bindable models: property change notification, validation rules per property
    /// (registered with ValidationRules.ForProperty(name).Add(text, isValid)) and disposal.
    /// </summary>
    public abstract class BindableObject : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected Dictionary<string, List<(string, Func<bool>)>> ValidationRules { get; } = new Dictionary<string, List<(string, Func<bool>)>>();

        /// <summary>
        /// The errors of the last IsValid call, for binding.
        /// </summary>
        public DataErrorInfo Errors { get; } = new DataErrorInfo();

        /// <summary>
        /// The context passed to the running IsValid call, so rules can read it; null otherwise.
        /// </summary>
        protected Context ValidationContext { get; private set; }

        /// <summary>
        /// Runs every rule; the text of each failed rule becomes an error of its property, and the
        /// errors are published as one batch.
        /// </summary>
        public bool IsValid(Context context = null)
        {
            ValidationContext = context;
            try
            {
                Errors.Clear();
                foreach (var rules in ValidationRules)
                {
                    foreach (var (errorText, isValid) in rules.Value)
                    {
                        if (!isValid())
                        {
                            Errors.SetError(rules.Key, errorText);
                        }
                    }
                }

                Errors.Evaluate();
                return !Errors.HasErrors;
            }
            finally
            {
                ValidationContext = null;
            }
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
