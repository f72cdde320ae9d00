/*
 * Shows the visible regions as a read-only two-level tree and lets the user pick a child region as
 * the default scope. Load builds a flat list of rows, each carrying its own key and its parent's
 * key, and the TreeList links them through ParentFieldName "PID". setFocused then expands the
 * tree, focuses the current region and clears isLoading, which lets mouse clicks be handled. A
 * plain left click on a region with a parent marks the prompt committable, while a click on any
 * other row moves focus back. Commit saves the focused row's region through ApplicationSettings.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using InterLayer.BaseClasses.Regions;
using InterLayer.Core;
using Manager.AppUtility;
using Manager.Util;
using Manager.WindowsComponents;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Manager.Controls
{
    public partial class TreeListScopes : DevExpress.XtraEditors.XtraUserControl, IPromptControl
    {
        #region Variables
        /// <summary>
        /// Holds the last region node accepted by a click; a click on a top-level row restores
        /// focus here.
        /// </summary>
        private TreeListNode defaultScopeNode = null;
        /// <summary>
        /// Mouse clicks are ignored while this is true; setFocused clears it.
        /// </summary>
        private bool isLoading = true;
        /// <summary>
        /// Backing delegate for the FocusedNodeChanged event below.
        /// </summary>
        private EventHandler focusedNodeChangedHandler = null;
        #endregion

        public TreeListScopes()
        {
            InitializeComponent();
            InitializeComponent2();
        }
        private void InitializeComponent2()
        { }
        #region Event Handlers

        private void TreeListScopes_Load(object sender, EventArgs e)
        {
            // Skipped in the designer, so regions are not queried at design time.
            if (!DesignMode)
            {
                DataRegions supportedRegions = InterlayerUtils.GetSupportedRegions();
                bool hasValidRegion = false;

                List<TNodeNameValuePair> scopesList = new List<TNodeNameValuePair>();

                foreach (DataBaseRegion db in supportedRegions)
                {
                    // Reset for each top-level region, so a visible child of an earlier region
                    // cannot keep a later one in the list.
                    hasValidRegion = false;

                    if (db.IsVisible)
                    {
                        // Top-level rows use "-1" as their parent key, which has no matching row,
                        // so they become roots.
                        TNodeNameValuePair rgio = new TNodeNameValuePair(db.Id.ToString(), "-1", db.Caption, db);
                        scopesList.Add(rgio);

                        foreach (DataBaseRegion dbc in db.ChildRegions)
                        {
                            if (dbc.IsVisible)
                            {
                                hasValidRegion = true;
                                // The child's parent key is the parent's id string, which places
                                // the child under its region row.
                                scopesList.Add(new TNodeNameValuePair((db.Id + dbc.Id).ToString(), db.Id.ToString(), dbc.Caption, dbc));
                            }
                        }
                        // The parent is added before its children are known and removed if none
                        // are visible, so only regions with at least one visible child appear.
                        if (!hasValidRegion) scopesList.Remove(rgio);
                    }
                }
                treeScope.DataSource = scopesList;
                setFocused();
            }
        }
        public void setFocused()
        {
            treeScope.ExpandAll();
            if (Constants.CurrentRegion != null)
            {
                // The key string built from the current region must match a row key created in
                // Load for this node to be found.
                defaultScopeNode = treeScope.FindNodeByKeyID(RegionHelper.GetRegionValue(Constants.CurrentRegion).ToString());
                treeScope.SetFocusedNode(defaultScopeNode);
            }
            else treeScope.FocusedNode = null;

            // Mouse handling starts only now, so clicks during the initial data binding cannot
            // change the commit state.
            isLoading = false;
            treeScope.Refresh();
        }

        #endregion
        #region IPromptControl Members

        private PromptOutput promptOutput = new PromptOutput();

        public PromptOutput PromptOutput
        {
            get { return promptOutput; }
        }

        /// <summary>
        /// Returns true only when the focused row holds a DataBaseRegion, which then becomes the
        /// default scope. Commit does not check the row's level; only the mouse handler moves focus
        /// away from top-level rows.
        /// </summary>
        public bool Commit()
        {
            bool ret = false;

            if (treeScope.FocusedNode != null)
            {
                TNodeNameValuePair kv = treeScope.GetDataRecordByNode(treeScope.FocusedNode) as TNodeNameValuePair;

                if (kv.Value is DataBaseRegion)
                {
                    ApplicationSettings.SetDefaultScope(kv.Value as DataBaseRegion);
                    ret = true;
                }
            }
            return ret;
        }

        #endregion

        private void treeScope_MouseUp(object sender, MouseEventArgs e)
        {
            if (!isLoading)
            {
                TreeList tree = sender as TreeList;
                // Only plain left clicks count; clicks with Ctrl or Shift held, or with other
                // buttons, are ignored.
                if ((e.Button == MouseButtons.Left) && (Control.ModifierKeys == Keys.None))
                {
                    System.Drawing.Point p = tree.PointToClient(Control.MousePosition);
                    TreeListHitInfo hit = tree.CalcHitInfo(p);

                    // Clicks on expand buttons or on empty space leave the commit state and focus
                    // unchanged.
                    if (hit.HitInfoType == HitInfoType.Cell)
                    {
                        try
                        {
                            // Any exception here is swallowed, so the click changes nothing.
                            DataBaseRegion checkRegion = (tree.GetDataRecordByNode(hit.Node) as TNodeNameValuePair).Value as DataBaseRegion;

                            // A region with a Parrent is accepted and remembered. Any other row
                            // turns commit off and puts focus back on the last accepted node.
                            if (checkRegion.Parrent != null)
                            {
                                promptOutput.SetCommit(true);
                                defaultScopeNode = hit.Node;
                            }
                            else
                            {
                                promptOutput.SetCommit(false);
                                tree.FocusedNode = defaultScopeNode;
                            }
                        }
                        catch { }
                    }
                    tree.Refresh();
                }
            }
        }

        /// <summary>
        /// Subscribers are stored separately and called from the tree's own focus event, with the
        /// inner TreeList as the sender instead of this control.
        /// </summary>
        public event EventHandler FocusedNodeChanged
        {
            add { this.focusedNodeChangedHandler += value; }
            remove { this.focusedNodeChangedHandler -= value; }
        }

        private void TreeScope_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (this.focusedNodeChangedHandler != null)
            {
                this.focusedNodeChangedHandler(this.treeScope, e);
            }
        }
    }
}
