/*
 * Renders grid group rows rather than data rows. Each group row shows a caption strip with the
 * group text, and the base renderer paints the template content below it. ShouldDrawRow is
 * inverted, so the inherited height, draw and print handlers act on group rows, and the row height
 * adds the caption height to the content height. A caption whose raw text starts with "-" gets no
 * strip. Groups are expanded automatically and cannot be collapsed unless a subclass allows it.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Printing;
using DevExpress.XtraPrinting;
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Reports.Components
{
    public class GroupRenderer<TTemplate> : CellRenderer<TTemplate>
        where TTemplate : Control, new()
    {
        /// <summary>
        /// Caption strip height; replaced by the view's GroupRowHeight when that is positive.
        /// </summary>
        private int groupRowHeaderHeight = 25;

        /// <summary>
        /// Taken from whichever comes first, the print view info or a draw event, and reused after
        /// that.
        /// </summary>
        DevExpress.Utils.AppearanceObject groupRowAppearance;

        /// <summary>
        /// Matches everything after the marker "?_%", e.g. "Type: A ?_%Totals" yields "Totals".
        /// </summary>
        private readonly Regex customTagRegex = new Regex(@"(?<=\?_%).*");

        protected virtual bool AllowGroupCollapsing => false;

        /// <summary>
        /// Prints a group row's caption as a box open at the bottom with the text inside, then
        /// moves e.Y down by the caption height; data rows are skipped.
        /// </summary>
        protected override void BeforePrintRow(GridView view, CancelPrintRowEventArgs e)
        {
            if (!view.IsGroupRow(e.RowHandle))
                return;

            var graphics = (BrickGraphics)e.BrickGraphics;

            var groupText = view.GetGroupRowDisplayText(e.RowHandle);

            var rowHeight = CalcGroupRowHeaderHeight(view, e.RowHandle);

            groupText = FixGroupText(groupText);

            int dx = 0;
            if ((view.ParentView as GridView)?.LevelIndent > 0)
            {
                dx = ((GridView)view.ParentView).LevelIndent;
            }

            // The width fills the printable page, less two units and the parent level's indent.
            var rc = new RectangleF(e.X, e.Y, Convert.ToInt32(Math.Round(graphics.ClientPageSize.Width - 2 - dx)), rowHeight);

            if (groupRowAppearance == null)
                groupRowAppearance = (view.GetViewInfo() as GridViewInfo)?.PaintAppearance.GroupRow;

            // Group colours and font replace the shared appearance that the text brick uses.
            if (groupRowAppearance != null)
            {
                Appearance.Font = groupRowAppearance.Font;
                Appearance.Foreground = groupRowAppearance.ForeColor;
                Appearance.Background = groupRowAppearance.BackColor;
            }

            graphics.DrawRect(new RectangleF(rc.X, rc.Y, rc.Width, rc.Height), BorderSide.Left | BorderSide.Top | BorderSide.Right, Appearance.Background, Appearance.Border);

            var textBrick = (TextBrick)e.PS.CreateTextBrick();

            textBrick.Padding = new PaddingInfo(Appearance.Padding, textBrick.Padding.Dpi);
            textBrick.Text = groupText;
            textBrick.Font = Appearance.Font;

            textBrick.ForeColor = Appearance.Foreground;
            textBrick.BorderWidth = 0;
            textBrick.BackColor = Color.Transparent;
            textBrick.Size = new SizeF(rc.Width - Appearance.Padding, rc.Height - Appearance.Padding);
            textBrick.StringFormat = BrickStringFormat.Create(DevExpress.XtraPrinting.TextAlignment.TopLeft, true);

            graphics.DrawBrick(textBrick, new RectangleF(rc.X, rc.Y, rc.Width, rc.Height));

            e.Y += rowHeight;
        }

        /// <summary>
        /// Example: content of 40 plus the default caption of 25 gives 65, or 40 when the caption
        /// is hidden.
        /// </summary>
        protected override int CalcRowHeight(GridView view, RowHeightEventArgs e)
        {
            return base.CalcRowHeight(view, e) + CalcGroupRowHeaderHeight(view, e.RowHandle);
        }

        private int CalcGroupRowHeaderHeight(string grouptext)
        {
            if (!ShouldShowGroupHeaderText(grouptext))
                return 0;
            return groupRowHeaderHeight;
        }

        private int CalcGroupRowHeaderHeight(GridView view, int rowHandle)
        {
            return CalcGroupRowHeaderHeight(
                view.GetGroupRowDisplayText(rowHandle));
        }

        /// <summary>
        /// Groups open automatically and the group panel is hidden, so the caption rows carry the
        /// grouping.
        /// </summary>
        protected override void ConfigureGridView(GridView view)
        {
            view.OptionsBehavior.AutoExpandAllGroups = true;
            view.OptionsView.GroupDrawMode = GroupDrawMode.Office2003;
            view.OptionsView.ShowGroupPanel = false;

            if (view.GroupRowHeight > 0)
                groupRowHeaderHeight = view.GroupRowHeight;
        }

        protected override void SubscribeEvents(GridView view)
        {
            view.CustomDrawGroupRow += GridView_CustomDrawGroupRow;
            view.GroupRowCollapsing += GridView_GroupRowCollapsing;
            base.SubscribeEvents(view);
        }

        protected override void UnsubscribeEvents(GridView view)
        {
            view.CustomDrawGroupRow -= GridView_CustomDrawGroupRow;
            view.GroupRowCollapsing -= GridView_GroupRowCollapsing;
            base.UnsubscribeEvents(view);
        }

        /// <summary>
        /// Template controls are shown with their own fixed text.
        /// </summary>
        protected override string GetText(object rowData, Control cellTemplate)
        {
            return cellTemplate.Text;
        }

        protected override bool ShouldDrawRow(int rowHandle)
        {
            return GridView.IsGroupRow(rowHandle);
        }

        /// <summary>
        /// Applies the marker regex, then trims; text without the marker is only trimmed.
        /// </summary>
        protected virtual string FixGroupText(string groupText)
        {
            if (customTagRegex.IsMatch(groupText))
                groupText = customTagRegex.Match(groupText).Value;

            return groupText.Trim();
        }

        /// <summary>
        /// Checked on the raw display text, before FixGroupText runs.
        /// </summary>
        protected virtual bool ShouldShowGroupHeaderText(string groupText)
        {
            return !groupText.StartsWith("-");
        }

        private void GridView_CustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e)
        {
            var view = sender as GridView;

            var info = e.Info as GridGroupRowInfo;

            if (view == null || info == null)
                return;

            if (groupRowAppearance == null)
            {
                groupRowAppearance = info.Appearance;
                Appearance.Background = groupRowAppearance.BackColor;
            }

            // The caption fills the top captionHeight pixels. A separator is drawn on its last
            // pixel line, and the painter content fills the bounds below it.
            var bounds = e.Graphics.ClipBounds;
            var painter = GetCachedPainter(view, e.RowHandle);
            var captionHeight = CalcGroupRowHeaderHeight(info.GroupText);
            var groupText = FixGroupText(info.GroupText);
            float y = bounds.Y + captionHeight - 1;

            e.Graphics.FillRectangle(new SolidBrush(info.Appearance.BackColor), bounds);


            if (painter != null)
            {
                e.Graphics.DrawLine(
                new Pen(Appearance.Border, 0.225f),
                bounds.X, y, e.Bounds.Width, y);
            }

            if(captionHeight > 0)
            {
                e.Graphics.DrawString(groupText, info.Appearance.Font,
                    new SolidBrush(info.Appearance.ForeColor),
                    new PointF(bounds.X + Appearance.Padding, bounds.Y + Appearance.Padding));
            }

            if (painter != null)
            {
                var content = new RectangleF(bounds.X, bounds.Y + captionHeight,
                    bounds.Width, bounds.Height - captionHeight);

                painter.Paint(Rectangle.Round(content), e.Graphics, GetType(), null);
            }
            // Handled suppresses the grid's own group row drawing.
            e.Handled = true;
        }

        private void GridView_GroupRowCollapsing(object sender, RowAllowEventArgs e)
        {
            // False by default, so groups stay expanded as ConfigureGridView set them.
            e.Allow = AllowGroupCollapsing;
        }
    }
}
