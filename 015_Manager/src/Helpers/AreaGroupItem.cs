using System;
using System.Collections.Generic;
using System.Linq;

namespace Manager.Helpers
{
    /// <summary>
    /// A row of a grid grouped by area group: the item and one of its groups (null when it
    /// has none). The grids show Group.Caption and Item.Caption.
    /// </summary>
    public interface IAreaGroupItem
    {
        object Group { get; }

        int? ItemId { get; }

        object GetItem();
    }

    public class AreaGroupItem<T> : IAreaGroupItem
    {
        public AreaGroupItem(T item, object group)
        {
            Item = item;
            Group = group;
        }

        public T Item { get; }

        public object Group { get; }

        /// <summary>
        /// The Id of items that have one, else null.
        /// </summary>
        public int? ItemId => (Item as InterLayer.Core.BaseCoreEntity)?.Id;

        public object GetItem()
        {
            return Item;
        }

        /// <summary>
        /// One row per item and group; an item without groups gets one row without a group.
        /// </summary>
        public static IEnumerable<AreaGroupItem<T>> GenerateItems<TGroup>(IEnumerable<T> items, Func<T, IEnumerable<TGroup>> groups)
        {
            return items.SelectMany(item =>
            {
                var itemGroups = (groups(item) ?? Enumerable.Empty<TGroup>()).ToList();
                return itemGroups.Any()
                    ? itemGroups.Select(group => new AreaGroupItem<T>(item, group))
                    : new[] { new AreaGroupItem<T>(item, null) };
            }).ToList();
        }
    }
}
