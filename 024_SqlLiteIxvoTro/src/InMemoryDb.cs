/*
 * Keeps a process-wide map from a schema name to one SqlLiteIxvoTro object, with one lock around
 * every read and write so threads do not interleave. A lookup returns null for an unknown schema.
 */
using System.Collections.Generic;
namespace SqlLiteIxvoTro
{
    public class InMemoryDb
    {
        private static readonly Dictionary<string, SqlLiteIxvoTro> DicInterface = new Dictionary<string, SqlLiteIxvoTro>();
        private static readonly object Locker = new object();

        public static SqlLiteIxvoTro GetInterface(string schema)
        {
            lock (Locker)
            {
                if (!DicInterface.ContainsKey(schema))
                {
                    return null;
                }
                return DicInterface[schema];
            }
        }
        public InMemoryDb(SqlLiteIxvoTro dbInterface)
        {
            DbInterface = dbInterface;
        }

        public SqlLiteIxvoTro DbInterface { get; private set; }

        public static void CreateInstance(string schema, SqlLiteIxvoTro interfaceIn)
        {
            lock (Locker)
            {
                // Registration keeps the first object given for a schema, and a later call with
                // the same schema is ignored without error.
                if (!DicInterface.ContainsKey(schema))
                {
                    DicInterface.Add(schema, interfaceIn);
                }
            }
        }
    }
}
