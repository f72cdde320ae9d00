/*
 * Holds progress state for binding and raises PropertyChanged only when a value really changes.
 * Value and Maximum also raise a change for ValuePercent, which is derived from them.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Ion.Tools.Common
{
    public class ProgressIndicator : IProgressIndicator
    {
        private bool isBusy;
        private string currentOperation;
        private long value;
        private long maximum;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsBusy
        {
            get => isBusy;
            set => Set(ref isBusy, value);
        }

        public string CurrentOperation
        {
            get => currentOperation;
            set => Set(ref currentOperation, value);
        }

        public long Value
        {
            get => value;
            set
            {
                // Set returns true only on an actual change, so ValuePercent is not announced for
                // repeated equal values.
                if (Set(ref this.value, value))
                {
                    OnPropertyChanged(nameof(ValuePercent));
                }
            }
        }

        /// <summary>
        /// Zero while the total is unknown, which keeps ValuePercent at 0.
        /// </summary>
        public long Maximum
        {
            get => maximum;
            set
            {
                if (Set(ref maximum, value))
                {
                    OnPropertyChanged(nameof(ValuePercent));
                }
            }
        }

        /// <summary>
        /// Example: Value 25 and Maximum 200 give 12.5. Nothing clamps the result, so Value 300 and
        /// Maximum 200 give 150.
        /// </summary>
        public double ValuePercent => maximum > 0 ? 100.0 * value / maximum : 0;

        /// <summary>
        /// CallerMemberName fills in the calling property's name. The static Equals also handles
        /// null fields.
        /// </summary>
        private bool Set<T>(ref T field, T newValue, [CallerMemberName] string propertyName = null)
        {
            if (Equals(field, newValue))
            {
                return false;
            }

            field = newValue;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
