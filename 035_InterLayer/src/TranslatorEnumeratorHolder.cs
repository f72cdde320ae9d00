/*
 * Hands out increasing integer ids from a counter shared under a lock. Callers can raise the
 * counter with MaxId and then draw ids above it from GetNextId.
 */
namespace InterLayer
{
    public class TranslatorEnumeratorHolder
    {
        private readonly object _locker = new object();

        private int _maxId;

        public TranslatorEnumeratorHolder()
        {
        }

        public int MaxId {
            get => _maxId;

            // Only ever raises the counter: after MaxId = 10, setting 5 is ignored and GetNextId
            // returns 11.
            set {
                lock (_locker)
                {
                    if (value > _maxId)
                    {
                        _maxId = value;
                    }
                }
            }
        }

        /// <summary>
        /// Increments and stores the counter in one locked step, so concurrent callers never get
        /// the same id; starting from 0, the first call returns 1.
        /// </summary>
        public int GetNextId()
        {
            int retVal = -2;
            lock (_locker)
            {
                retVal = _maxId + 1;
                _maxId = retVal;
            }

            return retVal;
        }
    }
}
