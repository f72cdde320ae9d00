/*
 * Event arguments that carry one object parameter, fixed at construction.
 */
namespace Ion.Tools.Common
{
    public class CommandEventArgs : System.EventArgs
    {
        public object Parameter { get; }

        public CommandEventArgs(object parameter)
        {
            Parameter = parameter;
        }
    }
}
