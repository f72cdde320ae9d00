namespace Reports.CustomControls
{
    /// <summary>
    /// class to mark the controls that should not be shown in the pdf
    /// </summary>
    public class NoToPdfPanel : DevExpress.XtraEditors.PanelControl
    {
    }
}
