namespace Reports.CustomControls
{
    using System.Drawing;

    using DevExpress.XtraEditors;

    /// <summary>
    /// on click the current cursor position should be saved
    /// </summary>
    public class NewLocationToPdfTextEdit : ComboBoxEdit
    {
        /// <summary>
        /// gets or sets the current mouse position
        /// </summary>
        public Point PdfLocation { get; set; }
    }
}
