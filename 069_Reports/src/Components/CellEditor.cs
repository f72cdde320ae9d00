/*
 * Opens a popup editor over a grid cell on double-click and writes the edited texts back when the
 * popup closes. The editor is attached once to a cell renderer, which supplies the grid view, an
 * optional template control, a layout size and the text for each child control. Attaching hooks
 * the view's DoubleClick event. ShowEditor fills the template's child controls from the focused
 * row and shows the popup at the cell's screen position. On CloseUp the texts are passed back
 * through the renderer, the template's first-seen texts are restored and the grid is refreshed.
 */
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;
using Reports.CustomControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace Reports.Components
{

    public class CellEditor<TTemplate> : CellRenderer<TTemplate>.ICellEditor, IDisposable where TTemplate : Control, new()
    {

        /// <summary>
        /// Texts of the template's child controls keyed by control Name, captured on the first
        /// ShowEditor only; a later control with the same Name overwrites the earlier entry.
        /// </summary>
        readonly Dictionary<string, string> defaultEditorTexts = new Dictionary<string, string>();

        readonly PopupControlContainer popupContainer;

        /// <summary>
        /// Set once through the ICellEditor property and also used as the data provider for reading
        /// and writing texts.
        /// </summary>
        CellRenderer<TTemplate> cellRenderer;

        GridView gridView;
        /// <summary>
        /// Focused row object captured by ShowEditor and later passed to SetText for each control.
        /// </summary>
        object editedRowData;
        int? rowHandle;

        public CellEditor(PopupControlContainer popupContainer)
        {

            if (popupContainer == null)
            {
                throw new ArgumentNullException("popupContainer");
            }

            this.popupContainer = popupContainer;
            // CloseUp stays hooked for the editor's whole life and is unhooked in Dispose.
            this.popupContainer.CloseUp += PopupContainer_CloseUp;
        }


        /// <inheritdoc />
        CellRenderer<TTemplate> CellRenderer<TTemplate>.ICellEditor.CellRenderer
        {
            get
            {
                return this.cellRenderer;
            }
            set
            {
                // Assignment is allowed only while no renderer is attached, so any second
                // assignment throws, even null. A non-null renderer must already have its
                // GridView.
                if (this.cellRenderer != null)
                {
                    throw new InvalidOperationException("Editor already attached to another cell renderer instance.");
                }
                if (value != null && value.GridView == null)
                {
                    throw new InvalidOperationException("Provided cell renderer not initialized.");
                }

                this.cellRenderer = value;
                // SubscribeEvents unhooks any previously stored view before hooking the renderer's
                // view.
                this.SubscribeEvents(this.cellRenderer?.GridView);
            }
        }


        /// <summary>
        /// Hook called for each child control after its text is filled in ShowEditor; the default
        /// does nothing.
        /// </summary>
        protected virtual void Configure(Control cellTemplate)
        {
        }

        TTemplate CreateTemplate()
        {
            // Attempt to use template control specified by cell renderer.
            var viewTemplate = this.cellRenderer?.Template ?? new TTemplate();
            return viewTemplate;
        }


        void ShowEditor(GridView view)
        {
            var rowView = view?.GetFocusedRow();
            this.rowHandle = view?.FocusedRowHandle;
            // Returns without showing anything when no view was given or no row is focused, though
            // the focused handle is still recorded.
            if (rowView == null)
            {
                return;
            }

            var grid = view.GridControl;
            // Cell bounds are relative to the grid control. Adding the grid's Location moves them
            // into the parent's coordinates, which are then converted to screen points. For a grid
            // at (10, 20) and a cell at (5, 30), the parent point is (15, 50).
            var cellInfo = ((GridViewInfo)view.GetViewInfo()).GetGridCellInfo(view.FocusedRowHandle, view.FocusedColumn);

            if (cellInfo == null)
            {
                // prevents error if neighbour cells edit cell
                return;
            }


            // Calculate editor location.
            var editorLocation = grid.Parent.PointToScreen(new Point(
                                                    grid.Location.X + cellInfo.Bounds.X,
                                                    grid.Location.Y + cellInfo.Bounds.Y));

            // Calculate bounds, in which editor will be displayed.
            var editorBounds = new Rectangle(editorLocation, new Size(cellInfo.Bounds.Width, cellInfo.Bounds.Height));

            // Obtain text of the editor from data source.
            CellRenderer.ICellDataProvider dataProvider = this.cellRenderer;

            var viewTemplate = this.CreateTemplate();
            // Backup runs before any text is overwritten, so the stored defaults are the
            // template's texts as first seen.
            this.BackupTemplateData(viewTemplate);
            // Backup data that we're going to overwrite.

            var attached = viewTemplate.Equals(this.popupContainer);

            
            // attached is true only when the renderer's template is the popup container itself,
            // which is already displayed and so is not resized, cleared or added. Otherwise the
            // template takes the cell's size before layout, and the popup's old children are
            // removed.
            if (!attached)
            {
                viewTemplate.Width = editorBounds.Width;
                viewTemplate.Height = editorBounds.Height;
                // Removed children are disposed only when the renderer has no template, because a
                // renderer's template is reused on the next show.
                this.ClearPopup(this.popupContainer);
            }

            // Perform layout of the editor and obtain Size, that
            // can be expended without content overflow.
            var controlSize = this.cellRenderer.PerformLayout(view, viewTemplate, cellInfo.RowHandle);

            // Only direct child controls are filled; the data provider returns each one's text for
            // the focused row.
            foreach (var control in viewTemplate.Controls.OfType<Control>())
            {
                // Obtain text, that should be displayed in this editor.
                var cellText = dataProvider.GetText(rowView, control);
                control.Text = cellText;
                this.Configure(control);
            }

            this.editedRowData = rowView;

            if (!attached) // attach new instance of the template 
            {
                this.popupContainer.Controls.Add(viewTemplate);
                // The layout size is rounded to whole pixels for both the template and the popup's
                // client area.
                viewTemplate.Size = Size.Round(controlSize);
            }

            // set Size of the popup and show
            this.popupContainer.ClientSize = Size.Round(controlSize);
            this.popupContainer.ShowPopup(editorBounds.Location);


            if (!attached)
            {
                // change behavior back for manual placemant to default autosize with anchors
                viewTemplate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            }
        }

        void SaveEditorData(TTemplate viewTemplate)
        {
            var rowHandle = this.editedRowData;

            if (viewTemplate == null || rowHandle == null)
            {
                return;
            }

            CellRenderer.ICellDataProvider dataProvider = this.cellRenderer;
            if (dataProvider == null)
            {
                return;
            }

            // Store new content into data storage, after editor is closed.
            foreach (Control control in viewTemplate.Controls)
            {
                // Each direct child control's current text is handed to the renderer together with
                // the row object.
                dataProvider.SetText(rowHandle, control);
            }
        }

        void BackupTemplateData(TTemplate viewTemplate)
        {
            // Runs only once per editor instance; later calls keep the texts captured first.
            if (this.defaultEditorTexts.Any())
            {
                return;
            }

            foreach (var editor in viewTemplate.Controls.OfType<Control>())
            {
                this.defaultEditorTexts[editor.Name] = editor.Text;
            }
        }
        void RestoreTemplateData(TTemplate viewTemplate)
        {
            foreach (var editor in viewTemplate.Controls.OfType<Control>())
            {
                // Controls whose Name has no captured text keep their current text.
                if (this.defaultEditorTexts.ContainsKey(editor.Name))
                {
                    editor.Text = this.defaultEditorTexts[editor.Name];
                }
            }
        }

        void SubscribeEvents(GridView view)
        {
            // Unhooks the stored view first, so a view is never subscribed twice; with a null
            // argument, the old view stays stored but unhooked.
            this.UnsubscribeEvents(this.gridView);

            if (view == null)
            {
                return;
            }

            this.gridView = view;
            // Subscribe to events we're going to use.
            view.DoubleClick += this.GridView_DoubleClick;
        }

        void UnsubscribeEvents(GridView view)
        {
            if (view == null)
            {
                return;
            }

            // Unsubscribe, for memory cleanup.
            view.DoubleClick -= this.GridView_DoubleClick;
        }

        void ClearPopup(PopupControlContainer popup)
        {
            while (popup.Controls.Count > 0)
            {
                var tm = popup.Controls[0];
                popup.Controls.Remove(tm);
                if (this.cellRenderer?.Template == null)
                {
                    tm.Dispose();
                }
            }
        }

        void GridView_DoubleClick(object sender, EventArgs e)
        {
            // A sender that is not a GridView reaches ShowEditor as null, and it then returns at
            // once.
            this.ShowEditor(sender as GridView);
        }

        void PopupContainer_CloseUp(object sender, EventArgs e)
        {

            var popup = sender as PopupControlContainer;
            if (popup == null)
            {
                return;
            }

            // When the renderer's template is the popup itself, the popup is used as the template;
            // otherwise the first child of type TTemplate is used, or null if there is none.
            var viewTemplate = popup.Equals(this.cellRenderer.Template) 
                ? popup as TTemplate 
                : popup.Controls.OfType<TTemplate>().FirstOrDefault();

            // Save data into report.
            this.SaveEditorData(viewTemplate);

            // Clear popup for next use.
            this.RestoreTemplateData(viewTemplate);




            // refresh the gridview cell
            this.gridView.GridControl.RefreshDataSource();
            
            // RefreshDataSource reloads the values written through SetText, and Refresh repaints
            // the control so the cells show them.
            gridView.GridControl.Refresh();
        }


        #region IDisposable Support

        /// <summary>
        /// To detect redundant calls
        /// </summary>
        bool disposedValue = false;

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing. Handlers are removed only on the disposing path, while
            // the view reference is cleared on either path.
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    this.UnsubscribeEvents(this.gridView);
                    this.popupContainer.CloseUp -= this.PopupContainer_CloseUp;
                }

                this.gridView = null;

                this.disposedValue = true;
            }
        }

        /// <inheritdoc />
        public void Dispose()
        {
            this.Dispose(true);
        }
        #endregion
    }
}
