// Stand-in for the Windows OLE DB provider and its Access database, which Mono does not implement:
// only the members that DataManage calls, handing the SQL on to SQLite through Mono.Data.Sqlite.
// RaltaRo.csproj compiles it only when not building on Windows; these types then win over System.Data's.
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        private SqliteConnection _Connection;
        public OleDbConnection(string connectionString)
        {
            _Connection = new SqliteConnection(connectionString);
        }
        public ConnectionState State
        {
            get { return _Connection.State; }
        }
        public void Open()
        {
            _Connection.Open();
        }
        public void Close()
        {
            _Connection.Close();
        }
        public OleDbCommand CreateCommand()
        {
            return new OleDbCommand(_Connection.CreateCommand());
        }
        public void Dispose()
        {
            _Connection.Dispose();
        }
    }

    public class OleDbCommand
    {
        private SqliteCommand _Command;
        /// <summary>
        /// Unlike the library's OleDbCommand, which has public constructors, this one can be made
        /// only through OleDbConnection.CreateCommand.
        /// </summary>
        internal OleDbCommand(SqliteCommand command)
        {
            _Command = command;
        }
        internal SqliteCommand Command
        {
            get { return _Command; }
        }
        public string CommandText
        {
            get { return _Command.CommandText; }
            set { _Command.CommandText = value; }
        }
        public int ExecuteNonQuery()
        {
            return _Command.ExecuteNonQuery();
        }
        public object ExecuteScalar()
        {
            return _Command.ExecuteScalar();
        }
    }

    public class OleDbDataAdapter
    {
        public OleDbDataAdapter()
        {
        }
        /// <summary>
        /// A null connection throws here, unlike the library's constructor, which accepts it.
        /// </summary>
        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = selectConnection.CreateCommand();
            SelectCommand.CommandText = selectCommandText;
        }
        private OleDbCommand _SelectCommand;
        public OleDbCommand SelectCommand
        {
            get { return _SelectCommand; }
            set { _SelectCommand = value; }
        }
        public int Fill(DataSet dataSet)
        {
            return new SqliteDataAdapter(_SelectCommand.Command).Fill(dataSet);
        }
        public int Fill(DataTable dataTable)
        {
            return new SqliteDataAdapter(_SelectCommand.Command).Fill(dataTable);
        }
    }
}
