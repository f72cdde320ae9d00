/*
 * Pairs a list with a hash set of entity Ids, so a lookup by Id is a hash check while the list
 * keeps order and index access. Add and Insert ignore null. The list may hold several items with
 * the same Id.
 */
using System;
using System.Collections.Generic;
using InterLayer.Core;

namespace InterLayer.GlobalHepers
{
	#region Abstract Base Classes
	public abstract class FastSearchList<THashes, TList>
	{
		protected HashSet<THashes> _hashSet = new HashSet<THashes>();
		protected  List<TList> _list = new List<TList>();
	}
	#endregion

	public class FastSearchListInt<TList> : FastSearchList<int, TList>, IList<TList> where TList : BaseCoreEntity
	{
		#region Interface functions
		public IEnumerator<TList> GetEnumerator()
		{
			return _list.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		#endregion

		#region Interface ICollection `s funcitons
		public void Add(TList item)
		{
			if (item == null)
			{
				return;
			}
			// The Id goes into the set before the item goes into the list. A duplicate Id leaves
			// the set unchanged.
			_hashSet.Add(item.Id);
			_list.Add(item);
		}

		public void Clear()
		{
			_list.Clear();
			_hashSet.Clear();
		}

		public bool Contains(TList item)
		{
			if (item == null)
			{
				return false;
			}
			// Compares by Id only, so a different object with the same Id also counts as
			// contained.
			return _hashSet.Contains(item.Id);
		}

		public bool Contains(int val)
		{
			return _hashSet.Contains(val);
		}

		public void CopyTo(TList[] array, int arrayIndex)
		{
			_list.CopyTo(array, arrayIndex);
		}

		public bool Remove(TList item)
		{
			bool removed = _list.Remove(item);
			// Removes the Id from the set only when no remaining item has it. For example, if two
			// items share Id 5, removing one keeps 5 in the set.
			if (removed && !_list.Exists(x => x.Id == item.Id))
			{
				_hashSet.Remove(item.Id);
			}
			return removed;
		}

		public int Count => _list.Count;

		public bool IsReadOnly => false;
		#endregion

		#region Interface IList<T>
		public int IndexOf(TList item)
		{
			return _list.IndexOf(item);
		}

		public void Insert(int index, TList item)
		{
			if (item == null)
			{
				return;
			}
			_hashSet.Add(item.Id);
			_list.Insert(index, item);
		}

		public void RemoveAt(int index)
		{
			int hashVal = _list[index].Id;
			_list.RemoveAt(index);
			if (!_list.Exists(x => x.Id == hashVal))
			{
				_hashSet.Remove(hashVal);
			}
		}

		public TList this[int index]
		{
			get
			{
				if (index < 0 || index >= Count)
				{
					throw new IndexOutOfRangeException();
				}

				return _list[index];
			}
			// Replacing an item is not supported, because the set would have to be updated as
			// well.
			set => throw new NotSupportedException();
		}
		#endregion
	}
}
