/*
 * Extends ICommand with events for completion and for execution requests carrying
 * CommandEventArgs.
 */
using System;
using System.Windows.Input;

namespace Ion.Tools.Common
{
    public interface ICommandRx : ICommand
    {
        event EventHandler Completed;
        event EventHandler<CommandEventArgs> ExecuteRequested;
    }
}
