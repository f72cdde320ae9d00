using System;

namespace Manager.Util.UndoRedo
{
    /// <summary>
    /// Keeps IsDone in step with the action: Do runs only an undone action and Undo only a done
    /// one, so a step is never applied twice.
    /// </summary>
    public abstract class UserActionBase : IUserAction
    {
        public bool IsDone { get; protected set; }

        public bool Do()
        {
            if (IsDone)
            {
                return false;
            }

            IsDone = DoAction();
            return IsDone;
        }

        public bool Undo()
        {
            if (!IsDone)
            {
                return false;
            }

            IsDone = !UndoAction();
            return !IsDone;
        }

        protected abstract bool DoAction();

        protected abstract bool UndoAction();
    }

    /// <summary>
    /// An action given as two functions: actDo gets the do value, actUndo the undo value.
    /// </summary>
    public class UserActionWithSavedValues<TDo, TUndo> : UserActionBase
    {
        private readonly TDo doValue;
        private readonly TUndo undoValue;
        private readonly Func<TDo, bool> actDo;
        private readonly Func<TUndo, bool> actUndo;

        public UserActionWithSavedValues(TDo doValue, TUndo undoValue, Func<TDo, bool> actDo, Func<TUndo, bool> actUndo)
        {
            this.doValue = doValue;
            this.undoValue = undoValue;
            this.actDo = actDo;
            this.actUndo = actUndo;
        }

        protected override bool DoAction()
        {
            return actDo(doValue);
        }

        protected override bool UndoAction()
        {
            return actUndo(undoValue);
        }
    }

    /// <summary>
    /// An edit that has already happened (an editor changed its value): it starts as done, undo
    /// puts back the value from before the change and redo sets the new value again.
    /// </summary>
    public class CompletedUserActionWithSavedValues<T> : UserActionWithSavedValues<T, T>
    {
        public CompletedUserActionWithSavedValues(T value, T savedValueBeforeChange, Func<T, bool> actDo, Func<T, bool> actUndo)
            : base(value, savedValueBeforeChange, actDo, actUndo)
        {
            IsDone = true;
        }
    }
}
