/*
 * Wraps a SQL Server Compact database behind IDatabase: text queries returning readers, DataSets,
 * tables or scalars, non-query commands, stored-procedure calls with input and output parameters,
 * and a multi-table save that runs in a single transaction. Most methods open their own
 * SqlCeConnection from _connectionString, which stays empty until the first call fills it from
 * DataPathResolver.GetDataDirectory(). OpenReader, QueryScalar, GetScalarString and IsConnected
 * use the shared _connection field instead. A reader from OpenReader keeps that connection open
 * until CloseConnection is called. Most methods clear _lastMessage on entry through
 * Connect(string.Empty), record the exception text there on failure, and return null, 0 or -1
 * instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data.SqlServerCe;
using System.Data;

/// <summary>
/// The three constructors differ only in which setting they seed: nothing, an explicit connection
/// string, or the alternate-directory flag that only QueryTable reads.
/// </summary>
public sealed class SqlCeDatabase : IDatabase {
    /// <summary>
    /// Shared connection for OpenReader, QueryScalar, GetScalarString and IsConnected; its
    /// connection string is reassigned on each of those calls, and CloseConnection or the finalizer
    /// closes it.
    /// </summary>
    private SqlCeConnection _connection = new SqlCeConnection();
    /// <summary>
    /// Read only by QueryTable, where true replaces _connectionString with
    /// DataPathResolver.GetDataDirectoryFor(true) on every call.
    /// </summary>
    private bool _useAlternateDirectory;
    /// <summary>
    /// Empty means not yet resolved: the first method that needs a connection fills it from
    /// DataPathResolver.GetDataDirectory(), and later calls reuse that value; IsConnected never
    /// reads or writes it.
    /// </summary>
    private string _connectionString = string.Empty;
    /// <summary>
    /// Holds the exception message of the most recent failure, or empty after a method resets it on
    /// entry; GetConnectionString returns it.
    /// </summary>
    private string _lastMessage;

    /// <summary>
    /// Connect(string.Empty) only clears _lastMessage; no database connection is opened here or in
    /// the other constructors.
    /// </summary>
    public SqlCeDatabase() {
        Connect(string.Empty);
    }

    /// <summary>
    /// A non-empty string given here is used by every method that reads _connectionString, so
    /// DataPathResolver is skipped; passing empty behaves like the parameterless constructor.
    /// </summary>
    public SqlCeDatabase(string connectionString) {
        Connect(string.Empty);
        _connectionString = connectionString;
    }

    /// <summary>
    /// The connection string is still resolved lazily; the flag only changes which path QueryTable
    /// asks DataPathResolver for.
    /// </summary>
    public SqlCeDatabase(bool useAlternateDirectory) {
        Connect(string.Empty);
        _useAlternateDirectory = useAlternateDirectory;
    }

    /// <summary>
    /// Returns _lastMessage, the text stored by the last Connect call: an exception message after a
    /// failed operation, or empty after one that succeeded.
    /// </summary>
    public string GetConnectionString() {
        return _lastMessage;
    }

    /// <summary>
    /// Only records the message; it opens nothing. Methods call it with empty text on entry to
    /// reset the state and with the exception text on failure.
    /// </summary>
    public void Connect(string message) {
        _lastMessage = message;
    }

    /// <summary>
    /// The finalizer closes the shared _connection, which OpenReader may have left open for a
    /// reader.
    /// </summary>
    ~SqlCeDatabase() {
        if (_connection.State != System.Data.ConnectionState.Closed || _connection.State != System.Data.ConnectionState.Broken) {
            _connection.Close();
        }
    }

    /// <summary>
    /// Probes the database by opening and then closing the shared connection; true means Open
    /// succeeded, false means it threw and the message was stored.
    /// </summary>
    public bool IsConnected() {
        Connect(string.Empty);
        try {
            // Uses GetDataDirectory() directly rather than _connectionString, so an explicit
            // string given to the constructor is not what gets tested here.
            _connection.ConnectionString = DataPathResolver.GetDataDirectory();
            _connection.Open();
            _connection.Close();
            return true;
        } catch (System.Exception exc) {
            Connect(exc.Message);
        }
        return false;
    }

    /// <summary>
    /// Runs a text query on the shared _connection and returns the live reader, so the connection
    /// must stay open: the caller has to call CloseConnection when done, as JoinColumn and HasRows
    /// do. On failure the message is stored and null is returned.
    /// </summary>
    public System.Data.SqlServerCe.SqlCeDataReader OpenReader(string query) {
        System.Data.SqlServerCe.SqlCeCommand cmd = new System.Data.SqlServerCe.SqlCeCommand();
        Connect(string.Empty);
        Logger.TraceCaller(query);
        SqlCeDataReader reader;
        try {
            // Lazy resolution shared by all methods that build connections: the first call with an
            // empty string stores the resolved path for later calls.
            if (_connectionString == string.Empty) {
                _connectionString = DataPathResolver.GetDataDirectory();
            }
            _connection.ConnectionString = _connectionString;
            _connection.Open();

            cmd.Connection = _connection;
            cmd.CommandType = System.Data.CommandType.Text;
            cmd.CommandText = query;

            reader = cmd.ExecuteReader();
            // Trace code is 1 when the reader has rows, 0 when it is empty, and -99 for a null
            // reader.
            if (reader != null) {
                Logger.TraceCode(reader.HasRows ? 1 : 0);
            } else {
                Logger.TraceCode(-99);
            }
            return reader;
        } catch (System.Exception exc) {
            Logger.TraceException(exc);
            Connect(exc.Message.ToString());
            return null;
        }
    }

    /// <summary>
    /// Fills a new DataSet through a private connection that is closed in finally whether or not
    /// Fill succeeds; null is returned on failure, with the message stored.
    /// </summary>
    public System.Data.DataSet QueryDataSet(string query) {
        Connect(string.Empty);
        Logger.TraceCaller(query);
        System.Data.SqlServerCe.SqlCeConnection conn = new System.Data.SqlServerCe.SqlCeConnection();
        System.Data.SqlServerCe.SqlCeCommand cmd = new System.Data.SqlServerCe.SqlCeCommand();
        System.Data.SqlServerCe.SqlCeDataAdapter da;
        DataSet ds = new DataSet();
        try {
            if (_connectionString == string.Empty) {
                _connectionString = DataPathResolver.GetDataDirectory();
            }
            conn.ConnectionString = _connectionString;
            // The connection is opened before Fill, and a DataAdapter leaves an already-open
            // connection open, so the finally block is what closes it.
            conn.Open();

            cmd.Connection = conn;
            cmd.CommandType = System.Data.CommandType.Text;
            cmd.CommandText = query;

            da = new System.Data.SqlServerCe.SqlCeDataAdapter(cmd);
            da.Fill(ds);
            if (ds != null) {
                // Traces the number of tables filled; a query with two SELECT results gives 2.
                Logger.TraceCode(ds.Tables.Count);
            } else {
                Logger.TraceCode(-99);
            }
        } catch (System.Exception exc) {
            Logger.TraceException(exc);
            Connect(exc.Message.ToString());
            return null;
        } finally {
            if (conn.State == System.Data.ConnectionState.Open) {
                conn.Close();
            }
        }
        return ds;
    }

    /// <summary>
    /// Same pattern as QueryDataSet but fills a single DataTable, traces its row count, and honours
    /// the alternate-directory flag.
    /// </summary>
    public System.Data.DataTable QueryTable(string query) {
        Connect(string.Empty);
        Logger.TraceCaller(query);
        System.Data.SqlServerCe.SqlCeConnection conn = new System.Data.SqlServerCe.SqlCeConnection();
        System.Data.SqlServerCe.SqlCeCommand cmd = new System.Data.SqlServerCe.SqlCeCommand();
        System.Data.SqlServerCe.SqlCeDataAdapter da;
        DataTable dt = new DataTable();
        try {
            if (_connectionString == string.Empty) {
                _connectionString = DataPathResolver.GetDataDirectory();
            }
            // Because this overwrites the field, once QueryTable has run with the flag set, every
            // later method on the same instance also connects to the alternate path.
            if (_useAlternateDirectory) {
                _connectionString = DataPathResolver.GetDataDirectoryFor(_useAlternateDirectory);
            }
            conn.ConnectionString = _connectionString;
            conn.Open();

            cmd.Connection = conn;
            cmd.CommandType = System.Data.CommandType.Text;
            cmd.CommandText = query;

            da = new SqlCeDataAdapter(cmd);
            da.Fill(dt);
            if (dt != null) {
                Logger.TraceCode(dt.Rows.Count);
            } else {
                Logger.TraceCode(-99);
            }
        } catch (System.Exception exc) {
            Logger.TraceException(exc);
            Connect(exc.Message.ToString());
            // Null is returned on failure; the finally block still closes the connection first.
            return null;
        } finally {
            if (conn.State == System.Data.ConnectionState.Open) {
                conn.Close();
            }
        }
        return dt;
    }

    /// <summary>
    /// Fills the caller's DataSet in place and returns nothing, so the only failure signal is the
    /// message read through GetConnectionString.
    /// </summary>
    public void FillDataSet(System.Data.DataSet dataSet, string i_query, string[] i_table_name) {
        Connect(string.Empty);
        Logger.TraceCaller(i_query);
        SqlCeConnection conn = new SqlCeConnection();
        SqlCeCommand cmd = new SqlCeCommand();
        try {
            if (_connectionString == string.Empty) {
                _connectionString = DataPathResolver.GetDataDirectory();
            }
            conn.ConnectionString = _connectionString;
            conn.Open();

            cmd.Connection = conn;
            cmd.CommandType = System.Data.CommandType.Text;
            cmd.CommandText = i_query;

            SqlCeDataAdapter da = new SqlCeDataAdapter(cmd);
            // Maps each result set to a caller-chosen table name: index 0 uses the base source
            // name as is, and index i above 0 appends i. With three names, the sources are base,
            // base1 and base2, mapped to i_table_name[0], [1] and [2] in that order.
            for (int i = 0; i < i_table_name.Length; i++) {
                da.TableMappings.Add(StringTable.ku(2103635177) +
                    ((i == 0) ? string.Empty : i.ToString()), i_table_name[i]);
            }
            // Tables from the query are added to, or merged into, whatever the caller's DataSet
            // already holds.
            da.Fill(dataSet);
            if (dataSet != null) {
                Logger.TraceCaller(i_query);
            } else {
                Logger.TraceCode(-99);
            }
        } catch (System.Exception exc) {
            Logger.TraceException(exc);
            Connect(exc.Message.ToString());
        } finally {
            if (conn.State == System.Data.ConnectionState.Open) {
                conn.Close();
            }
        }
    }

    /// <summary>
    /// Saves one report in a single transaction: it clears the stored rows for the report id, then
    /// writes element values from data_sheet, dimension values from data_sheets, attribute rows and
    /// element_value rows. It returns 1 after commit, or 0 after any exception, with a rollback
    /// when a transaction was started. report needs at least one row, and report, attribute,
    /// data_sheet and element must be non-null; element_value, data_sheets and guid may be null.
    /// </summary>
    public int SaveTables(System.Data.DataTable report, System.Data.DataTable data_sheet,
        System.Data.DataTable data_sheets, System.Data.DataTable element,
        System.Data.DataTable attribute, System.Data.DataTable element_value,
        Hashtable guid) {
        SqlCeTransaction transaction = null;
        try {
            Connect(string.Empty);
            // AcceptChanges marks rows Unchanged and drops rows in the Deleted state, so the loops
            // below over element_value, attribute and report never meet deleted rows.
            if (element_value != null) {
                element_value.AcceptChanges();
            }
            attribute.AcceptChanges();
            report.AcceptChanges();

            SqlCeConnection conn = new SqlCeConnection();
            SqlCeCommand cmd = new SqlCeCommand();
            if (_connectionString == string.Empty) {
                _connectionString = DataPathResolver.GetDataDirectory();
            }
            conn.ConnectionString = _connectionString;
            cmd.Connection = conn;
            conn.Open();
            // Every statement below runs in this transaction, so a failure late in the inserts
            // also undoes the deletes that ran first.
            transaction = conn.BeginTransaction();
            cmd.Transaction = transaction;

            // Only the first report row is read; it supplies the report id used in every statement
            // and parameter.
            DataRow report_drow = report.Rows[0];
            // When guid is non-null and ValueConverter.boy accepts one of its entries,
            // prior_period takes another entry's value through ValueConverter.bpf; otherwise it
            // stays empty and no period filter is added below.
            string prior_period = guid != null && ValueConverter.boy(guid[StringTable.ku(2103634345)]) ? ValueConverter.bpf(guid[StringTable.ku(2103634305)]) : string.Empty;
            // The statement is built around the escaped report id. When prior_period is set, the
            // appended clause excludes rows whose PeriodId equals it, so that period's stored rows
            // are left in place.
            cmd.CommandText = StringTable.ku(2103635189) +
                EscapeLiteral(ValueConverter.bpf(report_drow[StringTable.ku(2103579794)])) + StringTable.ku(2103599985) + (prior_period == string.Empty ? string.Empty : " AND PeriodId <> '" + EscapeLiteral(prior_period) + "'");
            cmd.ExecuteNonQuery();

            // Second statement for the same report id, this time with no period filter.
            cmd.CommandText = StringTable.ku(2103635758) +
                EscapeLiteral(ValueConverter.bpf(report_drow[StringTable.ku(2103579794)])) + StringTable.ku(2103599985);
            cmd.ExecuteNonQuery();


            // Parameters are declared once with fixed types and the command is prepared, so the
            // loop below only assigns values and executes it again for each qualifying cell.
            cmd.CommandText = StringTable.ku(2103470195);

            cmd.Parameters.Add(new SqlCeParameter(StringTable.ku(2103471009), System.Data.SqlDbType.NVarChar));
            cmd.Parameters.Add(new SqlCeParameter(StringTable.ku(2103471031), System.Data.SqlDbType.NVarChar));
            cmd.Parameters.Add(new SqlCeParameter(StringTable.ku(2103470982), System.Data.SqlDbType.NVarChar));
            cmd.Parameters.Add(new SqlCeParameter(StringTable.ku(2103470997), System.Data.SqlDbType.NVarChar));
            cmd.Parameters.Add(new SqlCeParameter(StringTable.ku(2103471076), System.Data.SqlDbType.Int));
            cmd.Parameters.Add(new SqlCeParameter(StringTable.ku(2103471099), System.Data.SqlDbType.NVarChar));
            cmd.Parameters.Add(new SqlCeParameter(StringTable.ku(2103471047), System.Data.SqlDbType.NText));
            cmd.Parameters.Add(new SqlCeParameter(StringTable.ku(2103471058), System.Data.SqlDbType.NVarChar));
            cmd.Parameters.Add(new SqlCeParameter(StringTable.ku(2103470625), System.Data.SqlDbType.NVarChar));
            cmd.Parameters.Add(new SqlCeParameter(StringTable.ku(2103470645), System.Data.SqlDbType.NVarChar));
            cmd.Parameters.Add(new SqlCeParameter(StringTable.ku(2103470596), System.Data.SqlDbType.NVarChar));
            cmd.Parameters.Add(new SqlCeParameter("@CellRef", System.Data.SqlDbType.NVarChar));
            cmd.Parameters.Add(new SqlCeParameter("@RowIndex", System.Data.SqlDbType.Int));
            cmd.Parameters.Add(new SqlCeParameter("@ColIndex", System.Data.SqlDbType.Int));
            cmd.Prepare();

            // For each data_sheet row and each element row, the element's id is appended to
            // data_sheet column names to find that element's cells. A row is written only when
            // ValueConverter.boy accepts the flag column, so 3 data rows and 4 elements give at
            // most 12 executions.
            for (int i = 0; i < data_sheet.Rows.Count; i++) {
                DataRow element_value_drow = data_sheet.Rows[i];
                for (int j = 0; j < element.Rows.Count; j++) {
                    string attribute_id = ValueConverter.bpf(element.Rows[j][StringTable.ku(2103592004)]);
                    if (ValueConverter.boy(element_value_drow[StringTable.ku(2103599775) + attribute_id])) {
                        cmd.Parameters[StringTable.ku(2103471009)].Value = ValueConverter.bpf(element_value_drow[StringTable.ku(2103601561) + attribute_id]);
                        cmd.Parameters[StringTable.ku(2103471031)].Value = ValueConverter.bpf(element_value_drow[StringTable.ku(2103587727)]);
                        cmd.Parameters[StringTable.ku(2103470982)].Value = ValueConverter.bpf(element_value_drow[StringTable.ku(2103601203)]);
                        cmd.Parameters[StringTable.ku(2103470997)].Value = attribute_id;
                        // This parameter is declared Int, so its value goes through
                        // ValueConverter.bpc rather than bpf.
                        cmd.Parameters[StringTable.ku(2103471076)].Value = ValueConverter.bpc(element_value_drow[StringTable.ku(2103635542)]);
                        cmd.Parameters[StringTable.ku(2103471099)].Value = ValueConverter.bpf(element_value_drow[StringTable.ku(2103635477)]);
                        cmd.Parameters[StringTable.ku(2103471047)].Value = ValueConverter.bpf(element_value_drow[StringTable.ku(2103599756) + attribute_id]);
                        cmd.Parameters[StringTable.ku(2103471058)].Value = ValueConverter.bpf(element_value_drow[StringTable.ku(2103635554)]);

                        cmd.Parameters[StringTable.ku(2103470625)].Value = ValueConverter.bpf(report_drow[StringTable.ku(2103579794)]);
                        cmd.Parameters[StringTable.ku(2103470645)].Value = ValueConverter.bpf(element_value_drow[StringTable.ku(2103635570)]);
                        cmd.Parameters[StringTable.ku(2103470596)].Value = ValueConverter.bpf(element_value_drow[StringTable.ku(2103635522)]);
                        // The cell-position columns are optional as a group: without CellKey_<id>,
                        // all three parameters are DBNull. With it, CellRow_<id> and
                        // CellColumn_<id> must also exist, or the indexer throws and the whole
                        // save rolls back.
                        bool mapped = data_sheet.Columns.Contains("CellKey_" + attribute_id);
                        cmd.Parameters["@CellRef"].Value = mapped ? element_value_drow["CellKey_" + attribute_id] : DBNull.Value;
                        cmd.Parameters["@RowIndex"].Value = mapped ? element_value_drow["CellRow_" + attribute_id] : DBNull.Value;
                        cmd.Parameters["@ColIndex"].Value = mapped ? element_value_drow["CellColumn_" + attribute_id] : DBNull.Value;
                        cmd.ExecuteNonQuery();
                    }
                }
            }


            // Dimension values are replaced only when data_sheets is supplied. The parameters are
            // cleared because this statement uses a different set.
            if (data_sheets != null) {
                cmd.Parameters.Clear();
                // Deletes this report's DimensionValue rows, keeping those whose contextRef equals
                // prior_period. IFNULL turns a null contextRef into '', so with prior_period P1 a
                // null-context row is deleted and a P1 row is kept; with no prior_period, every
                // row of the report goes.
                cmd.CommandText = "DELETE FROM DimensionValue WHERE ReportId = '" + EscapeLiteral(ValueConverter.bpf(report_drow[StringTable.ku(2103579794)])) + "'" + (prior_period == string.Empty ? string.Empty : " AND IFNULL(contextRef, '') <> '" + EscapeLiteral(prior_period) + "'");
                cmd.ExecuteNonQuery();
                // Each name becomes a parameter @name and an INSERT column; the list order has to
                // match the column and VALUES lists in the statement below.
                string[] dimension_columns = { "RowId", "Code", "ColumnName", "Context", "contextRef", "Precision", "UnitType", "Value", "IsNew", "ItemName", "ItemNote", "HeaderText", "IsLocked", "Formula", "Expression", "ColumnSuffix" };
                // IFNULL writes 0 for IsNew and IsLocked when the source row has no such column or
                // holds null there.
                cmd.CommandText = "INSERT INTO DimensionValue (ReportId, RowId, Code, ColumnName, Context, contextRef, Precision, UnitType, Value, IsNew, ItemName, ItemNote, HeaderText, IsLocked, Formula, Expression, ColumnSuffix) VALUES (@ReportId, @RowId, @Code, @ColumnName, @Context, @contextRef, @Precision, @UnitType, @Value, IFNULL(@IsNew, 0), @ItemName, @ItemNote, @HeaderText, IFNULL(@IsLocked, 0), @Formula, @Expression, @ColumnSuffix)";
                // ReportId is bound once, since it is the same for every dimension row.
                cmd.Parameters.Add(new SqlCeParameter("@ReportId", ValueConverter.bpf(report_drow[StringTable.ku(2103579794)])));
                foreach (string column in dimension_columns) {
                    cmd.Parameters.Add(new SqlCeParameter("@" + column, DBNull.Value));
                }
                // data_sheets is not passed through AcceptChanges above, so it can still hold
                // Deleted rows; those are skipped here, because reading a deleted row's values
                // throws. A column missing from data_sheets is sent as DBNull.
                foreach (DataRow dimension_drow in data_sheets.Rows) {
                    if (dimension_drow.RowState != DataRowState.Deleted) {
                        foreach (string column in dimension_columns) {
                            cmd.Parameters["@" + column].Value = data_sheets.Columns.Contains(column) ? dimension_drow[column] : DBNull.Value;
                        }
                        cmd.ExecuteNonQuery();
                    }
                }
            }

            // Third statement: the parameters are cleared, retyped and prepared once, then shared
            // by the attribute loop and the element_value loop.
            cmd.CommandText = StringTable.ku(2103470623);
            cmd.Parameters.Clear();
            cmd.Parameters.Add(new SqlCeParameter(StringTable.ku(2103473533), System.Data.SqlDbType.NVarChar));
            cmd.Parameters.Add(new SqlCeParameter(StringTable.ku(2103473489), System.Data.SqlDbType.NVarChar));
            cmd.Parameters.Add(new SqlCeParameter(StringTable.ku(2103470625), System.Data.SqlDbType.NVarChar));
            cmd.Parameters.Add(new SqlCeParameter(StringTable.ku(2103473575), System.Data.SqlDbType.NVarChar));
            cmd.Parameters.Add(new SqlCeParameter(StringTable.ku(2103473586), System.Data.SqlDbType.NVarChar));
            cmd.Parameters.Add(new SqlCeParameter(StringTable.ku(2103473536), System.Data.SqlDbType.Int));
            cmd.Parameters.Add(new SqlCeParameter(StringTable.ku(2103470982), System.Data.SqlDbType.NVarChar));
            cmd.Parameters.Add(new SqlCeParameter(StringTable.ku(2103471058), System.Data.SqlDbType.NVarChar));
            cmd.Parameters.Add(new SqlCeParameter(StringTable.ku(2103473558), System.Data.SqlDbType.Int));
            cmd.Parameters.Add(new SqlCeParameter(StringTable.ku(2103473638), System.Data.SqlDbType.NVarChar));
            cmd.Prepare();

            // Writes only the attribute rows for which ValueConverter.bow rejects one column; that
            // same column is also written into one of the parameters.
            for (int i = 0; i < attribute.Rows.Count; i++) {
                DataRow element_drow = attribute.Rows[i];


                if (!ValueConverter.bow(element_drow[StringTable.ku(2103635442)])) {
                    cmd.Parameters[StringTable.ku(2103473533)].Value = ValueConverter.bpf(element_drow[StringTable.ku(2103604998)]);
                    cmd.Parameters[StringTable.ku(2103473489)].Value = ValueConverter.bpf(element_drow[StringTable.ku(2103605019)]);
                    cmd.Parameters[StringTable.ku(2103470625)].Value = ValueConverter.bpf(report_drow[StringTable.ku(2103579794)]);
                    cmd.Parameters[StringTable.ku(2103473575)].Value = ValueConverter.bpf(element_drow[StringTable.ku(2103635442)]);
                    cmd.Parameters[StringTable.ku(2103473586)].Value = ValueConverter.bpf(element_drow[StringTable.ku(2103634281)]);
                    cmd.Parameters[StringTable.ku(2103473536)].Value = ValueConverter.bpc(element_drow[StringTable.ku(2103634296)]);
                    cmd.Parameters[StringTable.ku(2103470982)].Value = ValueConverter.bpf(element_drow[StringTable.ku(2103635493)]);
                    cmd.Parameters[StringTable.ku(2103471058)].Value = ValueConverter.bpf(element_drow[StringTable.ku(2103635554)]);
                    // This Int parameter is set to 0 here and to 1 in the element_value loop;
                    // several other fields are DBNull there, so rows from the two sources differ
                    // in these values.
                    cmd.Parameters[StringTable.ku(2103473558)].Value = 0;
                    cmd.Parameters[StringTable.ku(2103473638)].Value = ValueConverter.bpf(element_drow[StringTable.ku(2103634264)]);
                    cmd.ExecuteNonQuery();
                }
            }

            // element_value rows reuse the prepared statement, filling only the key columns and
            // sending DBNull or constants for the rest.
            if (element_value != null) {
                for (int i = 0; i < element_value.Rows.Count; i++) {
                    DataRow element_value_drow = element_value.Rows[i];
                    if (!ValueConverter.bow(element_value_drow[StringTable.ku(2103635442)])) {
                        cmd.Parameters[StringTable.ku(2103473533)].Value = ValueConverter.bpf(element_value_drow[StringTable.ku(2103604998)]);
                        cmd.Parameters[StringTable.ku(2103473489)].Value = DBNull.Value;
                        cmd.Parameters[StringTable.ku(2103470625)].Value = ValueConverter.bpf(report_drow[StringTable.ku(2103579794)]);
                        cmd.Parameters[StringTable.ku(2103473575)].Value = ValueConverter.bpf(element_value_drow[StringTable.ku(2103635442)]);
                        cmd.Parameters[StringTable.ku(2103473586)].Value = ValueConverter.bpf(element_value_drow[StringTable.ku(2103634281)]);
                        cmd.Parameters[StringTable.ku(2103473536)].Value = 0;
                        cmd.Parameters[StringTable.ku(2103470982)].Value = DBNull.Value;
                        cmd.Parameters[StringTable.ku(2103471058)].Value = DBNull.Value;
                        cmd.Parameters[StringTable.ku(2103473558)].Value = 1;
                        cmd.Parameters[StringTable.ku(2103473638)].Value = DBNull.Value;
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            // The commit makes every delete and insert above durable at once; 1 is returned only
            // after it succeeds.
            transaction.Commit();
            conn.Close();
            return 1;
        } catch (System.Exception exc) {
            Connect(exc.Message);
            if (transaction != null && transaction.Connection != null) {
                transaction.Rollback();
            }
        }
        return 0;
    }

    /// <summary>
    /// Replaces the rows stored for one data sheet inside a transaction: one statement built from
    /// the escaped id, then one prepared insert per row of table. It returns 1 after commit and 0
    /// after any failure.
    /// </summary>
    public int UpdateTable(System.Data.DataTable table, string data_sheet_id, Hashtable part_guid) {
        SqlCeTransaction transaction = null;
        try {
            Connect(string.Empty);

            SqlCeConnection conn = new SqlCeConnection();
            SqlCeCommand cmd = new SqlCeCommand();
            if (_connectionString == string.Empty) {
                _connectionString = DataPathResolver.GetDataDirectory();
            }
            conn.ConnectionString = _connectionString;
            cmd.Connection = conn;
            conn.Open();
            transaction = conn.BeginTransaction();
            cmd.Transaction = transaction;


            cmd.CommandText = StringTable.ku(2103637566) + EscapeLiteral(data_sheet_id) + StringTable.ku(2103599985);
            cmd.ExecuteNonQuery();

            cmd.CommandText = StringTable.ku(2103473654);
            cmd.Parameters.Clear();

            // The parameter names and the table column names come from the same StringTable.ku
            // keys, so each row's column is copied into the parameter of the same key.
            cmd.Parameters.Add(new SqlCeParameter(StringTable.ku(2103605041), System.Data.SqlDbType.VarChar));
            cmd.Parameters.Add(new SqlCeParameter(StringTable.ku(2103637721), System.Data.SqlDbType.VarChar));
            cmd.Parameters.Add(new SqlCeParameter(StringTable.ku(2103636271), System.Data.SqlDbType.Text));
            cmd.Prepare();

            for (int i = 0; i < table.Rows.Count; i++) {
                DataRow element_drow = table.Rows[i];

                cmd.Parameters[StringTable.ku(2103605041)].Value = data_sheet_id;
                cmd.Parameters[StringTable.ku(2103637721)].Value = ValueConverter.bpf(element_drow[StringTable.ku(2103637721)]);
                cmd.Parameters[StringTable.ku(2103636271)].Value = ValueConverter.bpf(element_drow[StringTable.ku(2103636271)]);

                // An exception from any row is rethrown to the outer catch, which rolls back every
                // row inserted so far together with the first statement.
                try {
                    cmd.ExecuteNonQuery();
                } catch {
                    throw;
                }
            }
            transaction.Commit();
            conn.Close();



            return 1;
        } catch (System.Exception exc) {
            Connect(exc.Message);
            if (transaction != null && transaction.Connection != null) {
                transaction.Rollback();
            }
        }
        return 0;
    }

    /// <summary>
    /// Runs one text command in a Serializable transaction and returns the affected-row count, or
    /// -1 after a rollback. Open is called before the try, so a connection failure throws to the
    /// caller instead of returning -1.
    /// </summary>
    public int ExecuteCommand(string query) {
        Connect(string.Empty);
        Logger.TraceCaller(query);
        SqlCeConnection conn = new SqlCeConnection();
        SqlCeCommand cmd = new SqlCeCommand();
        if (_connectionString == string.Empty) {
            _connectionString = DataPathResolver.GetDataDirectory();
        }
        conn.ConnectionString = _connectionString;
        cmd.Connection = conn;
        cmd.CommandText = query;
        conn.Open();

        SqlCeTransaction transaction = conn.BeginTransaction(System.Data.IsolationLevel.Serializable);
        cmd.Transaction = transaction;

        try {
            int i = cmd.ExecuteNonQuery();
            transaction.Commit();
            Logger.TraceCode(i);
            return i;
        } catch (System.Exception exc) {
            Logger.TraceException(exc);
            Connect(exc.Message.ToString());
            // After the rollback, the transaction's connection is closed here, and the finally
            // block checks the state again before closing conn.
            transaction.Rollback();
            if (transaction.Connection != null) {
                if (transaction.Connection.State != System.Data.ConnectionState.Closed || transaction.Connection.State != System.Data.ConnectionState.Broken) {
                    transaction.Connection.Close();
                }
            }
            return -1;
        } finally {
            if (conn.State == System.Data.ConnectionState.Open) {
                conn.Close();
            }
        }
    }

    public int ExecuteBatch(string query, System.Data.DataTable i_dtable, string i_column, string i_field) {
        Connect(string.Empty);
        Logger.TraceCaller(query);
        SqlCeConnection conn = new SqlCeConnection();
        SqlCeCommand cmd = new SqlCeCommand();
        if (_connectionString == string.Empty) {
            _connectionString = DataPathResolver.GetDataDirectory();
        }
        conn.ConnectionString = _connectionString;
        cmd.Connection = conn;
        cmd.CommandText = query;
        conn.Open();

        SqlCeTransaction transaction = conn.BeginTransaction(System.Data.IsolationLevel.Serializable);
        cmd.Transaction = transaction;

        try {
            for (int i = 0; i < i_dtable.Rows.Count; i++) {
                // Values are added through AddWithValue, so each parameter's type is inferred from
                // the cell's runtime type.
                cmd.Parameters.AddWithValue(Convert.ToString(i_dtable.Rows[i][i_column]), i_dtable.Rows[i][i_field]);
            }
            int j = cmd.ExecuteNonQuery();
            transaction.Commit();
            Logger.TraceCode(j);
            return j;
        } catch (System.Exception exc) {
            Logger.TraceException(exc);
            Connect(exc.Message.ToString());
            transaction.Rollback();
            if (transaction.Connection != null) {
                if (transaction.Connection.State != System.Data.ConnectionState.Closed || transaction.Connection.State != System.Data.ConnectionState.Broken) {
                    transaction.Connection.Close();
                }
            }
            return -1;
        } finally {
            if (conn.State == System.Data.ConnectionState.Open) {
                conn.Close();
            }
        }
    }

    /// <summary>
    /// i_params alternates names and values: even indexes are parameter names and odd indexes their
    /// values. A length of 5 gives 2 pairs, indexes 0 to 3, and the fifth element is ignored.
    /// </summary>
    public int ExecuteWithPairs(string query, object[] i_params) {
        Connect(string.Empty);
        Logger.TraceCaller(query);
        SqlCeConnection conn = new SqlCeConnection();
        SqlCeCommand cmd = new SqlCeCommand();
        if (_connectionString == string.Empty) {
            _connectionString = DataPathResolver.GetDataDirectory();
        }
        conn.ConnectionString = _connectionString;
        cmd.Connection = conn;
        cmd.CommandText = query;
        conn.Open();

        SqlCeTransaction transaction = conn.BeginTransaction(System.Data.IsolationLevel.Serializable);
        cmd.Transaction = transaction;

        try {
            int j = 0;
            // j advances by 2 per pair, so j and j+1 always address a name and its value.
            for (int i = 0; i < i_params.Length / 2; i++) {
                cmd.Parameters.AddWithValue(Convert.ToString(i_params[j]), i_params[j + 1]);
                j += 2;
            }

            int k = cmd.ExecuteNonQuery();
            transaction.Commit();
            Logger.TraceCode(k);
            return k;
        } catch (System.Exception exc) {
            Logger.TraceException(exc);
            Connect(exc.Message.ToString());
            transaction.Rollback();
            if (transaction.Connection != null) {
                if (transaction.Connection.State != System.Data.ConnectionState.Closed || transaction.Connection.State != System.Data.ConnectionState.Broken) {
                    transaction.Connection.Close();
                }
            }
            return -1;
        } finally {
            if (conn.State == System.Data.ConnectionState.Open) {
                conn.Close();
            }
        }
    }

    /// <summary>
    /// Reads the first column of every row through OpenReader and joins the values into one string.
    /// With i_is_has_alias a fixed StringTable text is used as the separator instead of
    /// i_concat_char. With i_line_next_row each value is prefixed with the running row number,
    /// wrapped in two fixed texts.
    /// </summary>
    public string JoinColumn(string query, bool i_is_has_alias, bool i_line_next_row, string i_concat_char) {
        string concat_string = string.Empty;
        int count = 0;
        SqlCeDataReader reader = OpenReader(query);
        try {
            // If OpenReader returned null, this throws a NullReferenceException, which the catch
            // below absorbs, so the method returns an empty string.
            if (reader.HasRows) {
                while (reader.Read()) {
                    count++;
                    if (i_is_has_alias) {
                        if (i_line_next_row) {
                            concat_string = concat_string + StringTable.ku(2103636239) + count.ToString() + StringTable.ku(2103636247) + reader[0].ToString() + StringTable.ku(2103590934);
                        } else {
                            concat_string = concat_string + reader[0].ToString() + StringTable.ku(2103590934);
                        }
                    } else if (i_line_next_row) {
                        concat_string = concat_string + StringTable.ku(2103636239) + count.ToString() + StringTable.ku(2103636247) + reader[0].ToString() + i_concat_char;
                    } else {
                        concat_string = concat_string + reader[0].ToString() + i_concat_char;
                    }
                }
            }
        } catch (System.Exception exc) {
            // The exception is discarded; the method returns whatever was joined before the
            // failure.
            exc.ToString();
        } finally {
            // Closes the shared connection that OpenReader left open for the reader.
            CloseConnection();
        }
        // Strips the trailing separator: i_concat_char.Length characters, or one more in alias
        // mode. With values a and b and ", " as separator, the text is "a, b, ", 6 characters,
        // which is cut to "a, b".
        if (concat_string.Length > 1) {
            if (i_is_has_alias) {
                concat_string = concat_string.Substring(0, concat_string.Length - i_concat_char.Length - 1);
            } else {
                concat_string = concat_string.Substring(0, concat_string.Length - i_concat_char.Length);
            }
        }
        return concat_string;
    }

    /// <summary>
    /// Calls a stored procedure with explicitly typed parameters: i_htb_params_type must map each
    /// key of i_htb_params to a SqlDbType. A missing key makes the unboxing cast throw, which leads
    /// to a rollback and -1. _lastMessage is not cleared on entry here.
    /// </summary>
    public int ExecuteProcedureTyped(HybridDictionary i_htb_params, HybridDictionary i_htb_params_type, string i_stored_procedure) {
        Logger.TraceCaller(i_stored_procedure);

        SqlCeConnection conn = new SqlCeConnection();
        SqlCeCommand cmd = new SqlCeCommand();
        if (_connectionString == string.Empty) {
            _connectionString = DataPathResolver.GetDataDirectory();
        }
        conn.ConnectionString = _connectionString;
        conn.Open();

        cmd.Connection = conn;
        cmd.CommandType = System.Data.CommandType.StoredProcedure;
        cmd.CommandText = i_stored_procedure;
        // The procedure methods use ReadCommitted or Serializable isolation, while the
        // text-command methods above use Serializable.
        SqlCeTransaction transaction = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
        cmd.Transaction = transaction;

        try {
            foreach (DictionaryEntry param in i_htb_params) {
                // A null dictionary value is kept as a null parameter value rather than converted
                // to text.
                if (param.Value != null) {
                    cmd.Parameters.Add(param.Key.ToString(), (System.Data.SqlDbType)(i_htb_params_type[param.Key.ToString()]));
                    cmd.Parameters[param.Key.ToString()].Value = param.Value;
                } else {
                    cmd.Parameters.Add(param.Key.ToString(), (System.Data.SqlDbType)(i_htb_params_type[param.Key.ToString()]));
                    cmd.Parameters[param.Key.ToString()].Value = null;
                }
            }
            int w = cmd.ExecuteNonQuery();
            transaction.Commit();
            Logger.TraceCode(w);
            return w;
        } catch (System.Exception exc) {
            Logger.TraceException(exc);
            Connect(exc.Message.ToString());
            transaction.Rollback();
            return -1;
        } finally {
            if (conn.State == System.Data.ConnectionState.Open) {
                conn.Close();
            }
        }
    }

    /// <summary>
    /// Untyped variant: every non-null value is sent as its ToString() text, so the parameter types
    /// are inferred as strings. A value of 42 is sent as "42".
    /// </summary>
    public int ExecuteProcedure(HybridDictionary i_htb_params, string i_stored_procedure) {
        Logger.TraceCaller(i_stored_procedure);
        SqlCeConnection conn = new SqlCeConnection();
        SqlCeCommand cmd = new SqlCeCommand();
        if (_connectionString == string.Empty) {
            _connectionString = DataPathResolver.GetDataDirectory();
        }
        conn.ConnectionString = _connectionString;
        conn.Open();
        cmd.Connection = conn;
        cmd.CommandType = System.Data.CommandType.StoredProcedure;
        cmd.CommandText = i_stored_procedure;
        SqlCeTransaction transaction = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
        cmd.Transaction = transaction;

        try {
            foreach (DictionaryEntry param in i_htb_params) {
                if (param.Value != null) {
                    cmd.Parameters.AddWithValue(param.Key.ToString(), param.Value.ToString());
                } else {
                    cmd.Parameters.AddWithValue(param.Key.ToString(), null);
                }
            }
            int w = cmd.ExecuteNonQuery();
            transaction.Commit();
            Logger.TraceCode(w);
            return w;
        } catch (System.Exception exc) {
            Logger.TraceException(exc);
            Connect(exc.Message.ToString());
            transaction.Rollback();
            return -1;
        } finally {
            if (conn.State == System.Data.ConnectionState.Open) {
                conn.Close();
            }
        }
    }

    /// <summary>
    /// Like ExecuteCommand but with no explicit transaction, so the statement commits on its own.
    /// It returns the affected-row count, or -1 on failure.
    /// </summary>
    public int ExecuteCommand3(string query) {
        Connect(string.Empty);
        Logger.TraceCaller(query);
        SqlCeConnection conn = new SqlCeConnection();
        SqlCeCommand cmd = new SqlCeCommand();

        if (_connectionString == string.Empty) {
            _connectionString = DataPathResolver.GetDataDirectory();
        }
        conn.ConnectionString = _connectionString;
        cmd.Connection = conn;
        cmd.CommandText = query;
        conn.Open();

        try {
            int i = cmd.ExecuteNonQuery();
            Logger.TraceCode(i);
            return i;
        } catch (System.Exception exc) {
            Logger.TraceException(exc);
            Connect(exc.Message.ToString());
            return -1;
        } finally {
            if (conn.State == System.Data.ConnectionState.Open) {
                conn.Close();
            }
        }
    }

    /// <summary>
    /// The keys of i_htb_params_output become Int output parameters, and their values are ignored.
    /// After a successful commit the dictionary is cleared and refilled with each output
    /// parameter's value under its parameter name, and the same dictionary object is returned.
    /// </summary>
    public HybridDictionary ExecuteProcedureWithOutput(HybridDictionary i_htb_params, HybridDictionary i_htb_params_output,
        string i_stored_procedure) {
        Logger.TraceCaller(i_stored_procedure);
        SqlCeConnection conn = new SqlCeConnection();
        SqlCeCommand cmd = new SqlCeCommand();
        if (_connectionString == string.Empty) {
            _connectionString = DataPathResolver.GetDataDirectory();
        }
        conn.ConnectionString = _connectionString;
        conn.Open();

        cmd.Connection = conn;
        cmd.CommandType = System.Data.CommandType.StoredProcedure;
        cmd.CommandText = i_stored_procedure;
        SqlCeTransaction transaction = conn.BeginTransaction(System.Data.IsolationLevel.Serializable);
        cmd.Transaction = transaction;

        try {
            // Output parameters are added before the inputs. The loop after execution picks them
            // out by Direction rather than by position.
            foreach (DictionaryEntry param in i_htb_params_output) {
                cmd.Parameters.Add(param.Key.ToString(), System.Data.SqlDbType.Int);
                cmd.Parameters[param.Key.ToString()].Direction = System.Data.ParameterDirection.Output;
            }
            foreach (DictionaryEntry param in i_htb_params) {
                if (param.Value != null) {
                    cmd.Parameters.AddWithValue(param.Key.ToString(), param.Value.ToString());
                } else {
                    cmd.Parameters.AddWithValue(param.Key.ToString(), null);
                }
            }
            int w = cmd.ExecuteNonQuery();
            transaction.Commit();
            Logger.TraceCode(w);
            // Clearing happens only after the commit, so on failure the caller gets back the
            // dictionary with its original keys and values.
            i_htb_params_output.Clear();
            for (int i = 0; i < cmd.Parameters.Count; i++) {
                if (cmd.Parameters[i].Direction == System.Data.ParameterDirection.Output) {
                    i_htb_params_output[cmd.Parameters[i].ParameterName] = cmd.Parameters[i].Value;
                }
            }
            return i_htb_params_output;
        } catch (System.Exception exc) {
            Logger.TraceException(exc);
            Connect(exc.Message.ToString());
            transaction.Rollback();
            return i_htb_params_output;
        } finally {
            if (conn.State == System.Data.ConnectionState.Open) {
                conn.Close();
            }
        }
    }

    /// <summary>
    /// Combines ExecuteProcedureTyped's typed inputs with ExecuteProcedureWithOutput's Int output
    /// parameters, and returns the output values in the caller's dictionary the same way.
    /// </summary>
    public HybridDictionary ExecuteProcedureTypedOutput(HybridDictionary i_htb_params, HybridDictionary i_htb_params_type,
        HybridDictionary i_htb_params_output, string i_stored_procedure) {
        Logger.TraceCaller(i_stored_procedure);
        SqlCeConnection conn = new SqlCeConnection();
        SqlCeCommand cmd = new SqlCeCommand();
        if (_connectionString == string.Empty) {
            _connectionString = DataPathResolver.GetDataDirectory();
        }
        conn.ConnectionString = _connectionString;
        conn.Open();

        cmd.Connection = conn;
        cmd.CommandType = System.Data.CommandType.StoredProcedure;
        cmd.CommandText = i_stored_procedure;
        SqlCeTransaction transaction = conn.BeginTransaction(System.Data.IsolationLevel.Serializable);
        cmd.Transaction = transaction;

        try {
            foreach (DictionaryEntry param in i_htb_params_output) {
                cmd.Parameters.Add(param.Key.ToString(), System.Data.SqlDbType.Int);
                cmd.Parameters[param.Key.ToString()].Direction = System.Data.ParameterDirection.Output;
            }
            foreach (DictionaryEntry param in i_htb_params) {
                if (param.Value != null) {
                    cmd.Parameters.Add(param.Key.ToString(), (System.Data.SqlDbType)(i_htb_params_type[param.Key.ToString()]));
                    cmd.Parameters[param.Key.ToString()].Value = param.Value;
                } else {
                    cmd.Parameters.Add(param.Key.ToString(), (System.Data.SqlDbType)i_htb_params_type[param.Key.ToString()]);
                    cmd.Parameters[param.Key.ToString()].Value = null;
                }
            }
            int w = cmd.ExecuteNonQuery();
            transaction.Commit();
            Logger.TraceCode(w);
            i_htb_params_output.Clear();
            for (int i = 0; i < cmd.Parameters.Count; i++) {
                if (cmd.Parameters[i].Direction == System.Data.ParameterDirection.Output) {
                    i_htb_params_output[cmd.Parameters[i].ParameterName] = cmd.Parameters[i].Value;
                }
            }
            return i_htb_params_output;
        } catch (System.Exception exc) {
            Logger.TraceException(exc);
            Connect(exc.Message.ToString());
            transaction.Rollback();
            return i_htb_params_output;
        } finally {
            if (conn.State == System.Data.ConnectionState.Open) {
                conn.Close();
            }
        }
    }

    /// <summary>
    /// Returns the first column of the first row, using the shared _connection, which the finally
    /// block closes. ExecuteScalar yields null for no rows and DBNull for a SQL NULL, so only the
    /// no-row case traces -99. Null is also returned on failure.
    /// </summary>
    public object QueryScalar(string query) {
        Connect(string.Empty);
        Logger.TraceCaller(query);
        SqlCeCommand cmd = new SqlCeCommand();
        try {
            if (_connectionString == string.Empty) {
                _connectionString = DataPathResolver.GetDataDirectory();
            }
            _connection.ConnectionString = _connectionString;
            _connection.Open();

            cmd.Connection = _connection;
            cmd.CommandText = query;
            object result = cmd.ExecuteScalar();
            Logger.TraceCode(result != null ? 1 : -99);
            return result;
        } catch (System.Exception exc) {
            Logger.TraceException(exc);
            Connect(exc.Message.ToString());
            return null;
        } finally {
            if (_connection.State == System.Data.ConnectionState.Open) {
                _connection.Close();
            }
        }
    }

    /// <summary>
    /// Same as QueryScalar but as text: no rows gives an empty string, a SQL NULL also gives an
    /// empty string through DBNull.ToString(), and only a failure gives null.
    /// </summary>
    public string GetScalarString(string query, string i_separator) {
        Connect(string.Empty);
        Logger.TraceCaller(query);
        SqlCeCommand cmd = new SqlCeCommand();
        try {
            if (_connectionString == string.Empty) {
                _connectionString = DataPathResolver.GetDataDirectory();
            }
            _connection.ConnectionString = _connectionString;
            _connection.Open();

            cmd.Connection = _connection;
            cmd.CommandText = query;
            object result = cmd.ExecuteScalar();
            Logger.TraceCode(result != null ? 1 : -99);
            if (result != null) {
                return result.ToString();
            } else {
                return string.Empty;
            }
        } catch (System.Exception exc) {
            Logger.TraceException(exc);
            Connect(exc.Message.ToString());
            return null;
        } finally {
            if (_connection.State == System.Data.ConnectionState.Open) {
                _connection.Close();
            }
        }
    }

    /// <summary>
    /// Reports whether query returns any row. The shared connection is closed on every path, and a
    /// null reader from OpenReader ends in the catch, returning false with the message stored.
    /// </summary>
    public bool HasRows(string query) {
        SqlCeDataReader reader = OpenReader(query);
        try {
            if (reader.HasRows) {
                CloseConnection();
                return true;
            } else {
                CloseConnection();
                return false;
            }
        } catch (System.Exception exc) {
            Connect(exc.Message.ToString());
        } finally {
            CloseConnection();
        }
        return false;
    }

    /// <summary>
    /// Finds the next free number for ids made of i_id_prefix followed by digits. The prefix's
    /// length in characters is cut from each first-column value and the rest is parsed, so ids
    /// E001, E007 and E012 with prefix E give 12, and the result is 13. That result is padded with
    /// the 10 to 99 text from StringTable before being appended to the prefix.
    /// </summary>
    public string NextNumberedName(string i_query, string i_id_prefix) {
        DataTable dt;
        // QueryTable returns null on failure, and dt.Rows then throws to the caller; a suffix that
        // is not numeric throws a FormatException from Convert.ToInt32.
        dt = QueryTable(i_query);
        int largest_id = 0;
        for (int i = 0; i < dt.Rows.Count; i++) {
            string id = dt.Rows[i][0].ToString();
            int number = Convert.ToInt32(id.Substring(i_id_prefix.Length, (id.Length - i_id_prefix.Length)));
            if (largest_id < number) {
                largest_id = number;
            }
        }
        // With no rows, largest_id stays 0, so the first id is number 1 with the under-10 padding.
        int new_id = (largest_id + 1);
        string element_guid = string.Empty;
        if (i_id_prefix != string.Empty) {
            if (new_id < 10) {
                element_guid = i_id_prefix + StringTable.ku(2103636254) + new_id;
            } else if (new_id >= 10 & new_id < 100) {
                element_guid = i_id_prefix + StringTable.ku(2103587081) + new_id;
            } else if (new_id >= 100) {
                element_guid = i_id_prefix + new_id;
            }
        } else {
            element_guid = new_id.ToString();
        }
        return element_guid;
    }

    /// <summary>
    /// Splits name at the first and last occurrence of the first separator, or of the second if the
    /// first is absent, and returns last, middle and first segments in that order, joined by the
    /// separator found. For p&lt;S&gt;q&lt;S&gt;r&lt;S&gt;s it gives
    /// s&lt;S&gt;q&lt;S&gt;r&lt;S&gt;p, with inner separators staying in the middle part. The +1
    /// offsets step over exactly one character of separator.
    /// </summary>
    public static string ReverseSegments(string name) {
        string attribute_name = string.Empty;

        // At least two occurrences are needed: with only one, the middle length works out to -1
        // and Substring throws ArgumentOutOfRangeException. With neither separator present, an
        // empty string is returned.
        if (name.IndexOf(StringTable.ku(2103576910)) > -1) {
            attribute_name =
                name.Substring(name.LastIndexOf(StringTable.ku(2103576910)) + 1) + StringTable.ku(2103576910) +
                name.Substring(name.IndexOf(StringTable.ku(2103576910)) + 1, ((name.LastIndexOf(StringTable.ku(2103576910)) - name.IndexOf(StringTable.ku(2103576910))) - 1)) + StringTable.ku(2103576910) +
                name.Substring(0, name.IndexOf(StringTable.ku(2103576910)));
        } else if (name.IndexOf(StringTable.ku(2103601459)) > -1) {
            attribute_name =
                name.Substring(name.LastIndexOf(StringTable.ku(2103601459)) + 1) + StringTable.ku(2103601459) +
                name.Substring(name.IndexOf(StringTable.ku(2103601459)) + 1, ((name.LastIndexOf(StringTable.ku(2103601459)) - name.IndexOf(StringTable.ku(2103601459))) - 1)) + StringTable.ku(2103601459) +
                name.Substring(0, name.IndexOf(StringTable.ku(2103601459)));
        }
        return attribute_name;
    }

    /// <summary>
    /// Same split as ReverseSegments, but the result is always joined with the second separator,
    /// even when the first one was found. So p&lt;A&gt;q&lt;A&gt;r becomes r&lt;B&gt;q&lt;B&gt;p.
    /// </summary>
    public static string ReverseSegmentsWithSeparator(string name) {
        string attribute_name = string.Empty;

        if (name.IndexOf(StringTable.ku(2103576910)) > -1) {
            attribute_name =
                name.Substring(name.LastIndexOf(StringTable.ku(2103576910)) + 1) + StringTable.ku(2103601459) +
                name.Substring(name.IndexOf(StringTable.ku(2103576910)) + 1, ((name.LastIndexOf(StringTable.ku(2103576910)) - name.IndexOf(StringTable.ku(2103576910))) - 1)) + StringTable.ku(2103601459) +
                name.Substring(0, name.IndexOf(StringTable.ku(2103576910)));
        } else if (name.IndexOf(StringTable.ku(2103601459)) > -1) {
            attribute_name =
                name.Substring(name.LastIndexOf(StringTable.ku(2103601459)) + 1) + StringTable.ku(2103601459) +
                name.Substring(name.IndexOf(StringTable.ku(2103601459)) + 1, ((name.LastIndexOf(StringTable.ku(2103601459)) - name.IndexOf(StringTable.ku(2103601459))) - 1)) + StringTable.ku(2103601459) +
                name.Substring(0, name.IndexOf(StringTable.ku(2103601459)));
        }
        return attribute_name;
    }

    /// <summary>
    /// Reorders the three parts as middle, first, last, joined by the separator found:
    /// p&lt;S&gt;q&lt;S&gt;r becomes q&lt;S&gt;p&lt;S&gt;r. It has the same two-occurrence
    /// requirement and empty result as ReverseSegments.
    /// </summary>
    public static string SwapEdgeSegments(string name) {
        string attribute_name = string.Empty;

        if (name.IndexOf(StringTable.ku(2103576910)) > -1) {
            attribute_name =
                name.Substring(name.IndexOf(StringTable.ku(2103576910)) + 1, ((name.LastIndexOf(StringTable.ku(2103576910)) - name.IndexOf(StringTable.ku(2103576910))) - 1)) + StringTable.ku(2103576910) +
                name.Substring(0, name.IndexOf(StringTable.ku(2103576910))) + StringTable.ku(2103576910) +
                name.Substring(name.LastIndexOf(StringTable.ku(2103576910)) + 1);
        } else if (name.IndexOf(StringTable.ku(2103601459)) > -1) {
            attribute_name =
                name.Substring(name.IndexOf(StringTable.ku(2103601459)) + 1, ((name.LastIndexOf(StringTable.ku(2103601459)) - name.IndexOf(StringTable.ku(2103601459))) - 1)) + StringTable.ku(2103601459) +
                name.Substring(0, name.IndexOf(StringTable.ku(2103601459))) + StringTable.ku(2103601459) +
                name.Substring(name.LastIndexOf(StringTable.ku(2103601459)) + 1);
        }
        return attribute_name;
    }

    /// <summary>
    /// Closes the shared _connection; callers of OpenReader must call this once they have finished
    /// with the reader.
    /// </summary>
    public void CloseConnection() {
        if (_connection.State != System.Data.ConnectionState.Closed || _connection.State != System.Data.ConnectionState.Broken) {
            _connection.Close();
        }
    }

    /// <summary>
    /// Doubles each single quote so a value can sit inside a quoted SQL literal: it's becomes
    /// it''s. Null is returned unchanged.
    /// </summary>
    private static string EscapeLiteral(string value) {
        return value == null ? null : value.Replace("'", "''");
    }
}
