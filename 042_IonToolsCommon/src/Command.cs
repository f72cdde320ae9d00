using System;
using System.Windows.Input;

namespace Ion.Tools.Common
{
    /// <summary>
    /// ICommand over two delegates. CanExecuteChanged is raised only by RaiseCanExecuteChanged.
    /// </summary>
    public class Command : ICommand, IDisposable
    {
        private Action<object> execute;
        private Func<object, bool> canExecute;

        public event EventHandler CanExecuteChanged;

        protected Command(Action<object> execute, Func<object, bool> canExecute)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
        }

        /// <summary>
        /// A null canExecute makes the command always executable.
        /// </summary>
        public static Command Create(Action<object> execute, Func<object, bool> canExecute = null)
        {
            return new Command(execute, canExecute);
        }

        public bool CanExecute(object parameter)
        {
            return execute != null && (canExecute == null || canExecute(parameter));
        }

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                execute(parameter);
            }
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Drops the delegates and handlers; a disposed command never executes.
        /// </summary>
        public void Dispose()
        {
            execute = null;
            canExecute = null;
            CanExecuteChanged = null;
        }
    }
}
