using Manager.Database.Autotests;

namespace AutoSequenceEditor.AutotestEditors
{
    /// <summary>
    /// Pastes a copy of a command from the autotest clipboard beside another command of a step:
    /// position 0 puts it before the target command, 1 after it.
    /// </summary>
    public class CopyPasteManager
    {
        private readonly IATCommand source;
        private readonly IATCommand target;

        public CopyPasteManager(IATCommand source, IATCommand target)
        {
            this.source = source;
            this.target = target;
        }

        public void CopyToPosition(int position)
        {
            if (source == null || target?.Commands == null)
                return;

            IATCommand copy = source.DeepCopy();
            copy.Commands = target.Commands;
            int index = target.Commands.IndexOf(target) + position;
            target.Commands.Insert(index, copy);
        }
    }
}
