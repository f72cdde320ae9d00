/*
 * Holds a lock-guarded list of arbitrary objects that callers add, fetch by type and remove;
 * disposal empties it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ion.Tools.Common
{
	public class Context : IDisposable
	{
		/// <summary>
		/// Duplicates are kept; returning this allows chained Set calls.
		/// </summary>
		public Context Set<TContext>(TContext context) where TContext : class
		{
			lock (syncObject)
			{
				contexts.Add(context);
			}

			return this;
		}

		public IEnumerable<TContext> Get<TContext>()
		{
			// Matches are copied into a new list under the lock, so the caller enumerates a
			// snapshot that later changes do not affect.
			List<TContext> result = new List<TContext>();
			lock (syncObject)
			{
				result.AddRange(contexts.OfType<TContext>());
			}

			return result;
		}

		public Context UnSet<TContext>(TContext context) where TContext : class
		{
			lock (syncObject)
			{
				// Removes every entry equal to the argument, so one UnSet undoes repeated Sets of
				// the same object.
				contexts.RemoveAll(e => e.Equals(context));
			}

			return this;
		}

		protected void Clear()
		{
			lock (syncObject)
			{
				contexts.Clear();
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				Clear();
			}
		}

		private readonly List<object> contexts = new List<object>();
		private readonly object syncObject = new object();

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
