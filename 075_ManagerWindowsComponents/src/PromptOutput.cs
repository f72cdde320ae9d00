namespace Manager.WindowsComponents
{
    /// <summary>
    /// What a prompt control hands back besides its Commit result; the controls that need no
    /// output keep it empty.
    /// </summary>
    public class PromptOutput
    {
        /// <summary>
        /// Whether the control's current choice may be committed, as the control last set it.
        /// </summary>
        public bool CanCommit { get; private set; }

        public void SetCommit(bool canCommit)
        {
            CanCommit = canCommit;
        }
    }
}
