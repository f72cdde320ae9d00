using System.Collections.Generic;
using System.Windows.Forms;

namespace Manager.Util.UndoRedo
{
    /// <summary>
    /// The undo and redo history of one editor. It keeps at most capacity actions; the oldest
    /// is dropped first.
    /// </summary>
    public class UserActionManager
    {
        private readonly int capacity;
        private readonly LinkedList<IUserAction> undoList = new LinkedList<IUserAction>();
        private readonly Stack<IUserAction> redoStack = new Stack<IUserAction>();

        public UserActionManager(int capacity)
        {
            this.capacity = capacity;
        }

        public bool CanUndo
        {
            get { return undoList.Count > 0; }
        }

        public bool CanRedo
        {
            get { return redoStack.Count > 0; }
        }

        /// <summary>
        /// Runs the action unless it is already done, and records it. A new action clears the
        /// redo history; an action that fails is not recorded.
        /// </summary>
        public bool Do(IUserAction action)
        {
            if (action == null)
            {
                return false;
            }

            if (!action.IsDone && !action.Do())
            {
                return false;
            }

            redoStack.Clear();
            undoList.AddLast(action);
            while (undoList.Count > capacity)
            {
                undoList.RemoveFirst();
            }

            return true;
        }

        public bool Undo()
        {
            if (!CanUndo)
            {
                return false;
            }

            IUserAction action = undoList.Last.Value;
            undoList.RemoveLast();
            if (!action.Undo())
            {
                return false;
            }

            redoStack.Push(action);
            return true;
        }

        public bool Redo()
        {
            if (!CanRedo)
            {
                return false;
            }

            IUserAction action = redoStack.Pop();
            if (!action.Do())
            {
                return false;
            }

            undoList.AddLast(action);
            return true;
        }

        public void Reset()
        {
            undoList.Clear();
            redoStack.Clear();
        }
    }

    public static class UndoRedoHelper
    {
        /// <summary>
        /// Ctrl+Z undoes and Ctrl+Y (or Ctrl+Shift+Z) redoes. Returns true when the keys were one
        /// of these, so the caller stops handling them.
        /// </summary>
        public static bool HandleUndoRedoKeys(Keys keyData, UserActionManager userActionManager)
        {
            if (userActionManager == null)
            {
                return false;
            }

            switch (keyData)
            {
                case Keys.Control | Keys.Z:
                    userActionManager.Undo();
                    return true;
                case Keys.Control | Keys.Y:
                case Keys.Control | Keys.Shift | Keys.Z:
                    userActionManager.Redo();
                    return true;
                default:
                    return false;
            }
        }
    }
}
