/*
 * Raises CanExecuteChanged on each command of a sequence, in enumeration order, so that bound
 * controls re-query whether the commands can run.
 */
using System.Collections.Generic;

namespace Ion.Tools.Common
{
    public static class CommandExtensions
    {
        public static void RaiseCanExecuteChanged(this IEnumerable<Command> commands)
        {
            foreach (var command in commands)
            {
                command.RaiseCanExecuteChanged();
            }
        }
    }
}
