namespace CommonControls.Forms.MVP
{
    /// <summary>
    /// A view that a presenter drives.
    /// </summary>
    public interface IMvpView
    {
    }
}
