namespace CommonControls.Forms.MVP
{
    /// <summary>
    /// The presenter of a view: it shows the view it was given.
    /// </summary>
    public interface IMvpPresenter
    {
        void Show();
    }
}
