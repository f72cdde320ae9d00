/*
 * Builds DevExpress overlay painters for a splash overlay. The overlay is either a text label
 * alone, or a label with a cancel button image that switches to a hot image and runs the given
 * action when clicked. The created painters are kept in the public properties, where callers can
 * reach them after the overlay is built.
 */
using CommonControls.Properties;
using DevExpress.XtraSplashScreen;
using System;
using System.Drawing;

namespace CommonControls.ExtendedControls
{
    public class OverlayWindowCompositePainterTool
    {
        public Image ButtonImage { get; set; }

        public Image HotButtonImage { get; set; }

        public OverlayTextPainter OverlayLabel { get; set; }

        public OverlayImagePainter OverlayButton { get; set; }

        public OverlayWindowCompositePainter GetOverlayPainter(Action OnCancelButtonClick)
        {           
            this.ButtonImage = this.CreateButtonImage();
            this.HotButtonImage = this.CreateHotButtonImage();

            this.OverlayLabel = new OverlayTextPainter();
            this.OverlayButton = new OverlayImagePainter(this.ButtonImage, this.HotButtonImage, OnCancelButtonClick);
            return new OverlayWindowCompositePainter(new IOverlayWindowPainter[2] { this.OverlayLabel, this.OverlayButton });
        }

        /// <summary>
        /// Leaves ButtonImage, HotButtonImage and OverlayButton as they were set by any earlier
        /// call.
        /// </summary>
        public OverlayWindowCompositePainter GetOverlayPainterWithoutCancel()
        {
            this.OverlayLabel = new OverlayTextPainter();
            return new OverlayWindowCompositePainter(new IOverlayWindowPainter[1] { this.OverlayLabel });
        }

        Image CreateButtonImage()
        {
            return Resources.cancel_normal1;
        }

        Image CreateHotButtonImage()
        {
            return Resources.cancel_active1;
        }
    }
}
