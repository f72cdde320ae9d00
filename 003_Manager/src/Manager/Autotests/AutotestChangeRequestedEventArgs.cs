using System;
using Manager.Database.Autotests;

namespace Manager.Autotests
{
    /// <summary>
    /// Raised by ATView when an undo or redo belongs to another autotest than the focused one; the
    /// host focuses that autotest.
    /// </summary>
    public class AutotestChangeRequestedEventArgs : EventArgs
    {
        public AutotestChangeRequestedEventArgs(Autotest autotest)
        {
            Autotest = autotest;
        }

        public Autotest Autotest { get; }
    }
}
