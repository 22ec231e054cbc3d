// Stands in for SQL Server Compact (System.Data.SqlServerCe, Windows only) over SQLite through
// Mono.Data.Sqlite. Written for the calls this project makes (SqlCeDatabase, DatabaseMigrator), not the
// whole provider: each type wraps its Mono.Data.Sqlite counterpart and hands the work on to it.
// - Connection strings keep the SQL CE form "Data Source=<file>"; other SQL CE keys (Password, Max Database
//   Size, ...) are dropped. The file is opened as a SQLite database and made if it is missing.
// - Parameters bind by name: "x" and "@x" both match "@x" in the SQL text.
// - Only CommandType.Text runs (SQL CE has no stored procedures either); output parameters stay unset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe {

    public sealed class SqlCeConnection : IDisposable {
        private readonly SqliteConnection _inner = new SqliteConnection();
        private string _connectionString = string.Empty;

        public SqlCeConnection() {
        }

        public SqlCeConnection(string connectionString) {
            ConnectionString = connectionString;
        }

        public string ConnectionString {
            get { return _connectionString; }
            set {
                if (State != ConnectionState.Closed) {
                    throw new InvalidOperationException("The ConnectionString cannot be changed while the connection is open.");
                }
                _connectionString = value ?? string.Empty;
            }
        }

        public ConnectionState State {
            get { return _inner.State; }
        }

        internal SqliteConnection Inner {
            get { return _inner; }
        }

        public void Open() {
            if (State != ConnectionState.Closed) {
                throw new InvalidOperationException("The connection is already open.");
            }
            PrepareInner();
            _inner.Open();
        }

        public void Close() {
            if (_inner.State != ConnectionState.Closed) {
                _inner.Close();
            }
        }

        public SqlCeTransaction BeginTransaction() {
            return BeginTransaction(IsolationLevel.ReadCommitted);
        }

        public SqlCeTransaction BeginTransaction(IsolationLevel isolationLevel) {
            if (State != ConnectionState.Open) {
                throw new InvalidOperationException("BeginTransaction requires an open connection. The connection's current state is " + State + ".");
            }
            return new SqlCeTransaction(this, _inner.BeginTransaction(ToSqliteIsolation(isolationLevel)));
        }

        public void Dispose() {
            Close();
            _inner.Dispose();
        }

        // Hands the SQLite form of the connection string to the wrapped connection while it is closed,
        // so that a data adapter may open it by itself as well.
        internal void PrepareInner() {
            if (_inner.State == ConnectionState.Closed) {
                _inner.ConnectionString = ToSqliteConnectionString(_connectionString);
            }
        }

        private static string ToSqliteConnectionString(string connectionString) {
            if (string.IsNullOrWhiteSpace(connectionString)) {
                throw new InvalidOperationException("The ConnectionString property has not been initialized.");
            }
            DbConnectionStringBuilder given = new DbConnectionStringBuilder();
            given.ConnectionString = connectionString;
            object path;
            if (!given.TryGetValue("Data Source", out path) && !given.TryGetValue("DataSource", out path)) {
                throw new ArgumentException("The connection string names no database file (Data Source=<file>): " + connectionString);
            }
            string file = Convert.ToString(path).Trim();
            if (file.Length == 0) {
                throw new ArgumentException("The connection string names an empty database file (Data Source=).");
            }
            SqliteConnectionStringBuilder sqlite = new SqliteConnectionStringBuilder();
            sqlite.DataSource = file;
            return sqlite.ConnectionString;
        }

        // SQLite knows two kinds of transaction: BEGIN IMMEDIATE (Serializable) and BEGIN (ReadCommitted).
        private static IsolationLevel ToSqliteIsolation(IsolationLevel level) {
            switch (level) {
                case IsolationLevel.Serializable:
                case IsolationLevel.RepeatableRead:
                case IsolationLevel.Snapshot:
                    return IsolationLevel.Serializable;
                default:
                    return IsolationLevel.ReadCommitted;
            }
        }
    }

    public sealed class SqlCeTransaction : IDisposable {
        private readonly SqliteTransaction _inner;
        private bool _completed;

        internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction inner) {
            Connection = connection;
            _inner = inner;
        }

        public SqlCeConnection Connection { get; private set; }

        // The wrapped transaction while it may still be used by a command.
        internal SqliteTransaction ActiveInner {
            get { return _completed ? null : _inner; }
        }

        public void Commit() {
            _inner.Commit();
            _completed = true;
        }

        public void Rollback() {
            _inner.Rollback();
            _completed = true;
        }

        public void Dispose() {
            _inner.Dispose();
            _completed = true;
        }
    }

    public sealed class SqlCeParameter {
        private SqlDbType _sqlDbType = SqlDbType.NVarChar;
        private bool _typeGiven;

        public SqlCeParameter() {
            Direction = ParameterDirection.Input;
        }

        public SqlCeParameter(string name, SqlDbType dataType) : this() {
            ParameterName = name;
            SqlDbType = dataType;
        }

        public SqlCeParameter(string name, object value) : this() {
            ParameterName = name;
            Value = value;
        }

        public string ParameterName { get; set; }

        public SqlDbType SqlDbType {
            get { return _sqlDbType; }
            set { _sqlDbType = value; _typeGiven = true; }
        }

        public ParameterDirection Direction { get; set; }

        public object Value { get; set; }

        internal SqliteParameter ToSqlite() {
            SqliteParameter p = _typeGiven
                ? new SqliteParameter(BindName(ParameterName), ToDbType(_sqlDbType))
                : new SqliteParameter(BindName(ParameterName));
            p.Value = Value ?? DBNull.Value;
            return p;
        }

        // SQL CE names parameters "@x" in the SQL text; the program also adds them as "x".
        internal static string BindName(string name) {
            if (string.IsNullOrEmpty(name)) {
                return null;
            }
            char first = name[0];
            return first == '@' || first == ':' || first == '$' ? name : "@" + name;
        }

        internal static string PlainName(string name) {
            return string.IsNullOrEmpty(name) || name[0] != '@' ? (name ?? string.Empty) : name.Substring(1);
        }

        /// <summary>
        /// Only the text types and Int get a matching DbType; every other SqlDbType binds as
        /// DbType.Object. The value is then stored by its runtime .NET type, not converted to the
        /// declared type as SQL CE does. For example, an Int64 given to a SqlDbType.SmallInt
        /// parameter is stored as a 64-bit integer.
        /// </summary>
        private static DbType ToDbType(SqlDbType type) {
            switch (type) {
                case SqlDbType.NVarChar:
                case SqlDbType.VarChar:
                case SqlDbType.NText:
                case SqlDbType.Text:
                    return DbType.String;
                case SqlDbType.Int:
                    return DbType.Int32;
                default:
                    return DbType.Object;
            }
        }
    }

    public sealed class SqlCeParameterCollection : IEnumerable {
        private readonly List<SqlCeParameter> _items = new List<SqlCeParameter>();

        public int Count {
            get { return _items.Count; }
        }

        public SqlCeParameter this[int index] {
            get { return _items[index]; }
        }

        public SqlCeParameter this[string parameterName] {
            get {
                int i = IndexOf(parameterName);
                if (i < 0) {
                    throw new IndexOutOfRangeException("A SqlCeParameter with ParameterName '" + parameterName + "' is not contained by this SqlCeParameterCollection.");
                }
                return _items[i];
            }
        }

        public SqlCeParameter Add(SqlCeParameter value) {
            if (value == null) {
                throw new ArgumentNullException("value");
            }
            _items.Add(value);
            return value;
        }

        public SqlCeParameter Add(string parameterName, SqlDbType type) {
            return Add(new SqlCeParameter(parameterName, type));
        }

        public SqlCeParameter AddWithValue(string parameterName, object value) {
            return Add(new SqlCeParameter(parameterName, value));
        }

        public void Clear() {
            _items.Clear();
        }

        public int IndexOf(string parameterName) {
            string wanted = SqlCeParameter.PlainName(parameterName);
            for (int i = 0; i < _items.Count; i++) {
                if (string.Equals(SqlCeParameter.PlainName(_items[i].ParameterName), wanted, StringComparison.OrdinalIgnoreCase)) {
                    return i;
                }
            }
            return -1;
        }

        public IEnumerator GetEnumerator() {
            return _items.GetEnumerator();
        }
    }

    public sealed class SqlCeCommand : IDisposable {
        private readonly SqlCeParameterCollection _parameters = new SqlCeParameterCollection();
        private SqliteCommand _inner;

        public SqlCeCommand() {
            CommandText = string.Empty;
            CommandType = CommandType.Text;
        }

        public SqlCeCommand(string commandText) : this() {
            CommandText = commandText;
        }

        public SqlCeCommand(string commandText, SqlCeConnection connection) : this(commandText) {
            Connection = connection;
        }

        public string CommandText { get; set; }

        public CommandType CommandType { get; set; }

        public SqlCeConnection Connection { get; set; }

        public SqlCeTransaction Transaction { get; set; }

        public SqlCeParameterCollection Parameters {
            get { return _parameters; }
        }

        // SQLite prepares each statement when it runs; nothing to do beforehand.
        public void Prepare() {
        }

        public int ExecuteNonQuery() {
            return Build("ExecuteNonQuery", true).ExecuteNonQuery();
        }

        public object ExecuteScalar() {
            return Build("ExecuteScalar", true).ExecuteScalar();
        }

        public SqlCeDataReader ExecuteReader() {
            return new SqlCeDataReader(Build("ExecuteReader", true).ExecuteReader());
        }

        public void Dispose() {
            if (_inner != null) {
                _inner.Dispose();
                _inner = null;
            }
        }

        // Brings the wrapped SQLite command up to date with this one: connection, text, transaction and parameters.
        internal SqliteCommand Build(string caller, bool needsOpenConnection) {
            if (Connection == null) {
                throw new InvalidOperationException(caller + ": the Connection property has not been initialized.");
            }
            if (needsOpenConnection && Connection.State != ConnectionState.Open) {
                throw new InvalidOperationException(caller + " requires an open and available Connection. The connection's current state is " + Connection.State + ".");
            }
            // SQL CE also runs CommandType.TableDirect, which opens a table by name; here any
            // value other than Text, TableDirect included, throws before anything is sent to
            // SQLite.
            if (CommandType != CommandType.Text) {
                throw new NotSupportedException(caller + ": only CommandType.Text is supported, not " + CommandType + ".");
            }
            if (string.IsNullOrWhiteSpace(CommandText)) {
                throw new InvalidOperationException(caller + ": the CommandText property has not been initialized.");
            }
            Connection.PrepareInner();
            if (_inner == null) {
                _inner = new SqliteCommand();
            }
            if (!ReferenceEquals(_inner.Connection, Connection.Inner)) {
                _inner.Connection = Connection.Inner;
            }
            if (_inner.CommandText != CommandText) {
                _inner.CommandText = CommandText;
            }
            // A transaction that was committed, rolled back or disposed gives null here. The
            // command then runs on the connection with no transaction, and no error is raised.
            SqliteTransaction transaction = Transaction == null ? null : Transaction.ActiveInner;
            if (!ReferenceEquals(_inner.Transaction, transaction)) {
                _inner.Transaction = transaction;
            }
            _inner.Parameters.Clear();
            foreach (SqlCeParameter p in _parameters) {
                _inner.Parameters.Add(p.ToSqlite());
            }
            return _inner;
        }
    }

    public sealed class SqlCeDataAdapter : IDisposable {
        private readonly SqliteDataAdapter _inner = new SqliteDataAdapter();

        public SqlCeDataAdapter() {
        }

        public SqlCeDataAdapter(SqlCeCommand selectCommand) {
            SelectCommand = selectCommand;
        }

        public SqlCeCommand SelectCommand { get; set; }

        public DataTableMappingCollection TableMappings {
            get { return _inner.TableMappings; }
        }

        // Column types come from the declared SQLite column types (int, bit, datetime, nvarchar, ...).
        public int Fill(DataTable dataTable) {
            PrepareInner();
            return _inner.Fill(dataTable);
        }

        public int Fill(DataSet dataSet) {
            PrepareInner();
            return _inner.Fill(dataSet);
        }

        public void Dispose() {
            _inner.Dispose();
        }

        private void PrepareInner() {
            if (SelectCommand == null) {
                throw new InvalidOperationException("Fill: the SelectCommand property has not been initialized.");
            }
            _inner.SelectCommand = SelectCommand.Build("Fill", false);
        }
    }

    public sealed class SqlCeDataReader : DbDataReader {
        private readonly SqliteDataReader _inner;

        internal SqlCeDataReader(SqliteDataReader inner) {
            _inner = inner;
        }

        public override int Depth { get { return _inner.Depth; } }
        public override int FieldCount { get { return _inner.FieldCount; } }
        public override bool HasRows { get { return _inner.HasRows; } }
        public override bool IsClosed { get { return _inner.IsClosed; } }
        public override int RecordsAffected { get { return _inner.RecordsAffected; } }
        public override object this[int ordinal] { get { return _inner[ordinal]; } }
        public override object this[string name] { get { return _inner[name]; } }

        public override void Close() { _inner.Close(); }
        public override bool Read() { return _inner.Read(); }
        public override bool NextResult() { return _inner.NextResult(); }
        public override DataTable GetSchemaTable() { return _inner.GetSchemaTable(); }
        public override IEnumerator GetEnumerator() { return _inner.GetEnumerator(); }

        public override string GetName(int ordinal) { return _inner.GetName(ordinal); }
        public override int GetOrdinal(string name) { return _inner.GetOrdinal(name); }
        public override string GetDataTypeName(int ordinal) { return _inner.GetDataTypeName(ordinal); }
        public override Type GetFieldType(int ordinal) { return _inner.GetFieldType(ordinal); }
        public override object GetValue(int ordinal) { return _inner.GetValue(ordinal); }
        public override int GetValues(object[] values) { return _inner.GetValues(values); }
        public override bool IsDBNull(int ordinal) { return _inner.IsDBNull(ordinal); }

        public override bool GetBoolean(int ordinal) { return _inner.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return _inner.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return _inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return _inner.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return _inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override DateTime GetDateTime(int ordinal) { return _inner.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return _inner.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return _inner.GetDouble(ordinal); }
        public override float GetFloat(int ordinal) { return _inner.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return _inner.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return _inner.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return _inner.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return _inner.GetInt64(ordinal); }
        public override string GetString(int ordinal) { return _inner.GetString(ordinal); }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                _inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
