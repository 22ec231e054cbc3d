/*
 * Each public operation first clears the stored message, opens its own connection through Open,
 * does its work and disposes the connection. A failure is caught, its message stored via Connect,
 * and a sentinel returned (false, -1, null or 0) instead of an exception. Callers must read
 * GetConnectionString() right after a call, since the next call clears it. Open fills the
 * connection string lazily from DataPathResolver. SaveTables writes a whole report inside one
 * transaction, while UpdateTable runs without one.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

// The SQL Server back end of IDatabase, chosen by the server-name setting; same texts and
// error reporting as SqlCeDatabase (the message of the last failure is GetConnectionString()).
public sealed class SecondaryProvider : IDatabase
{
    /// <summary>
    /// Empty means not yet resolved; Open fills it from DataPathResolver on first use.
    /// </summary>
    private string _connectionString = string.Empty;
    /// <summary>
    /// When set, Open rebuilds the connection string from the backup folder path on every call, so
    /// a later change of that setting is picked up.
    /// </summary>
    private bool _useAlternateDirectory;
    private string _lastMessage = string.Empty;

    public SecondaryProvider() { }

    public SecondaryProvider(string connectionString) { _connectionString = connectionString; }

    public SecondaryProvider(bool useAlternateDirectory) { _useAlternateDirectory = useAlternateDirectory; }

    /// <summary>
    /// Returns the message of the most recent failed call, or empty when that call succeeded.
    /// </summary>
    public string GetConnectionString() { return _lastMessage; }

    public void Connect(string message) { _lastMessage = message; }

    private SqlConnection Open()
    {
        // A connection string given to the constructor is kept unless the alternate flag is set;
        // with the flag, the alternate path replaces it each time.
        if (_connectionString == string.Empty || _useAlternateDirectory)
        {
            _connectionString = _useAlternateDirectory ? DataPathResolver.GetDataDirectoryFor(true) : DataPathResolver.GetDataDirectory();
        }
        SqlConnection connection = new SqlConnection(_connectionString);
        // Open throws on an unreachable server or bad path; every caller relies on its own catch
        // to turn that into the stored message.
        connection.Open();
        return connection;
    }

    public bool IsConnected()
    {
        Connect(string.Empty);
        try
        {
            // The connection is opened and closed at once; only whether Open throws matters.
            using (Open()) { }
            return true;
        }
        catch (Exception exc)
        {
            Connect(exc.Message);
            return false;
        }
    }

    public int ExecuteCommand(string query)
    {
        Connect(string.Empty);
        try
        {
            // Serializable isolation holds range locks until the commit, so the single statement
            // sees no rows inserted by other connections meanwhile.
            using (SqlConnection connection = Open())
            using (SqlTransaction transaction = connection.BeginTransaction(IsolationLevel.Serializable))
            {
                int count = new SqlCommand(query, connection, transaction).ExecuteNonQuery();
                // The row count is returned only after a successful commit; if the command or
                // commit throws, the transaction is disposed uncommitted and -1 is returned.
                transaction.Commit();
                return count;
            }
        }
        catch (Exception exc)
        {
            Connect(exc.Message);
            return -1;
        }
    }

    public DataTable QueryTable(string query)
    {
        DataSet dataSet = QueryDataSet(query);
        // Three outcomes: null when the query failed, an empty DataTable when it produced no
        // result set, otherwise the first table; further result sets are dropped.
        return dataSet == null ? null : dataSet.Tables.Count > 0 ? dataSet.Tables[0] : new DataTable();
    }

    public DataSet QueryDataSet(string query)
    {
        Connect(string.Empty);
        try
        {
            using (SqlConnection connection = Open())
            {
                DataSet dataSet = new DataSet();
                // Fill finds the connection already open and leaves it open, so the using block is
                // what closes it.
                new SqlDataAdapter(new SqlCommand(query, connection)).Fill(dataSet);
                return dataSet;
            }
        }
        catch (Exception exc)
        {
            Connect(exc.Message);
            return null;
        }
    }

    public object QueryScalar(string query)
    {
        Connect(string.Empty);
        try
        {
            using (SqlConnection connection = Open())
            {
                // ExecuteScalar gives the first column of the first row, or null when there are no
                // rows; since a failure also returns null, only GetConnectionString tells the two
                // apart.
                return new SqlCommand(query, connection).ExecuteScalar();
            }
        }
        catch (Exception exc)
        {
            Connect(exc.Message);
            return null;
        }
    }

    /// <summary>
    /// Arguments come in pairs, a StringTable id for the parameter name and then its SqlDbType;
    /// parameters are added in that order, so Run must pass values in the same order.
    /// </summary>
    private static SqlCommand Prepare(SqlConnection connection, string text, params object[] nameTypePairs)
    {
        SqlCommand command = new SqlCommand(text, connection);
        for (int i = 0; i < nameTypePairs.Length; i += 2)
        {
            command.Parameters.Add(new SqlParameter(StringTable.ku((int)nameTypePairs[i]), (SqlDbType)nameTypePairs[i + 1]));
        }
        return command;
    }

    private static void Run(SqlCommand command, params object[] values)
    {
        for (int i = 0; i < values.Length; i++)
        {
            // Values are bound by position and null becomes DBNull.Value, giving SQL NULL; the
            // command keeps its parameters, so one prepared command serves every row.
            command.Parameters[i].Value = values[i] ?? DBNull.Value;
        }
        command.ExecuteNonQuery();
    }

    private static string Text(DataRow row, int id) { return ValueConverter.bpf(row[StringTable.ku(id)]); }

    /// <summary>
    /// Appends a suffix to the column name, for columns that repeat once per attribute id.
    /// </summary>
    private static string Text(DataRow row, int id, string suffix) { return ValueConverter.bpf(row[StringTable.ku(id) + suffix]); }

    /// <summary>
    /// Replaces a report's stored rows: deletes the old ones by report id, inserts one value row
    /// for each data-sheet row and attribute whose flag column passes boy, and one note row for
    /// each attribute and element-value row whose key column fails bow. Returns 1 on commit, 0 on
    /// any failure.
    /// </summary>
    public int SaveTables(DataTable report, DataTable data_sheet, DataTable data_sheets, DataTable element,
        DataTable attribute, DataTable element_value, Hashtable guid)
    {
        Connect(string.Empty);
        try
        {
            // AcceptChanges runs before the transaction, so the tables' row states are cleared
            // even when the save then fails.
            if (element_value != null) { element_value.AcceptChanges(); }
            attribute.AcceptChanges();
            report.AcceptChanges();
            using (SqlConnection connection = Open())
            using (SqlTransaction transaction = connection.BeginTransaction())
            {
                // The report id comes from the first row only; an empty report table throws here
                // and the call returns 0.
                string reportId = Text(report.Rows[0], 2103579794);
                // Both deletes run before the inserts, so the report is rebuilt rather than added
                // to.
                new SqlCommand(StringTable.ku(2103635189) + SqlEscaper.Escape(reportId) + StringTable.ku(2103599985), connection, transaction).ExecuteNonQuery();
                new SqlCommand(StringTable.ku(2103635758) + SqlEscaper.Escape(reportId) + StringTable.ku(2103599985), connection, transaction).ExecuteNonQuery();
                SqlCommand values = Prepare(connection, StringTable.ku(2103470195), 2103471009, SqlDbType.NVarChar, 2103471031, SqlDbType.NVarChar,
                    2103470982, SqlDbType.NVarChar, 2103470997, SqlDbType.NVarChar, 2103471076, SqlDbType.Int, 2103471099, SqlDbType.NVarChar,
                    2103471047, SqlDbType.NText, 2103471058, SqlDbType.NVarChar, 2103470625, SqlDbType.NVarChar, 2103470645, SqlDbType.NVarChar,
                    2103470596, SqlDbType.NVarChar);
                // Prepare binds only the connection; the transaction must be set as well, since
                // SqlClient refuses a command without it on a connection that has a pending
                // transaction.
                values.Transaction = transaction;
                foreach (DataRow row in data_sheet.Rows)
                {
                    // Each data-sheet row is checked against every attribute, so one row can yield
                    // one insert per attribute; the flag column and two value columns are picked
                    // by appending the attribute id.
                    foreach (DataRow attributeRow in element.Rows)
                    {
                        string attributeId = Text(attributeRow, 2103592004);
                        if (ValueConverter.boy(row[StringTable.ku(2103599775) + attributeId]))
                        {
                            Run(values, Text(row, 2103601561, attributeId), Text(row, 2103587727), Text(row, 2103601203), attributeId,
                                ValueConverter.bpc(row[StringTable.ku(2103635542)]), Text(row, 2103635477), Text(row, 2103599756, attributeId),
                                Text(row, 2103635554), reportId, Text(row, 2103635570), Text(row, 2103635522));
                        }
                    }
                }
                SqlCommand notes = Prepare(connection, StringTable.ku(2103470623), 2103473533, SqlDbType.NVarChar, 2103473489, SqlDbType.NVarChar,
                    2103470625, SqlDbType.NVarChar, 2103473575, SqlDbType.NVarChar, 2103473586, SqlDbType.NVarChar, 2103473536, SqlDbType.Int,
                    2103470982, SqlDbType.NVarChar, 2103471058, SqlDbType.NVarChar, 2103473558, SqlDbType.Int, 2103473638, SqlDbType.NVarChar);
                notes.Transaction = transaction;
                foreach (DataRow row in attribute.Rows)
                {
                    if (!ValueConverter.bow(row[StringTable.ku(2103635442)]))
                    {
                        // These rows pass 0 in the Int column before the last one, while the
                        // element-value rows below pass 1 and null for the columns they lack.
                        Run(notes, Text(row, 2103604998), Text(row, 2103605019), reportId, Text(row, 2103635442), Text(row, 2103634281),
                            ValueConverter.bpc(row[StringTable.ku(2103634296)]), Text(row, 2103635493), Text(row, 2103635554), 0, Text(row, 2103634264));
                    }
                }
                if (element_value != null)
                {
                    foreach (DataRow row in element_value.Rows)
                    {
                        if (!ValueConverter.bow(row[StringTable.ku(2103635442)]))
                        {
                            Run(notes, Text(row, 2103604998), null, reportId, Text(row, 2103635442), Text(row, 2103634281), 0, null, null, 1, null);
                        }
                    }
                }
                // Commit comes only after every insert; an exception before it disposes the
                // transaction uncommitted, so the deletes are rolled back too.
                transaction.Commit();
            }
            return 1;
        }
        catch (Exception exc)
        {
            Connect(exc.Message);
        }
        return 0;
    }

    /// <summary>
    /// Deletes the rows of one data sheet, then inserts one row per table row; this runs without a
    /// transaction, and a SqlException on a single row is passed over so the remaining rows still
    /// go in.
    /// </summary>
    public int UpdateTable(DataTable table, string data_sheet_id, Hashtable part_guid)
    {
        Connect(string.Empty);
        try
        {
            using (SqlConnection connection = Open())
            {
                new SqlCommand(StringTable.ku(2103637566) + SqlEscaper.Escape(data_sheet_id) + StringTable.ku(2103599985), connection).ExecuteNonQuery();
                SqlCommand insert = Prepare(connection, StringTable.ku(2103473654), 2103605041, SqlDbType.VarChar, 2103637721, SqlDbType.VarChar, 2103636271, SqlDbType.Text);
                foreach (DataRow row in table.Rows)
                {
                    try
                    {
                        Run(insert, data_sheet_id, Text(row, 2103637721), Text(row, 2103636271));
                    }
                    catch (SqlException)
                    {
                    }
                }
            }
            return 1;
        }
        catch (Exception exc)
        {
            Connect(exc.Message);
        }
        return 0;
    }
}
