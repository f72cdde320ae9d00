/*
 * Moves text between grid cell editor controls and the rows of a DataRowView, picking the column
 * from the part of the control's Tag before the first semicolon. Reading normalizes line breaks
 * for the editor. Writing stores the control's text in the row and also in the DataKeeper entry
 * whose MeasurementId equals the row's mid value.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraRichEdit;
using PdfSharp.Pdf;

namespace Reports.Components
    {
    #region Methods

    public class MyCellRenderer : CellRenderer<PopupControlContainer>
        {
        #region Methods


        protected override string GetText(object rowData, Control cellTemplate)
            {
            string text = string.Empty;
            var drvr = rowData as DataRowView;
            if (drvr == null)
                {
                return text;
                }
            var row = drvr.Row;
            if (row == null)
                {
                return text;
                }

            var columnName = GetColumnName(cellTemplate);
            if (string.IsNullOrEmpty(columnName))
                {
                return text;
                }

            if (row.Table.Columns.Contains(columnName))
                {
                // Carriage returns are dropped and every line feed becomes CRLF, so LF-separated
                // and CRLF-separated values both show as CRLF, and a lone CR disappears.
                text = row[columnName].ToString().Replace("\r", "").Replace("\n", "\r\n");
                }
            return text;
            }

        protected override void SetText(object rowData, Control cellTemplate)
            {
            var drvr = rowData as DataRowView;
            if (drvr == null)
                {
                return;
                }
            var row = drvr.Row;
            if (row == null)
                {
                return;
                }
            string columnName = GetColumnName(cellTemplate);
            if (string.IsNullOrEmpty(columnName))
                {
                return;
                }

            if (row.Table.Columns.Contains(columnName))
                {
                row[columnName] = cellTemplate.Text;
                }

            // Also update the matching measurement row in the data keeper.
            var m = DataKeeper.FirstOrDefault(x => x.MeasurementId.Equals(row["mid"]));
            if (m?.Row != null)
                {
                m.Row[columnName] = cellTemplate.Text;
                }
            }

        private string GetColumnName(Control cellTemplate)
            {
            if (cellTemplate == null)
                {
                return null;
                }
            var tag = cellTemplate.Tag;
            if (tag == null)
                {
                return null;
                }
            // Splitting into at most two parts keeps everything after the first semicolon intact.
            // A Tag of "Value;x;y" yields "Value", and a Tag with no semicolon yields itself. An
            // empty Tag yields an empty name, which callers treat as no column.
            var splitted = tag.ToString().Split(new[] { ';' }, 2);
            return splitted.FirstOrDefault();
            }

        #endregion Methods
        }

    public class CellEditor : CellEditor<PopupControlContainer>
        {
        public CellEditor(PopupControlContainer popupContainer) : base(popupContainer)
            {
            }
        }

    #endregion Methods
    }
