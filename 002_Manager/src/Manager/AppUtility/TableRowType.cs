namespace Manager.AppUtility
{
    /// <summary>
    /// Distinguishes table rows for measurements from those for visual inspections.
    /// </summary>
    public enum TableRowType
    {
        Measurement,
        VisualInspection
    }
}
