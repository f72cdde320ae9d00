/*
 * Contract for a prompt control: a PromptOutput plus a bool-returning Commit.
 */
using System.Windows.Forms;

namespace Manager.WindowsComponents
{
    public interface IPromptControl
    {
        PromptOutput PromptOutput { get; }

        bool Commit();
    }
}
