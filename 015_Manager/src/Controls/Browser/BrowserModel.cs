/*
 * Connects a browser view to its data: the view model holds a list-tree data source, and the
 * presenter keeps the view and that model and registers itself on the view when it is constructed.
 */
namespace Manager.Controls.Browser
{
    public class BrowserModel
    {
        public BrowserModel()
        {

        }
    }


    public class BrowserViewModel
    {
        public Manager.Database.GUIDataHelper.ListTreeViewData ListTVD { get; set; }

        public BrowserViewModel(Manager.Database.GUIDataHelper.ListTreeViewData datasource)
        {
            ListTVD = datasource;
        }

    }


    public class BrowserFormPresenter : CommonControls.Forms.MVP.IMvpPresenter
    {
        private IBrowserView _view;
        private BrowserViewModel _repository;

        public BrowserFormPresenter(IBrowserView view, BrowserViewModel repository)
        {
            _view = view;
            // This gives the view a reference back to its presenter.
            _view.Presenter = this;
            _repository = repository;
        }

        public void Show()
        {
        }
    }
}
