// Stand-in for System.Data.SQLite.SQLiteParameterCollection: hands every call on to Mono.Data.Sqlite.SqliteParameterCollection.
using System.Collections;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SQLite
{
    public class SQLiteParameterCollection : DbParameterCollection
    {
        private readonly SqliteParameterCollection _inner;

        internal SQLiteParameterCollection(SqliteParameterCollection inner)
        {
            _inner = inner;
        }

        /// <summary>
        /// Returns Mono's parameter typed as DbParameter, where System.Data.SQLite returns its own
        /// SQLiteParameter.
        /// </summary>
        public DbParameter AddWithValue(string parameterName, object value)
        {
            return _inner.AddWithValue(parameterName, value);
        }

        public override int Count { get { return _inner.Count; } }
        public override object SyncRoot { get { return _inner.SyncRoot; } }
        public override int Add(object value) { return _inner.Add(value); }
        public override void AddRange(Array values) { _inner.AddRange(values); }
        public override void Clear() { _inner.Clear(); }
        public override bool Contains(object value) { return _inner.Contains(value); }
        public override bool Contains(string value) { return _inner.Contains(value); }
        public override void CopyTo(Array array, int index) { _inner.CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return _inner.GetEnumerator(); }
        public override int IndexOf(object value) { return _inner.IndexOf(value); }
        public override int IndexOf(string parameterName) { return _inner.IndexOf(parameterName); }
        public override void Insert(int index, object value) { _inner.Insert(index, value); }
        public override void Remove(object value) { _inner.Remove(value); }
        public override void RemoveAt(int index) { _inner.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { _inner.RemoveAt(parameterName); }
        protected override DbParameter GetParameter(int index) { return _inner[index]; }
        protected override DbParameter GetParameter(string parameterName) { return _inner[parameterName]; }
        /// <summary>
        /// Accepts only Mono's SqliteParameter, so any other parameter throws InvalidCastException,
        /// where System.Data.SQLite expects its own SQLiteParameter.
        /// </summary>
        protected override void SetParameter(int index, DbParameter value) { _inner[index] = (SqliteParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { _inner[parameterName] = (SqliteParameter)value; }
    }
}
