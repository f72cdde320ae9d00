/*
 * Shares one SqlTransaction across a table adapter's commands. A TableAdapterBase holds a
 * TableAdapterTransaction, whose BeginTransaction opens the connection and starts a transaction.
 * Assigning the Transaction property binds it to the command array and to the adapter's insert,
 * update and delete commands. CommitTransaction or RollbackTransaction then ends it and closes the
 * connection.
 */
using System.Data.SqlClient;
using System.ComponentModel;

namespace Manager.Util
{

    public abstract class TableAdapterBase : Component
    {

        protected TableAdapterTransaction taTransaction;

        public virtual TableAdapterTransaction TableAdapterTransaction
        {
            get { return taTransaction; }
            set { taTransaction = value; }
        }
    }




    public class TableAdapterTransaction
    {
        private SqlConnection connection;
        private SqlDataAdapter adapter;
        private SqlCommand[] commandCollection;
        private SqlTransaction transaction;

        public TableAdapterTransaction(SqlConnection connection, SqlDataAdapter adapter, SqlCommand[] commandCollection)
        {
            this.connection = connection;
            this.adapter = adapter;
            this.commandCollection = commandCollection;
        }

        public SqlTransaction BeginTransaction()
        {
            // Close comes first because Open throws on a connection that is already open, and
            // Close on a closed one does nothing.
            connection.Close();
            connection.Open();

            // Assigned through the property, not the field, so all commands are enlisted before
            // the transaction is returned.
            this.Transaction = connection.BeginTransaction();
            return transaction;
        }

        public void CommitTransaction()
        {
            // Needs an earlier BeginTransaction or Transaction assignment; with none, Transaction
            // is null and this throws. The committed transaction stays stored afterwards.
            this.Transaction.Commit();
            connection.Close();
        }

        public void RollbackTransaction()
        {
            this.Transaction.Rollback();
            connection.Close();
        }

        public SqlTransaction Transaction
        {
            get
            {
                return transaction;
            }

            set
            {
                // Array commands get only the transaction and keep their own Connection, while the
                // adapter commands below are also given the transaction's connection.
                if (this.commandCollection != null)
                {
                    foreach (System.Data.SqlClient.SqlCommand command in this.commandCollection)
                    {
                        command.Transaction = value;
                    }
                }

                if (this.adapter.InsertCommand != null)
                {
                    this.adapter.InsertCommand.Transaction = value;
                    this.adapter.InsertCommand.Connection = value != null ? value.Connection : null;
                }

                if (this.adapter.UpdateCommand != null)
                {
                    this.adapter.UpdateCommand.Transaction = value;
                    this.adapter.UpdateCommand.Connection = value != null ? value.Connection : null;
                }

                if (this.adapter.DeleteCommand != null)
                {
                    this.adapter.DeleteCommand.Transaction = value;
                    this.adapter.DeleteCommand.Connection = value != null ? value.Connection : null;
                }

                // Assigning null after a transaction also clears the stored connection, so
                // BeginTransaction then has no connection to open.
                if (value != null)
                {
                    connection = value.Connection;
                }
                else if (this.transaction != null)
                {
                    connection = null;
                }
                this.transaction = value;



            }
        }
    }
}
