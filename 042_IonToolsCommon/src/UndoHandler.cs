/*
 * Records reversible actions as undo/redo pairs on two stacks and exposes Undo and Redo as
 * commands whose availability follows the stacks. Stack changes happen under a lock. After each
 * change, outside the lock, both commands are told to re-query CanExecute.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Principal;
using Newtonsoft.Json;

namespace Ion.Tools.Common
{
    public class UndoHandler : BindableObject, IUndoHandler
    {
        public Command UndoCommand { get; }

        public Command RedoCommand { get; }

        private readonly Stack<(Action undo, Action redo)> undoStack = new Stack<(Action undo, Action redo)>();
        private readonly Stack<(Action undo, Action redo)> redoStack = new Stack<(Action undo, Action redo)>();
        private readonly object syncLock = new object();
        private bool canUndo;
        private bool canRedo;

        public UndoHandler()
        {
            UndoCommand = Command.Create(Undo, p => canUndo);
            RedoCommand = Command.Create(Redo, p => canRedo);
        }

        public void Execute(Action doAction, Action undoAction)
        {
            // The action runs before anything is recorded, so if it throws, nothing is pushed. Any
            // new action discards the redo history.
            doAction();

            lock (syncLock)
            {
                undoStack.Push((undoAction, doAction));
                canUndo = true;

                redoStack.Clear();
                canRedo = false;
            }

            EvaluateCommands();
        }

        public void Clear()
        {
            lock (syncLock)
            {
                undoStack.Clear();
                canUndo = false;

                redoStack.Clear();
                canRedo = false;
            }

            EvaluateCommands();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Clear();
                // Clear runs before the commands are disposed, because it raises their
                // CanExecuteChanged.
                UndoCommand.Dispose();
                RedoCommand.Dispose();
            }

            base.Dispose(disposing);
        }

        private void Undo(object parameter)
        {
            lock (syncLock)
            {
                if (!canUndo) return;
                var (undo, redo) = undoStack.Pop();
                // The flag is recomputed from the remaining entries, so undoing the last entry
                // disables the command.
                canUndo = undoStack.Any();

                undo();

                // Redo entries are stored swapped, as (redo, undo), so Redo's first element is the
                // action to replay. Example: Execute(A, U) pushes (U, A); Undo runs U and pushes
                // (A, U); Redo pops that, runs A and pushes (U, A) back.
                redoStack.Push((redo, undo));
                canRedo = true;
            }

            EvaluateCommands();
        }

        private void Redo(object parameter)
        {
            lock (syncLock)
            {
                if (!canRedo) return;
                var (undo, redo) = redoStack.Pop();
                canRedo = redoStack.Any();

                undo();

                undoStack.Push((redo, undo));
                canUndo = true;
            }

            EvaluateCommands();
        }

        private void EvaluateCommands()
        {
            UndoCommand.RaiseCanExecuteChanged();
            RedoCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The interface members pass a null parameter to the same private handlers and expose the
        /// flags directly.
        /// </summary>
        void IUndoHandler.Undo() => Undo(null);

        bool IUndoHandler.CanUndo => canUndo;

        void IUndoHandler.Redo() => Redo(null);

        bool IUndoHandler.CanRedo => canRedo;
    }
}
