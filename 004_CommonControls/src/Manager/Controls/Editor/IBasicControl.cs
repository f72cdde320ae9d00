namespace Manager.Controls.Editor
{
    /// <summary>
    /// An editor of a configurable form: shown or hidden, its attributes shown or hidden, and filled with a value.
    /// </summary>
    public interface IBasicControl
    {
        void SetVisible(bool visible);

        void SetAttributeVisible(string attributeName, bool visible);

        void SetValue(object editvalue);
    }
}
