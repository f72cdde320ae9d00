namespace CommonControls.Forms
{
    /// <summary>
    /// The export filter form as its presenter holds it; no caller reads any member through it.
    /// </summary>
    public interface IExportFilterForm
    {
    }

    /// <summary>
    /// The export filter's model as the form implements it; no caller reads any member through it.
    /// </summary>
    public interface IExportFilterModel
    {
    }
}
