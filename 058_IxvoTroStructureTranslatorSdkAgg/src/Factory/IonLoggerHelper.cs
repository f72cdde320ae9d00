/*
 * Holds one process-wide logger in a static field. SetIonLogger replaces it under a lock, and the
 * IonLogger property returns the logger set most recently, or null if none has been set.
 */
using Ion.Tools.IonLogger;

namespace IxvoTro.StructureTranslator.SdkAggregator.Factory
{
    public class IonLoggerHelper
    {
        private static readonly object locker = new object();
        private static IIonLogger _seriLogger;

        public static IIonLogger IonLogger
        {
            get { return _seriLogger; }
        }

        public static void SetIonLogger(IIonLogger logger)
        {
            lock (locker)
            {
                _seriLogger = logger;
            }
        }
    }
}
