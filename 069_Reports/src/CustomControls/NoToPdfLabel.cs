namespace Reports.CustomControls
{
    using DevExpress.XtraEditors;

    /// <summary>
    /// a standard label control that will not be delivered to pdf
    /// </summary>
    public class NoToPdfLabel : LabelControl
    {
    }
}
