/*
 * Runs a registered action once on disposal; registering again replaces it, and later Dispose
 * calls do nothing.
 */
using System;

namespace Ion.Tools.Common
{
    public class DisposingAction : IDisposable
    {
        private Action action;

        public void OnDispose(Action action)
        {
            this.action = action;
        }

        public void Dispose()
        {
            action?.Invoke();
            action = null;
        }
    }
}
