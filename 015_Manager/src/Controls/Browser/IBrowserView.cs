/*
 * MVP view contract for the browser form: an exit action and its presenter.
 */
using CommonControls.Forms.MVP;

namespace Manager.Controls.Browser
{
    public interface IBrowserView : IMvpView
    {
        void Exit();

        BrowserFormPresenter Presenter { get; set; }
    }
}
