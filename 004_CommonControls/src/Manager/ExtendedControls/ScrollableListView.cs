using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using Manager.AppUtility;
using Manager.Util;
using ResourceDealer;

namespace Manager.ExtendedControls
{
    /// <summary>
    /// Provides scrollable list control that provides free drawing area for each item in the list.
    /// </summary>
    public class ScrollableListView : ScrollableControl
    {
        /// <summary>
        /// Gets the selected item, may be <c>null</c>.
        /// </summary>
        public IListItem SelectedItem
        {
            get { return _selecteditem; }
        }

        /// <summary>
        /// Set by OnClick and OnMouseClick from the hovered index, and reset to null on every
        /// click, so a click outside any item clears it.
        /// </summary>
        private IListItem _selecteditem;

        /// <summary>
        /// Occurs when list items change.
        /// </summary>
        protected virtual void OnListItemsChanged()
        {
            // Items may change on another thread, but layout and repaint must run on the UI
            // thread, so the call is re-sent there and this one stops.
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)(() => OnListItemsChanged()));
                return;
            }

            // The scroll extent is the sum of the item heights: items of 40, 40 and 60 pixels give
            // 140. An empty list gives 0.
            int height = 0;
            foreach (var item in GetItems())
            {
                height += item.Height;
            }
            AutoScrollMinSize = new Size(1, height);

            Refresh();
        }

        /// <summary>
        /// Gets the items currently displayed on the list.
        /// This method may be used to dynamically change the list of items displayed by this control.
        /// </summary>
        /// <returns>List items.</returns>
        protected virtual IEnumerable<IListItem> GetItems()
        {
            // The base list is empty, so the control shows the empty text until a subclass
            // overrides this.
            yield break;
        }

        /// <summary>
        /// Each call enumerates GetItems again, so an index is only meaningful while the item set
        /// stays the same.
        /// </summary>
        private IEnumerable<IListItem> GetItemsExt()
        {
            return GetItems();
        }

        /// <summary>
        /// Gets the text to show when there are no items in the list.
        /// </summary>
        /// <returns>Value of text to show.</returns>
        protected virtual string GetEmptyText()
        {
            return ResourceDealer.Properties.Resources.NoDocumentFound;
        }

        /// <summary>
        /// The current dealer specific properties.
        /// </summary>
        protected DealerSpecificPropertiesBase DealerSpecificProperties = DealerSpecificPropertiesBase.Current;

        /// <summary>
        /// Describes possible interactive states of the list item.
        /// </summary>
        public enum HoverState
        {
            /// <summary>
            /// The normal item state.
            /// </summary>
            Normal,

            /// <summary>
            /// The item is being hovered by mouse.
            /// </summary>
            Hovered
        }

        /// <summary>
        /// Represents item displayed in the <c>ScrollableListView</c>.
        /// </summary>
        public interface IListItem
        {
            /// <summary>
            /// Gets the item height in pixels.
            /// </summary>
            int Height { get; }

            /// <summary>
            /// Renders the item.
            /// </summary>
            /// <param name="g">Graphics to use.</param>
            /// <param name="rect">Rectangle for the item.</param>
            /// <param name="state">Current state.</param>
            void Render(Graphics g, Rectangle rect, HoverState state);
        }

        #region Handled Events

        /// <summary>
        /// Represents arguments for the <see cref="ScrollableListView.ItemClicked"/> event.
        /// </summary>
        public class ItemClickedEventArgs : EventArgs
        {
            private readonly int _index;

            /// <summary>
            /// Gets the index of item clicked.
            /// </summary>
            public int Index
            {
                get
                {
                    return _index;
                }
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="ItemClickedEventArgs"/> class.
            /// </summary>
            /// <param name="index">Index of item clicked.</param>
            public ItemClickedEventArgs(int index)
            {
                _index = index;
            }
        }

        /// <summary>
        /// Raised when item clicked.
        /// </summary>
        [Description("Raised when item clicked.")]
        public event EventHandler<ItemClickedEventArgs> ItemClicked;

        /// <summary>
        /// Represents arguments for the <see cref="ScrollableListView.MouseItemClicked"/> event.
        /// </summary>
        public class MouseItemClickedEventArgs : EventArgs
        {
            private readonly MouseButtons _buttons;
            private readonly int _index;
            private readonly Point _point;
            private readonly IListItem _listItem;

            /// <summary>
            /// Gets the mouse buttons of the click.
            /// </summary>
            public MouseButtons Buttons
            {
                get
                {
                    return _buttons;
                }
            }

            /// <summary>
            /// Gets the index of item clicked.
            /// </summary>
            public int Index
            {
                get
                {
                    return _index;
                }
            }

            /// <summary>
            /// Gets the mouse point of item clicked.
            /// </summary>
            public Point Point
            {
                get
                {
                    return _point;
                }
            }

            /// <summary>
            /// Gets the item clicked.
            /// </summary>
            public IListItem ListItem
            {
                get
                {
                    return _listItem;
                }
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="MouseItemClickedEventArgs"/> class.
            /// </summary>
            /// <param name="index">Index of item clicked.</param>
            /// <param name="item">Item clicked.</param>
            /// <param name="point">Mouse point of item clicked.</param>
            /// <param name="btns">Mouse buttons of the click.</param>
            public MouseItemClickedEventArgs(int index, IListItem item, Point point, MouseButtons btns)
            {
                _index = index;
                _point = point;
                _listItem = item;
                _buttons = btns;
            }
        }

        /// <summary>
        /// Raised when item clicked by Mouse.
        /// </summary>
        [Description("Raised when item clicked by Mouse.")]
        public event EventHandler<MouseItemClickedEventArgs> MouseItemClicked;

        #endregion Handled Events

        /// <summary>
        /// Initializes a new instance of the <see cref="ScrollableListView"/> class.
        /// </summary>
        public ScrollableListView()
        {
            // Everything is drawn in OnPaint with double buffering. ResizeRedraw repaints on
            // resize because every item rectangle spans the full width.
            SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer,
                true);
            // A transparent BackColor is accepted only because SupportsTransparentBackColor was
            // enabled above, so the two steps must stay in this order.
            BackColor = Color.Transparent;
            Cursor = Cursors.Hand;
        }

        /// <summary>
        /// -1 means no item is hovered. Otherwise this is an index into the current GetItems order.
        /// </summary>
        private int _hoveredItem = -1;

        /// <summary>
        /// Raises painting logic.
        /// </summary>
        /// <param name="eventArgs">Event arguments.</param>
        protected override void OnPaint(PaintEventArgs eventArgs)
        {
            // AutoScrollPosition.Y is zero or negative. After scrolling down 50 pixels, the first
            // item starts at -50 and is drawn clipped.
            var rectangle = ClientRectangle;
            var top = rectangle.Top + AutoScrollPosition.Y;

            int index = 0;
            foreach (var item in GetItems())
            {
                item.Render(
                    eventArgs.Graphics,
                    new Rectangle(ClientRectangle.Left, top, ClientRectangle.Width, item.Height),
                    (index == _hoveredItem) ? HoverState.Hovered : HoverState.Normal);
                top += item.Height;
                index++;
            }

            // Nothing was enumerated, so the empty text is drawn where the first item would have
            // started.
            if (index == 0)
            {
                TextRendererExtended.DrawString(
                    eventArgs.Graphics, GetEmptyText(), AppearanceObject.DefaultFont, new Point(ClientRectangle.Left, top), DealerSpecificProperties.DefaultColor);
            }
        }

        /// <summary>
        /// Raises mouse move logic.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Converts the pointer to content coordinates so items can be walked from the
            // unscrolled top. Pointer Y 10 with scroll position -50 hits content Y 60.
            var location = TranslateMouseLocation(e.Location);

            var old = _hoveredItem;
            _hoveredItem = -1;

            int index = 0;
            int top = ClientRectangle.Top;
            foreach (var item in GetItems())
            {
                // The range is half-open, so a pixel on a boundary belongs to the next item.
                if (location.Y >= top && location.Y < top + item.Height)
                {
                    _hoveredItem = index;
                    break;
                }

                top += item.Height;
                index++;
            }

            // Repaints only when the hovered index changes, not on every move within one item.
            if (old != _hoveredItem)
            {
                Invalidate();
            }

            // Outside all items, or over an item that is not clickable, the cursor falls back to
            // the default arrow.
            Cursor = (_hoveredItem != -1 && IsClickable(_hoveredItem)) ? Cursors.Hand : Cursors.Default;

            base.OnMouseMove(e);
        }

        /// <summary>
        /// Gets whether specific item is clickable.
        /// </summary>
        /// <param name="hoveredItem">Index of hovered item.</param>
        /// <returns><c>true</c> if the item is clickable.</returns>
        protected virtual bool IsClickable(int hoveredItem)
        {
            // By default any real item is clickable. Overrides can refine this per index.
            return hoveredItem >= 0;
        }

        private Point TranslateMouseLocation(Point point)
        {
            return new Point(point.X - AutoScrollPosition.X, point.Y - AutoScrollPosition.Y);
        }

        /// <summary>
        /// Raises mouse wheel logic.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // The hover highlight and item positions depend on the scroll offset, so the whole
            // control is repainted.
            Invalidate();
            base.OnMouseWheel(e);
        }

        /// <summary>
        /// Raises scroll logic.
        /// </summary>
        /// <param name="se">Event arguments.</param>
        protected override void OnScroll(ScrollEventArgs se)
        {
            Invalidate();
        }

        /// <summary>
        /// Raises mouse leave logic.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            // Invalidates so the next paint draws no highlight, since the hover index is cleared
            // right after.
            Invalidate(GetHoveredItemRectangle(_hoveredItem));
            _hoveredItem = -1;
        }

        /// <summary>
        /// Raises click logic.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnClick(EventArgs e)
        {
            // Cleared first, so a click outside the items leaves no selection. The same holds for
            // an index that no longer exists after the items changed.
            _selecteditem = null;

            var items = GetItemsExt().ToArray();
            // The hovered index comes from the last mouse move. The bounds check covers items
            // removed since then.
            if (_hoveredItem >= 0 && items.Length > _hoveredItem)
            {
                _selecteditem = items[_hoveredItem];

                // Null entries are selected but raise no click event.
                if (_selecteditem != null)
                {
                    OnItemClicked(_hoveredItem);
                }
            }
            base.OnClick(e);
        }

        /// <summary>
        /// Raises mouse click logic.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Same selection rule as OnClick, but the event also reports the location and mouse
            // button of the click.
            _selecteditem = null;

            var items = GetItemsExt().ToArray();
            if (_hoveredItem >= 0 && items.Length > _hoveredItem)
            {
                _selecteditem = items[_hoveredItem];

                if (_selecteditem != null)
                {
                    OnMouseItemClicked(_hoveredItem, _selecteditem, e.Location, e.Button);
                }
            }
            base.OnMouseClick(e);
        }

        /// <summary>
        /// Returns null when nothing is hovered or the index is beyond the current items.
        /// </summary>
        public IListItem GetHoveredItem()
        {
            IListItem item = null;

            var items = GetItemsExt().ToArray();
            if (_hoveredItem >= 0 && items.Length > _hoveredItem)
            {
                item = items[_hoveredItem];
            }
            return item;
        }

        /// <summary>
        /// Returns -1 when nothing is hovered.
        /// </summary>
        public int GetHoveredIndex()
        {
            return _hoveredItem;
        }

        private Rectangle GetHoveredItemRectangle(int hoveredItem)
        {
            return ClientRectangle;
        }

        /// <summary>
        /// Gets whether current list is empty.
        /// </summary>
        public bool Empty
        {
            get
            {
                return !GetItemsExt().Any();
            }
        }

        /// <summary>
        /// Gets the count of list elements.
        /// </summary>
        public int Count
        {
            get
            {
                return GetItemsExt().Count();
            }
        }

        /// <summary>
        /// Raises <see cref="ItemClicked"/> event.
        /// </summary>
        /// <param name="index">Index of item.</param>
        [DebuggerStepThrough]
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "This method is intended for raising ItemClicked.")]
        protected virtual void OnItemClicked(int index)
        {
            // Copied to a local so a handler removed between the check and the call cannot cause a
            // null invocation.
            var handler = ItemClicked;
            if (handler != null)
            {
                handler(this, new ItemClickedEventArgs(index));
            }
        }

        /// <summary>
        /// Raises <see cref="MouseItemClicked"/> event.
        /// </summary>
        /// <param name="index">Index of item.</param>
        /// <param name="item">Item clicked.</param>
        /// <param name="point">Mouse point.</param>
        /// <param name="b">Mouse buttons of the click.</param>
        [DebuggerStepThrough]
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "This method is intended for raising MouseItemClicked.")]
        protected virtual void OnMouseItemClicked(int index, IListItem item, Point point, MouseButtons b)
        {
            var handler = MouseItemClicked;
            if (handler != null)
            {
                handler(this, new MouseItemClickedEventArgs(index, item, point, b));
            }
        }
    }
}
