/*
 * Carries mode flags and a file name as plain settable properties, with no logic.
 */
namespace CommonControls.Helper
{
    public class InputArguments
    {
        public bool IsNadstandard { get; set; }
        public bool IsForDALVORIX { get; set; }
        public bool IsDemo { get; set; }
        public bool IsFileFixer { get; set; }

        // Just for file fixer app
        public string FileName { get; set; }
    }
}
