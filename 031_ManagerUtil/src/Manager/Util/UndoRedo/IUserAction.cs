namespace Manager.Util.UndoRedo
{
    /// <summary>
    /// One step the user can undo and redo.
    /// </summary>
    public interface IUserAction
    {
        bool IsDone { get; }

        bool Do();

        bool Undo();
    }

    /// <summary>
    /// A control or form whose edits go through a UserActionManager.
    /// </summary>
    public interface IUserActionManageble
    {
        UserActionManager UserActionManager { get; }
    }
}
