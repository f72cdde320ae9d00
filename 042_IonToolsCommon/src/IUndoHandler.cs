/*
 * Contract that pairs each executed action with its undo action, plus undo, redo, availability
 * checks and clearing.
 */
using System;

namespace Ion.Tools.Common
{
    public interface IUndoHandler
    {
        void Execute(Action doAction, Action undoAction);

        void Clear();

        void Undo();
        bool CanUndo { get; }

        void Redo();
        bool CanRedo { get; }
    }
}
