namespace CommonControls.Forms
{
    /// <summary>
    /// What the export filter form offers to export.
    /// </summary>
    public enum ExportType
    {
        Complete,
        MeasuredValues,
        Structure,
        Inspections
    }
}
