using System.Drawing;
using System.Linq;
using System.Text;
using DevExpress.XtraEditors;
using Manager.Database.Autotests;

namespace Manager.Autotests
{
    /// <summary>
    /// The summary shown when a step's name is clicked: each command of the step with its
    /// parameter values. HasData is false for a step without commands.
    /// </summary>
    public class StepSummary : XtraUserControl
    {
        public StepSummary(IATStep step)
        {
            var text = new StringBuilder();
            foreach (IATCommand command in step?.Commands ?? Enumerable.Empty<IATCommand>())
            {
                text.AppendLine(command.Caption ?? command.Name);
                foreach (var parameter in command.Parameters ?? Enumerable.Empty<CommandParameter>())
                    text.AppendLine("    " + (parameter.Caption ?? parameter.Name) + ": " + parameter.Value);
            }
            HasData = text.Length > 0;

            var memo = new MemoEdit { Dock = System.Windows.Forms.DockStyle.Fill, Text = text.ToString() };
            memo.Properties.ReadOnly = true;
            Controls.Add(memo);
            Size = new Size(320, 40 + 15 * text.ToString().Count(c => c == '\n'));
        }

        public bool HasData { get; }
    }
}
