namespace Manager.WindowsComponents
{
    /// <summary>
    /// What a prompt control hands back besides its Commit result; the controls that need no
    /// output keep it empty.
    /// </summary>
    public class PromptOutput
    {
    }
}
