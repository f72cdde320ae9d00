using Manager.Database;

namespace Manager.ExtendedControls
{
    /// <summary>
    /// A control of the properties popup that edits one structure parameter.
    /// </summary>
    public interface IPropertyParameterControl
    {
        PropertyParameter Parameter { get; set; }
    }
}
