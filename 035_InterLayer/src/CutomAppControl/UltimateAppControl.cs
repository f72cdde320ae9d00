/*
 * Keeps one process-wide instance, created lazily on first access to Instance, whose
 * IsUltimateMode flag any caller can read or change.
 */
using System;

namespace InterLayer.CutomAppControl
{
    public class UltimateAppControl
    {
        public bool IsUltimateMode { get; set; }

        private static readonly Lazy<UltimateAppControl> _mySingleton = new Lazy<UltimateAppControl>( () => new UltimateAppControl() );

        public static UltimateAppControl Instance => _mySingleton.Value;


        public void SetUltimateMode(bool mode)
        {
            IsUltimateMode = mode;
        }
    }
}
