/*
 * Contract for a browser control: its tree-view data source, deleting the selected nodes, and an
 * asynchronous database save that reports success or failure as a Result.
 */
using System.Threading.Tasks;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using Ion.Tools.Results;
using Manager.Database;
using Manager.Database.Interfaces;

namespace Manager.Controls.Browser
{
    public interface IBrowser
    {
        Manager.Database.GUIDataHelper.ListTreeViewData DatasourceTv { get; set; }

        void DeleteSelectedNodes();

        Task<Result<bool>> SaveDatabase();
    }
}
