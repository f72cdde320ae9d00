using System;
using System.IO;
using System.Windows.Forms;
using InterLayer.BaseClasses.Regions;
using Mo.Mesm;

namespace CommonControls.Medical
{
    /// <summary>
    /// The Measurements Organizer link of the main window: the medical region it serves, its
    /// installer and the one link the program opens it through.
    /// </summary>
    public static class MoUtils
    {
        public const int MedicalRegionId = 9000;

        /// <summary>
        /// The installer package shipped beside the program, handed to the shell as an
        /// ms-appinstaller link so nothing is downloaded.
        /// </summary>
        public static Uri AppxInstaller { get; set; } = new Uri("ms-appinstaller:?source=" + Path.Combine(Application.StartupPath, "MeasurementsOrganizer.appinstaller"));

        public static MoLink Link { get; } = new MoLink.Appx();

        public static bool IsMedicalRegion(this SimpleRegion region)
        {
            return region != null && region.Id == MedicalRegionId;
        }
    }
}
