// Stand-in for System.Data.SqlServerCe (Microsoft SQL Server Compact): the data adapter over SqlCeCommand, raising
// RowUpdated with the typed arguments that DatabaseAccessorSqlCe reads the identity in.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public delegate void SqlCeRowUpdatedEventHandler(object sender, SqlCeRowUpdatedEventArgs e);

    public sealed class SqlCeRowUpdatedEventArgs : RowUpdatedEventArgs
    {
        public SqlCeRowUpdatedEventArgs(DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
            : base(row, command, statementType, tableMapping)
        {
        }

        public new SqlCeCommand Command { get { return (SqlCeCommand)base.Command; } }
    }

    /// <summary>
    /// Only the parameterless constructor exists here; the library's SqlCeDataAdapter also has
    /// constructors that take a select command.
    /// </summary>
    public sealed class SqlCeDataAdapter : DbDataAdapter
    {
        public event SqlCeRowUpdatedEventHandler RowUpdated;

        public new SqlCeCommand SelectCommand
        {
            get { return (SqlCeCommand)base.SelectCommand; }
            set { base.SelectCommand = value; }
        }

        public new SqlCeCommand InsertCommand
        {
            get { return (SqlCeCommand)base.InsertCommand; }
            set { base.InsertCommand = value; }
        }

        public new SqlCeCommand UpdateCommand
        {
            get { return (SqlCeCommand)base.UpdateCommand; }
            set { base.UpdateCommand = value; }
        }

        public new SqlCeCommand DeleteCommand
        {
            get { return (SqlCeCommand)base.DeleteCommand; }
            set { base.DeleteCommand = value; }
        }

        protected override RowUpdatedEventArgs CreateRowUpdatedEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
        {
            return new SqlCeRowUpdatedEventArgs(dataRow, command, statementType, tableMapping);
        }

        /// <summary>
        /// Gives plain RowUpdatingEventArgs, and this stub has no RowUpdating event; the library
        /// raises RowUpdating with SqlCeRowUpdatingEventArgs.
        /// </summary>
        protected override RowUpdatingEventArgs CreateRowUpdatingEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
        {
            return new RowUpdatingEventArgs(dataRow, command, statementType, tableMapping);
        }

        protected override void OnRowUpdated(RowUpdatedEventArgs value)
        {
            SqlCeRowUpdatedEventHandler handler = RowUpdated;
            if (handler != null)
            {
                handler(this, (SqlCeRowUpdatedEventArgs)value);
            }
        }
    }
}
