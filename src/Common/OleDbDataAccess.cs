/*
 * Runs SQL text and stored procedures against an OLE DB data source, and copies batch, instance
 * and segment rows from in-memory DataTables into database tables. Nearly every call picks its
 * connection string the same way: customConnectionString when set, otherwise
 * DataPathResolver.GetDataDirectory, with QueryTable also honouring useAlternatePath. Most methods
 * open a private connection and close it in finally. ExecuteReader, QueryScalar and
 * ExecuteScalarString share the connection field, and a reader from ExecuteReader works only until
 * CloseConnection. Failures are mostly caught: the exception text is stored through Connect and
 * read through GetConnectionString, and callers see null, 0, -1 or -199.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Data.OleDb;

public sealed class OleDbDataAccess : IDatabase
{
    /// <summary>
    /// Shared by ExecuteReader, QueryScalar, ExecuteScalarString, IsConnected, CloseConnection and
    /// the finalizer. The other query methods create their own connection, so they can run while a
    /// reader still holds this one open.
    /// </summary>
    private OleDbConnection connection = new OleDbConnection();
    /// <summary>
    /// Empty means the DataPathResolver.GetDataDirectory default. Any other value is used verbatim
    /// by every method except IsConnected, and by QueryTable only while useAlternatePath is false.
    /// </summary>
    private string customConnectionString = string.Empty;
    public OleDbDataAccess()
    {
        // Sets the stored message to an empty string, so GetConnectionString returns empty rather
        // than null before any other call.
        Connect(string.Empty);
    }
    /// <summary>
    /// Stores a connection string that replaces the DataPathResolver default for later calls.
    /// Passing an empty string keeps the default, because each method compares the field against
    /// string.Empty.
    /// </summary>
    public OleDbDataAccess(string connectionString)
    {
        Connect(string.Empty);
        customConnectionString = connectionString;
    }
    /// <summary>
    /// Read only by QueryTable, where true replaces whichever connection string would otherwise
    /// apply with DataPathResolver.GetDataDirectoryFor(true).
    /// </summary>
    private bool useAlternatePath;
    /// <summary>
    /// Keeps the default connection string for every method, and when alternatePath is true
    /// redirects only QueryTable to the alternate data path.
    /// </summary>
    public OleDbDataAccess(bool alternatePath)
    {
        Connect(string.Empty);
        useAlternatePath = alternatePath;
    }
    /// <summary>
    /// Text of the most recent failure. Most methods reset it to empty through
    /// Connect(string.Empty) when they start, and set it to the exception message in their catch
    /// blocks.
    /// </summary>
    private string lastMessage;
    /// <summary>
    /// Returns the stored failure text, not a connection string. SaveTables reads it right after a
    /// failure to recognise key and uniqueness violations.
    /// </summary>
    public string GetConnectionString()
    {
        return lastMessage;
    }
    /// <summary>
    /// Only records message as the last failure text; no connection is opened. Passing string.Empty
    /// is how the methods clear an earlier failure before a new attempt.
    /// </summary>
    public void Connect(string message)
    {
        lastMessage = message;
    }
    /// <summary>
    /// Closes the shared connection field during finalization, which ends a connection that an
    /// ExecuteReader call left open.
    /// </summary>
    ~OleDbDataAccess()
    {
        if (connection.State != ConnectionState.Closed || connection.State != ConnectionState.Broken)
        {
            connection.Close();
        }
    }
    /// <summary>
    /// Tests reachability by opening and immediately closing the shared connection with the
    /// DataPathResolver.GetDataDirectory string, whatever customConnectionString holds. On failure
    /// it returns false and keeps the exception text. If a reader from ExecuteReader still holds
    /// that connection open, assigning ConnectionString throws and the method reports false.
    /// </summary>
    public bool IsConnected()
    {
        Connect(string.Empty);
        try
        {
            connection.ConnectionString = DataPathResolver.GetDataDirectory();
            // Open followed by Close is the whole probe; no command is executed.
            connection.Open();
            connection.Close();
            return true;
        }
        catch (Exception ex)
        {
            Connect(ex.Message);
        }
        return false;
    }
    /// <summary>
    /// Returns a data reader over the shared connection, which stays open after return because the
    /// reader reads through it. The caller must finish reading and then call CloseConnection, as
    /// ConcatenateColumn and HasRows do. The shared connection must be closed on entry; otherwise
    /// assigning ConnectionString throws, the message is stored and the result is null.
    /// </summary>
    public OleDbDataReader ExecuteReader(string sql)
    {
        OleDbCommand command = new OleDbCommand();
        Connect(string.Empty);
        Logger.TraceCaller(sql);
        try
        {
            string connectionString = string.Empty;
            // An empty custom string selects the DataPathResolver default. Every method below
            // repeats this same selection.
            if (customConnectionString == string.Empty)
            {
                connectionString = DataPathResolver.GetDataDirectory();
            }
            else
            {
                connectionString = customConnectionString;
            }
            connection.ConnectionString = connectionString;
            connection.Open();
            command.Connection = connection;
            command.CommandType = System.Data.CommandType.Text;
            command.CommandText = sql;
            // ExecuteReader is called without CommandBehavior.CloseConnection, so closing only the
            // reader leaves the shared connection open.
            OleDbDataReader reader = command.ExecuteReader();
            if (reader != null)
            {
                // Logs 1 when the result has rows and 0 when it is empty; -99 marks a null reader.
                Logger.TraceCode(reader.HasRows ? 1 : 0);
            }
            else
            {
                Logger.TraceCode(-99);
            }
            return reader;
        }
        catch (Exception ex)
        {
            // The caller sees only null; the exception text stays available through
            // GetConnectionString.
            Logger.TraceException(ex);
            Connect(ex.Message.ToString());
            return null;
        }
    }
    /// <summary>
    /// Fills a new DataSet with every result set of sql, using a private connection that the
    /// finally block closes, so nothing stays open after return. Returns null on any failure. The
    /// trace code is the number of tables filled, for example 1 for a single SELECT.
    /// </summary>
    public DataSet QueryDataSet(string sql)
    {
        Connect(string.Empty);
        Logger.TraceCaller(sql);
        OleDbConnection dbConnection = new OleDbConnection();
        OleDbCommand command = new OleDbCommand();
        OleDbDataAdapter adapter;
        DataSet dataSet = new DataSet();
        try
        {
            string connectionString = string.Empty;
            if (customConnectionString == string.Empty)
            {
                connectionString = DataPathResolver.GetDataDirectory();
            }
            else
            {
                connectionString = customConnectionString;
            }
            dbConnection.ConnectionString = connectionString;
            dbConnection.Open();
            command.Connection = dbConnection;
            command.CommandType = System.Data.CommandType.Text;
            command.CommandText = sql;
            adapter = new OleDbDataAdapter(command);
            // Fill leaves an already open connection open, which is why the finally block has to
            // close it.
            adapter.Fill(dataSet);
            if (dataSet != null)
            {
                Logger.TraceCode(dataSet.Tables.Count);
            }
            else
            {
                Logger.TraceCode(-99);
            }
        }
        catch (Exception ex)
        {
            Logger.TraceException(ex);
            Connect(ex.Message.ToString());
            return null;
        }
        finally
        {
            // State is checked because a failed Open leaves the connection closed, and then
            // nothing needs closing.
            if (dbConnection.State == System.Data.ConnectionState.Open)
            {
                dbConnection.Close();
            }
        }
        return dataSet;
    }
    /// <summary>
    /// Like QueryDataSet, but fills a single DataTable and is the only query method that honours
    /// useAlternatePath. Returns null on failure, and the trace code is the row count.
    /// </summary>
    public DataTable QueryTable(string sql)
    {
        Connect(string.Empty);
        Logger.TraceCaller(sql);
        OleDbConnection dbConnection = new OleDbConnection();
        OleDbCommand command = new OleDbCommand();
        OleDbDataAdapter adapter;
        DataTable table = new DataTable();
        try
        {
            string connectionString = string.Empty;
            if (customConnectionString == string.Empty)
            {
                connectionString = DataPathResolver.GetDataDirectory();
            }
            else
            {
                connectionString = customConnectionString;
            }
            // The flag wins over both the custom and the default string. An instance built with
            // true therefore reads from DataPathResolver.GetDataDirectoryFor(true) here.
            if (useAlternatePath)
            {
                connectionString = DataPathResolver.GetDataDirectoryFor(useAlternatePath);
            }
            dbConnection.ConnectionString = connectionString;
            dbConnection.Open();
            command.Connection = dbConnection;
            command.CommandType = System.Data.CommandType.Text;
            command.CommandText = sql;
            adapter = new OleDbDataAdapter(command);
            // Filling a DataTable loads only the first result set the command returns.
            adapter.Fill(table);
            if (table != null)
            {
                Logger.TraceCode(table.Rows.Count);
            }
            else
            {
                Logger.TraceCode(-99);
            }
        }
        catch (Exception ex)
        {
            Logger.TraceException(ex);
            Connect(ex.Message.ToString());
            return null;
        }
        finally
        {
            if (dbConnection.State == System.Data.ConnectionState.Open)
            {
                dbConnection.Close();
            }
        }
        return table;
    }
    /// <summary>
    /// Fills a caller-owned DataSet in place and names each result set after the matching entry of
    /// tableNames. Nothing is returned, so a failure shows only as a non-empty GetConnectionString
    /// afterwards, since the message is cleared at the start.
    /// </summary>
    public void FillDataSetWithMappings(DataSet dataSet, string sql, string[] tableNames)
    {
        Connect(string.Empty);
        Logger.TraceCaller(sql);
        OleDbConnection dbConnection = new OleDbConnection();
        OleDbCommand command = new OleDbCommand();
        try
        {
            string connectionString = string.Empty;
            if (customConnectionString == string.Empty)
            {
                connectionString = DataPathResolver.GetDataDirectory();
            }
            else
            {
                connectionString = customConnectionString;
            }
            dbConnection.ConnectionString = connectionString;
            dbConnection.Open();
            command.Connection = dbConnection;
            command.CommandType = System.Data.CommandType.Text;
            command.CommandText = sql;
            OleDbDataAdapter adapter;
            adapter = new OleDbDataAdapter(command);
            // The adapter names result sets Table, Table1, Table2 and so on, so index 0 maps to
            // Table and index n to Table followed by n. For tableNames {"Batch", "Instance"} the
            // mappings become Table to Batch and Table1 to Instance.
            for (int index = 0; index < tableNames.Length; index++)
            {
                adapter.TableMappings.Add("Table" + (index == 0 ? string.Empty : index.ToString()), tableNames[index]);
            }
            // Result sets beyond the length of tableNames keep their default adapter names.
            adapter.Fill(dataSet);
            if (dataSet != null)
            {
                Logger.TraceCaller(sql);
            }
            else
            {
                Logger.TraceCode(-99);
            }
        }
        catch (Exception ex)
        {
            Logger.TraceException(ex);
            Connect(ex.Message.ToString());
        }
        finally
        {
            if (dbConnection.State == System.Data.ConnectionState.Open)
            {
                dbConnection.Close();
            }
        }
    }
    /// <summary>
    /// Rewrites one batch inside a single ReadCommitted transaction. It flags the batch row and its
    /// existing instances, inserts instance rows, then segment and default-segment rows, and
    /// commits only if every statement succeeds. Returns 1 after commit. Returns 0 after any
    /// failure, with the transaction rolled back when one was started and the message stored. Only
    /// the first row of batchTable is read.
    /// </summary>
    public int SaveChangedTables(DataTable batchTable, DataTable instanceTable, DataTable recordTypeTable, DataTable segmentTable, DataTable defaultSegmentTable)
    {
        OleDbConnection dbConnection = new OleDbConnection();
        OleDbTransaction transaction = null;
        try
        {
            Connect(string.Empty);
            // AcceptChanges runs before any database work, so the row states of these tables are
            // reset even when the save later fails and rolls back. instanceTable and
            // recordTypeTable are left untouched. Only defaultSegmentTable may be null.
            if (defaultSegmentTable != null)
            {
                defaultSegmentTable.AcceptChanges();
            }
            // A null segmentTable or batchTable throws here, before any transaction exists, so the
            // catch finds nothing to roll back.
            segmentTable.AcceptChanges();
            batchTable.AcceptChanges();
            OleDbCommand command = new OleDbCommand();
            string connectionString = string.Empty;
            if (customConnectionString == string.Empty)
            {
                connectionString = DataPathResolver.GetDataDirectory();
            }
            else
            {
                connectionString = customConnectionString;
            }
            dbConnection.ConnectionString = connectionString;
            command.Connection = dbConnection;
            dbConnection.Open();
            // Every command on a connection with a pending transaction must carry that
            // transaction. One command object is therefore reused, and only its text and
            // parameters change.
            transaction = dbConnection.BeginTransaction(IsolationLevel.ReadCommitted);
            command.Transaction = transaction;
            // Rows[0] throws when batchTable is empty; the catch then rolls back and the method
            // returns 0.
            DataRow batchRow = batchTable.Rows[0];
            // The batch id is placed in the SQL text as a quoted literal. EscapeSqlLiteral doubles
            // single quotes, so a value such as it's becomes it''s inside the quotes.
            command.CommandText = @"UPDATE XT_BATCH SET PROCESS_STATUS=4 WHERE BATCH_ID='" + EscapeSqlLiteral(ValueConverter.bpf(batchRow["BATCH_ID"])) + @"'";
            command.ExecuteNonQuery();
            // Marks every existing instance of the batch with IS_DELETED=5 before the new rows are
            // inserted. Within this method, nothing later deletes or unmarks those rows.
            command.CommandText = @"UPDATE XT_INSTANCE SET IS_DELETED=5 WHERE BATCH_ID='" + EscapeSqlLiteral(ValueConverter.bpf(batchRow["BATCH_ID"])) + @"'";
            command.ExecuteNonQuery();
            // OLE DB text commands bind ? placeholders by position, not by name. The Add calls
            // below must stay in the same order as the column list; the names serve only to look
            // parameters up when values are assigned.
            command.CommandText = @"INSERT INTO XT_INSTANCE (INSTANCE_REF_ID, INSTANCE_NAME, ENTITY_TYPE_ID, BATCH_ID, NO_OF_CONTEXTS, ENTITY_REGISTER_DATA, DEI_DATA, VR_REFERENCE_ID, " +
                @"OWNER_COMPANY_ID, ENTITY_STD_SHORT_NAME, DEI_SHORT_NAME) VALUES (?,?,?,?,?,?,?,?,?,?,?)";
            command.Parameters.Clear();
            command.Parameters.Add(new OleDbParameter("INSTANCE_REF_ID", OleDbType.VarChar, 50));
            command.Parameters.Add(new OleDbParameter("INSTANCE_NAME", OleDbType.VarChar, 750));
            command.Parameters.Add(new OleDbParameter("ENTITY_TYPE_ID", OleDbType.VarChar, 255));
            command.Parameters.Add(new OleDbParameter("BATCH_ID", OleDbType.VarChar, 75));
            command.Parameters.Add(new OleDbParameter("NO_OF_CONTEXTS", OleDbType.Integer));
            command.Parameters.Add(new OleDbParameter("ENTITY_REGISTER_DATA", OleDbType.VarChar, 150));
            command.Parameters.Add(new OleDbParameter("DEI_DATA", OleDbType.LongVarWChar, 999999999));
            command.Parameters.Add(new OleDbParameter("VR_REFERENCE_ID", OleDbType.VarChar, 350));
            command.Parameters.Add(new OleDbParameter("OWNER_COMPANY_ID", OleDbType.VarChar, 75));
            command.Parameters.Add(new OleDbParameter("ENTITY_STD_SHORT_NAME", OleDbType.VarChar, 255));
            command.Parameters.Add(new OleDbParameter("DEI_SHORT_NAME", OleDbType.VarChar, 255));
            // Prepare needs an explicit size on every variable-length parameter, which is why each
            // VarChar and long-text parameter is given one. It runs once, and each row afterwards
            // only swaps values.
            command.Prepare();
            // Writes one XT_INSTANCE row for each pair of instance row and record type whose flag
            // column is set. With record types A and B, the flag columns are INSTANCE_REF_ID_A and
            // INSTANCE_REF_ID_B, and values come from INSTANCE_NAME_A, DEI_DATA_A and so on. One
            // instance row can therefore produce zero, one or two inserts.
            for (int instanceIndex = 0; instanceIndex < instanceTable.Rows.Count; instanceIndex++)
            {
                DataRow instanceRow = instanceTable.Rows[instanceIndex];
                for (int typeIndex = 0; typeIndex < recordTypeTable.Rows.Count; typeIndex++)
                {
                    string recordType = ValueConverter.bpf(recordTypeTable.Rows[typeIndex]["RECORD_TYPE"]);
                    if (ValueConverter.boy(instanceRow["INSTANCE_REF_ID_" + recordType]))
                    {
                        // The key is read from the record type's INSTANCE_NAME_ column. The
                        // BATCH_ID column receives the record type string, and OWNER_COMPANY_ID
                        // receives the BATCH_ID of the first batch row.
                        command.Parameters["INSTANCE_REF_ID"].Value = ValueConverter.bpf(instanceRow["INSTANCE_NAME_" + recordType]);
                        command.Parameters["INSTANCE_NAME"].Value = ValueConverter.bpf(instanceRow["INSTANCE_NAME"]);
                        command.Parameters["ENTITY_TYPE_ID"].Value = ValueConverter.bpf(instanceRow["ENTITY_TYPE_ID"]);
                        command.Parameters["BATCH_ID"].Value = recordType;
                        command.Parameters["NO_OF_CONTEXTS"].Value = ValueConverter.bpc(instanceRow["NUMBER_OF_CONTEXTS"]);
                        command.Parameters["ENTITY_REGISTER_DATA"].Value = ValueConverter.bpf(instanceRow["ENTITY_REGISTER_DATA"]);
                        // When ReportBuilder.IsFlagKind accepts the IS_BENCHMARK value, DEI_DATA
                        // comes from DEI_DATA_ plus the record type; otherwise it comes from
                        // DEI_DATA_ELEMENT_ plus the record type.
                        command.Parameters["DEI_DATA"].Value = (ReportBuilder.IsFlagKind(ValueConverter.bpf(instanceRow["IS_BENCHMARK"])) ? ValueConverter.bpf(instanceRow["DEI_DATA_" + recordType]) : ValueConverter.bpf(instanceRow["DEI_DATA_ELEMENT_" + recordType]));
                        command.Parameters["VR_REFERENCE_ID"].Value = ValueConverter.bpf(instanceRow["VR_REFERENCE_ID"]);
                        command.Parameters["OWNER_COMPANY_ID"].Value = ValueConverter.bpf(batchRow["BATCH_ID"]);
                        command.Parameters["ENTITY_STD_SHORT_NAME"].Value = ValueConverter.bpf(instanceRow["ENTITY_STD_SHORT_NAME"]);
                        command.Parameters["DEI_SHORT_NAME"].Value = ValueConverter.bpf(instanceRow["DEI_SHORT_NAME"]);
                        try
                        {
                            // A failed insert leaves the loop and reaches the outer catch. That
                            // catch rolls back everything done so far, including the two UPDATE
                            // statements above.
                            command.ExecuteNonQuery();
                        }
                        catch
                        {
                            throw;
                        }
                    }
                }
            }
            // Because binding is positional, the parameter named OWNER_COMPANY_ID fills the
            // BATCH_ID column, ENTITY_TYPE_ID fills ENTITY_IDENTIFIER, and VR_REFERENCE_ID fills
            // ENTITY_SCHEMA_REF.
            command.CommandText = @"INSERT INTO DT_SEGMENT (INSTANCE_REF_ID, ENTITY_REF_ID, BATCH_ID, SEGMENT_DATA, DIMENSION_NAME, DIMENSION_ORDER, ENTITY_IDENTIFIER, ENTITY_SCHEMA_REF, " +
                "IS_DEFAULT, RECORD_TYPE) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
            command.Parameters.Clear();
            command.Parameters.Add(new OleDbParameter("INSTANCE_REF_ID", OleDbType.VarChar, 50));
            command.Parameters.Add(new OleDbParameter("ENTITY_REF_ID", OleDbType.VarChar, 50));
            command.Parameters.Add(new OleDbParameter("OWNER_COMPANY_ID", OleDbType.VarChar, 50));
            command.Parameters.Add(new OleDbParameter("SEGMENT_DATA", OleDbType.LongVarChar, 999999999));
            command.Parameters.Add(new OleDbParameter("DIMENSION_NAME", OleDbType.VarChar, 255));
            command.Parameters.Add(new OleDbParameter("DIMENSION_ORDER", OleDbType.Integer));
            command.Parameters.Add(new OleDbParameter("ENTITY_TYPE_ID", OleDbType.VarChar, 255));
            command.Parameters.Add(new OleDbParameter("VR_REFERENCE_ID", OleDbType.VarChar, 255));
            command.Parameters.Add(new OleDbParameter("IS_DEFAULT", OleDbType.Integer, 1));
            command.Parameters.Add(new OleDbParameter("RECORD_TYPE", OleDbType.VarChar, 50));
            command.Prepare();
            // Rows for which ValueConverter.bow returns true on SEGMENT_DATA are skipped. All
            // others are inserted with IS_DEFAULT 0 and their own DIMENSION_ORDER.
            for (int segmentIndex = 0; segmentIndex < segmentTable.Rows.Count; segmentIndex++)
            {
                DataRow segmentRow = segmentTable.Rows[segmentIndex];
                if (!ValueConverter.bow(segmentRow["SEGMENT_DATA"]))
                {
                    command.Parameters["INSTANCE_REF_ID"].Value = ValueConverter.bpf(segmentRow["INSTANCE_REF_ID"]);
                    command.Parameters["ENTITY_REF_ID"].Value = ValueConverter.bpf(segmentRow["ENTITY_REF_ID"]);
                    command.Parameters["OWNER_COMPANY_ID"].Value = ValueConverter.bpf(batchRow["BATCH_ID"]);
                    command.Parameters["SEGMENT_DATA"].Value = ValueConverter.bpf(segmentRow["SEGMENT_DATA"]);
                    command.Parameters["DIMENSION_NAME"].Value = ValueConverter.bpf(segmentRow["DIMENSION_NAME"]);
                    command.Parameters["DIMENSION_ORDER"].Value = ValueConverter.bpc(segmentRow["DIMENSION_ORDER"]);
                    command.Parameters["ENTITY_TYPE_ID"].Value = ValueConverter.bpf(segmentRow["ENTITY_TYPE_ID"]);
                    command.Parameters["VR_REFERENCE_ID"].Value = ValueConverter.bpf(segmentRow["VR_REFERENCE_ID"]);
                    command.Parameters["IS_DEFAULT"].Value = 0;
                    command.Parameters["RECORD_TYPE"].Value = ValueConverter.bpf(segmentRow["RECORD_TYPE"]);
                    command.ExecuteNonQuery();
                }
            }
            // Default segments are optional. Each one is written with IS_DEFAULT 1,
            // DIMENSION_ORDER 0 and nulls in the ENTITY_REF_ID, ENTITY_IDENTIFIER,
            // ENTITY_SCHEMA_REF and RECORD_TYPE columns.
            if (defaultSegmentTable != null)
            {
                for (int defaultIndex = 0; defaultIndex < defaultSegmentTable.Rows.Count; defaultIndex++)
                {
                    DataRow defaultRow = defaultSegmentTable.Rows[defaultIndex];
                    if (!ValueConverter.bow(defaultRow["SEGMENT_DATA"]))
                    {
                        command.Parameters["INSTANCE_REF_ID"].Value = ValueConverter.bpf(defaultRow["INSTANCE_REF_ID"]);
                        command.Parameters["ENTITY_REF_ID"].Value = System.DBNull.Value;
                        command.Parameters["OWNER_COMPANY_ID"].Value = ValueConverter.bpf(batchRow["BATCH_ID"]);
                        command.Parameters["SEGMENT_DATA"].Value = ValueConverter.bpf(defaultRow["SEGMENT_DATA"]);
                        command.Parameters["DIMENSION_NAME"].Value = ValueConverter.bpf(defaultRow["DIMENSION_NAME"]);
                        command.Parameters["DIMENSION_ORDER"].Value = 0;
                        command.Parameters["ENTITY_TYPE_ID"].Value = System.DBNull.Value;
                        command.Parameters["VR_REFERENCE_ID"].Value = System.DBNull.Value;
                        command.Parameters["IS_DEFAULT"].Value = 1;
                        command.Parameters["RECORD_TYPE"].Value = System.DBNull.Value;
                        command.ExecuteNonQuery();
                    }
                }
            }
            // Commit happens only after all three loops have finished. The Close here and the one
            // in finally both run on success, and the second is wrapped so it cannot throw.
            transaction.Commit();
            dbConnection.Close();
            return 1;
        }
        catch (Exception ex)
        {
            Connect(ex.Message);
            // Rollback is attempted only when the transaction was started and is still tied to a
            // connection; a failure before BeginTransaction has nothing to undo.
            if (transaction != null && transaction.Connection != null)
            {
                transaction.Rollback();
            }
        }
        finally
        {
            // Close is wrapped in an empty catch so cleanup cannot replace the return value with
            // an exception.
            try
            {
                dbConnection.Close();
            }
            catch
            {
            }
        }
        // Reached only after a failure, because the success path returns 1 inside the try.
        return 0;
    }
    /// <summary>
    /// Merges a batch into the database without a transaction, so each statement takes effect as it
    /// runs and a failure partway leaves earlier changes in place. It soft-deletes rows according
    /// to options, then upserts instance rows by trying an UPDATE and inserting only when no row
    /// matched. Context-entity detail rows and segment rows are handled the same way, each stage
    /// followed by a DELETE for the batch. Returns 1, -199 or 0.
    /// </summary>
    public int SaveTables(DataTable batchTable, DataTable instanceTable, DataTable instanceDetailTable, DataTable recordTypeTable, DataTable segmentTable, DataTable defaultSegmentTable, Hashtable options)
    {
        OleDbConnection dbConnection = new OleDbConnection();
        try
        {
            Connect(string.Empty);
            // As in SaveChangedTables, row states are reset before any database work, so they stay
            // accepted even if the save fails.
            if (defaultSegmentTable != null)
            {
                defaultSegmentTable.AcceptChanges();
            }
            segmentTable.AcceptChanges();
            batchTable.AcceptChanges();
            OleDbCommand insertCommand = new OleDbCommand();
            OleDbCommand updateCommand = new OleDbCommand();
            string connectionString = string.Empty;
            if (customConnectionString == string.Empty)
            {
                connectionString = DataPathResolver.GetDataDirectory();
            }
            else
            {
                connectionString = customConnectionString;
            }
            dbConnection.ConnectionString = connectionString;
            insertCommand.Connection = dbConnection;
            updateCommand.Connection = dbConnection;
            dbConnection.Open();
            // Only the first batch row is read. An empty batchTable throws here, and the method
            // returns 0.
            DataRow batchRow = batchTable.Rows[0];
            // Both flags start true. With null options, the batch's instances and context entities
            // are soft-deleted and the StringTable statement keyed only by batch id also runs.
            bool deleteAllInstances = true;
            bool isDemoCompany = true;
            if (options != null)
            {
                ValueConverter.boy(options["IS_INCREMENTAL"]);
            }
            // The parent batch id is escaped once here. When it is non-empty, each soft-delete
            // below is narrowed with AND PARENT_BATCH_ID= and the quoted id.
            string parentBatchId = options != null ? EscapeSqlLiteral(ValueConverter.bpf(options["PARENT_BATCH_ID"])) : string.Empty;
            string demoInstanceIds = string.Empty;
            if (options != null)
            {
                // With options present, the value ValueConverter.boy gives for IS_DEMO_COMPANY
                // replaces the default of true.
                isDemoCompany = ValueConverter.boy(options["IS_DEMO_COMPANY"]);
                // Only the presence of the key matters for deleteAllInstances; even an empty id
                // list switches it off.
                if (options.ContainsKey("DEMO_INSTANCE_REF_IDS"))
                {
                    deleteAllInstances = false;
                    // Escaping runs before quoting, so quotes inside ids are doubled while the
                    // added ones are not. For I1,I2, the trim gives I1,I2, the replace gives
                    // I1','I2, and wrapping yields 'I1','I2'. An empty entry becomes two quote
                    // characters.
                    demoInstanceIds = EscapeSqlLiteral(ValueConverter.bpf(options["DEMO_INSTANCE_REF_IDS"]));
                    demoInstanceIds = @"'" + demoInstanceIds.Trim(',').Replace(@",", @"','") + @"'";
                }
            }
            // Instance rows of the batch are marked IS_DELETED=5 only for a demo company. The
            // upsert loop below resets IS_DELETED to 0 on every row it updates, and the DELETE
            // after that loop removes rows still marked.
            if (isDemoCompany)
            {
                updateCommand.CommandText = @"UPDATE XT_INSTANCE SET IS_DELETED=5 WHERE BATCH_ID='" + EscapeSqlLiteral(ValueConverter.bpf(batchRow["BATCH_ID"])) + @"'" + (parentBatchId != string.Empty ? @" AND PARENT_BATCH_ID='" + parentBatchId + @"'" : string.Empty);
                updateCommand.ExecuteNonQuery();
            }
            // Context entities of the batch are soft-deleted in every case except a non-demo
            // company whose options list specific instance ids.
            if (isDemoCompany || deleteAllInstances)
            {
                updateCommand.CommandText = @"UPDATE DT_CONTEXT_ENTITY SET IS_DELETED=5 WHERE BATCH_ID='" + EscapeSqlLiteral(ValueConverter.bpf(batchRow["BATCH_ID"])) + @"'" + (parentBatchId != string.Empty ? @" AND PARENT_BATCH_ID='" + parentBatchId + @"'" : string.Empty);
                updateCommand.ExecuteNonQuery();
            }
            if (isDemoCompany)
            {
                // Runs only for a demo company with no instance list. The statement is a
                // StringTable.ku fragment followed by the escaped batch id and a closing quote.
                if (deleteAllInstances)
                {
                    insertCommand.CommandText = StringTable.ku(2103634045) + EscapeSqlLiteral(ValueConverter.bpf(batchRow["BATCH_ID"])) + @"'";
                    insertCommand.ExecuteNonQuery();
                }
            }
            // Trimming quotes and spaces turns the empty-list form of two quotes back into an
            // empty string. These four statements therefore run only when at least one non-blank
            // id was supplied.
            if (demoInstanceIds.Trim('\'', ' ') != string.Empty)
            {
                // Each statement is assembled from StringTable.ku fragments, the quoted id list
                // and the escaped batch id. The two sent through updateCommand also get the parent
                // batch filter when one is set.
                insertCommand.CommandText = StringTable.ku(2103634061) + demoInstanceIds + StringTable.ku(2103634748) + EscapeSqlLiteral(ValueConverter.bpf(batchRow["BATCH_ID"])) + StringTable.ku(2103634798) + EscapeSqlLiteral(ValueConverter.bpf(batchRow["BATCH_ID"])) + "'";
                insertCommand.ExecuteNonQuery();
                insertCommand.CommandText = StringTable.ku(2103634772) + demoInstanceIds + StringTable.ku(2103634470) + EscapeSqlLiteral(ValueConverter.bpf(batchRow["BATCH_ID"])) + "'";
                insertCommand.ExecuteNonQuery();
                updateCommand.CommandText = StringTable.ku(2103634444) + demoInstanceIds + StringTable.ku(2103634748) + EscapeSqlLiteral(ValueConverter.bpf(batchRow["BATCH_ID"])) + "'" + (parentBatchId != string.Empty ? " AND PARENT_BATCH_ID='" + parentBatchId + "'" : string.Empty);
                updateCommand.ExecuteNonQuery();
                updateCommand.CommandText = StringTable.ku(2103634500) + demoInstanceIds + StringTable.ku(2103634575) + EscapeSqlLiteral(ValueConverter.bpf(batchRow["BATCH_ID"])) + "'" + (parentBatchId != string.Empty ? " AND PARENT_BATCH_ID='" + parentBatchId + "'" : string.Empty);
                updateCommand.ExecuteNonQuery();
            }
            // This UPDATE revives a matching instance with IS_DELETED=0 and fresh values, and the
            // INSERT below is used only when it matched no row. Parameter order follows the three
            // SET placeholders and then the WHERE placeholder.
            updateCommand.CommandText = @"UPDATE XT_INSTANCE SET NO_OF_CONTEXTS=?, ENTITY_REGISTER_DATA=?, DEI_DATA=?, IS_DELETED=0 WHERE INSTANCE_REF_ID=?";
            updateCommand.Parameters.Clear();
            updateCommand.Parameters.Add(new OleDbParameter("NO_OF_CONTEXTS", OleDbType.Integer));
            updateCommand.Parameters.Add(new OleDbParameter("ENTITY_REGISTER_DATA", OleDbType.VarChar, 150));
            updateCommand.Parameters.Add(new OleDbParameter("DEI_DATA", OleDbType.LongVarWChar, 999999999));
            updateCommand.Parameters.Add(new OleDbParameter("INSTANCE_REF_ID", OleDbType.VarChar, 50));
            updateCommand.Prepare();
            insertCommand.CommandText = @"INSERT INTO XT_INSTANCE (INSTANCE_REF_ID, INSTANCE_NAME, ENTITY_TYPE_ID, BATCH_ID, NO_OF_CONTEXTS, ENTITY_REGISTER_DATA, DEI_DATA, VR_REFERENCE_ID, " +
                @"OWNER_COMPANY_ID, ENTITY_STD_SHORT_NAME, DEI_SHORT_NAME) VALUES (?,?,?,?,?,?,?,?,?,?,?)";
            insertCommand.Parameters.Clear();
            insertCommand.Parameters.Add(new OleDbParameter("INSTANCE_REF_ID", OleDbType.VarChar, 50));
            insertCommand.Parameters.Add(new OleDbParameter("INSTANCE_NAME", OleDbType.VarChar, 750));
            insertCommand.Parameters.Add(new OleDbParameter("ENTITY_TYPE_ID", OleDbType.VarChar, 255));
            insertCommand.Parameters.Add(new OleDbParameter("BATCH_ID", OleDbType.VarChar, 75));
            insertCommand.Parameters.Add(new OleDbParameter("NO_OF_CONTEXTS", OleDbType.Integer));
            insertCommand.Parameters.Add(new OleDbParameter("ENTITY_REGISTER_DATA", OleDbType.VarChar, 150));
            insertCommand.Parameters.Add(new OleDbParameter("DEI_DATA", OleDbType.LongVarWChar, 999999999));
            insertCommand.Parameters.Add(new OleDbParameter("VR_REFERENCE_ID", OleDbType.VarChar, 350));
            insertCommand.Parameters.Add(new OleDbParameter("OWNER_COMPANY_ID", OleDbType.VarChar, 75));
            insertCommand.Parameters.Add(new OleDbParameter("ENTITY_STD_SHORT_NAME", OleDbType.VarChar, 255));
            insertCommand.Parameters.Add(new OleDbParameter("DEI_SHORT_NAME", OleDbType.VarChar, 255));
            insertCommand.Prepare();
            // Uses the same instance-by-record-type walk as SaveChangedTables. For each flagged
            // pair both commands receive values, and both take their key from the record type's
            // INSTANCE_NAME_ column.
            for (int instanceIndex = 0; instanceIndex < instanceTable.Rows.Count; instanceIndex++)
            {
                DataRow instanceRow = instanceTable.Rows[instanceIndex];
                for (int typeIndex = 0; typeIndex < recordTypeTable.Rows.Count; typeIndex++)
                {
                    string recordType = ValueConverter.bpf(recordTypeTable.Rows[typeIndex]["RECORD_TYPE"]);
                    if (ValueConverter.boy(instanceRow["INSTANCE_REF_ID_" + recordType]))
                    {
                        updateCommand.Parameters["NO_OF_CONTEXTS"].Value = ValueConverter.bpc(instanceRow["NUMBER_OF_CONTEXTS"]);
                        updateCommand.Parameters["ENTITY_REGISTER_DATA"].Value = ValueConverter.bpf(instanceRow["ENTITY_REGISTER_DATA"]);
                        updateCommand.Parameters["DEI_DATA"].Value = (ReportBuilder.IsFlagKind(ValueConverter.bpf(instanceRow["IS_BENCHMARK"])) ? ValueConverter.bpf(instanceRow["DEI_DATA_" + recordType]) : ValueConverter.bpf(instanceRow["DEI_DATA_ELEMENT_" + recordType]));
                        updateCommand.Parameters["INSTANCE_REF_ID"].Value = ValueConverter.bpf(instanceRow["INSTANCE_NAME_" + recordType]);
                        insertCommand.Parameters["INSTANCE_REF_ID"].Value = ValueConverter.bpf(instanceRow["INSTANCE_NAME_" + recordType]);
                        insertCommand.Parameters["INSTANCE_NAME"].Value = ValueConverter.bpf(instanceRow["INSTANCE_NAME"]);
                        insertCommand.Parameters["ENTITY_TYPE_ID"].Value = ValueConverter.bpf(instanceRow["ENTITY_TYPE_ID"]);
                        insertCommand.Parameters["BATCH_ID"].Value = recordType;
                        insertCommand.Parameters["NO_OF_CONTEXTS"].Value = ValueConverter.bpc(instanceRow["NUMBER_OF_CONTEXTS"]);
                        insertCommand.Parameters["ENTITY_REGISTER_DATA"].Value = ValueConverter.bpf(instanceRow["ENTITY_REGISTER_DATA"]);
                        insertCommand.Parameters["DEI_DATA"].Value = (ReportBuilder.IsFlagKind(ValueConverter.bpf(instanceRow["IS_BENCHMARK"])) ? ValueConverter.bpf(instanceRow["DEI_DATA_" + recordType]) : ValueConverter.bpf(instanceRow["DEI_DATA_ELEMENT_" + recordType]));
                        insertCommand.Parameters["VR_REFERENCE_ID"].Value = ValueConverter.bpf(instanceRow["VR_REFERENCE_ID"]);
                        insertCommand.Parameters["OWNER_COMPANY_ID"].Value = ValueConverter.bpf(batchRow["BATCH_ID"]);
                        insertCommand.Parameters["ENTITY_STD_SHORT_NAME"].Value = ValueConverter.bpf(instanceRow["ENTITY_STD_SHORT_NAME"]);
                        insertCommand.Parameters["DEI_SHORT_NAME"].Value = ValueConverter.bpf(instanceRow["DEI_SHORT_NAME"]);
                        try
                        {
                            // ExecuteNonQuery returns the number of rows the UPDATE changed; 0
                            // means no instance with that key exists, so it is inserted. Any
                            // exception for this pair is discarded and the loop moves on.
                            int updated = updateCommand.ExecuteNonQuery();
                            if (updated <= 0)
                            {
                                insertCommand.ExecuteNonQuery();
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            updateCommand.Parameters.Clear();
            // Removes the batch's instances still marked IS_DELETED=5. It must follow the loop,
            // because the loop's UPDATE is what clears the mark on instances that are kept.
            updateCommand.CommandText = @"DELETE FROM XT_INSTANCE WHERE BATCH_ID = '" + EscapeSqlLiteral(ValueConverter.bpf(batchRow["BATCH_ID"])) + @"' AND IS_DELETED=5";
            updateCommand.ExecuteNonQuery();
            updateCommand.CommandText = @"INSERT INTO DT_CONTEXT_ENTITY (ENTITY_REF_ID, INSTANCE_REF_ID, CONTEXT_ENTITY_ID, TYPE, BATCH_ID, IS_SEGMENT, IS_DELETED) " +
                @"VALUES (?, ?, ?, ?, ?, ?, ?)";
            updateCommand.Parameters.Clear();
            updateCommand.Parameters.Add(new OleDbParameter("NO_OF_CONTEXTS", OleDbType.Integer));
            updateCommand.Parameters.Add(new OleDbParameter("ENTITY_REGISTER_DATA", OleDbType.VarChar, 150));
            updateCommand.Parameters.Add(new OleDbParameter("DEI_DATA", OleDbType.LongVarWChar, 999999999));
            updateCommand.Parameters.Add(new OleDbParameter("INSTANCE_NAME", OleDbType.VarChar, 750));
            updateCommand.Parameters.Add(new OleDbParameter("INSTANCE_REF_ID", OleDbType.VarChar, 50));
            updateCommand.Prepare();
            insertCommand.Parameters.Clear();
            insertCommand.CommandText = @"INSERT INTO DT_CONTEXT_ENTITY (ENTITY_REF_ID, INSTANCE_REF_ID, CONTEXT_ENTITY_ID, TYPE, BATCH_ID, IS_SEGMENT, IS_DELETED, PARENT_INSTANCE_REF_ID, PARENT_BATCH_ID) " +
                @"VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?)";
            insertCommand.Parameters.Clear();
            insertCommand.Parameters.Add(new OleDbParameter("INSTANCE_REF_ID", OleDbType.VarChar, 50));
            insertCommand.Parameters.Add(new OleDbParameter("INSTANCE_NAME", OleDbType.VarChar, 750));
            insertCommand.Parameters.Add(new OleDbParameter("ENTITY_TYPE_ID", OleDbType.VarChar, 255));
            insertCommand.Parameters.Add(new OleDbParameter("INSTANCE_IDENTIFIER", OleDbType.VarChar, 255));
            insertCommand.Parameters.Add(new OleDbParameter("BATCH_ID", OleDbType.VarChar, 75));
            insertCommand.Parameters.Add(new OleDbParameter("NO_OF_CONTEXTS", OleDbType.Integer));
            insertCommand.Parameters.Add(new OleDbParameter("ENTITY_REGISTER_DATA", OleDbType.VarChar, 150));
            insertCommand.Parameters.Add(new OleDbParameter("DEI_DATA", OleDbType.LongVarWChar, 999999999));
            insertCommand.Parameters.Add(new OleDbParameter("SCENARIO_ID", OleDbType.Integer));
            insertCommand.Parameters.Add(new OleDbParameter("OWNER_COMPANY_ID", OleDbType.VarChar, 75));
            insertCommand.Parameters.Add(new OleDbParameter(StringTable.ku(2103637233), OleDbType.VarChar, 255));
            insertCommand.Parameters.Add(new OleDbParameter(StringTable.ku(2103637185), OleDbType.VarChar, 255));
            insertCommand.Parameters.Add(new OleDbParameter(StringTable.ku(2103637202), OleDbType.VarChar, 255));
            insertCommand.Prepare();
            // For each detail row, the UPDATE runs first. The INSERT runs only when the UPDATE
            // changed no rows and IS_CONVERSION_BENCHMARK is not set. Exceptions for a row are
            // discarded.
            for (int detailIndex = 0; detailIndex < instanceDetailTable.Rows.Count; detailIndex++)
            {
                DataRow detailRow = instanceDetailTable.Rows[detailIndex];
                updateCommand.Parameters["NO_OF_CONTEXTS"].Value = ValueConverter.bpc(detailRow["NUMBER_OF_CONTEXTS"]);
                updateCommand.Parameters["ENTITY_REGISTER_DATA"].Value = ValueConverter.bpf(detailRow["ENTITY_REGISTER_DATA"]);
                // A conversion benchmark row sends DEI_DATA as null to the UPDATE and is never
                // inserted by this loop.
                if (ValueConverter.boy(detailRow["IS_CONVERSION_BENCHMARK"]))
                {
                    updateCommand.Parameters["DEI_DATA"].Value = System.DBNull.Value;
                }
                else
                {
                    updateCommand.Parameters["DEI_DATA"].Value = ValueConverter.bpf(detailRow["DEI_DATA"]);
                }
                updateCommand.Parameters["INSTANCE_REF_ID"].Value = ValueConverter.bpf(detailRow["INSTANCE_REF_ID"]);
                updateCommand.Parameters["INSTANCE_NAME"].Value = ValueConverter.bpf(detailRow["INSTANCE_NAME"]);
                insertCommand.Parameters["INSTANCE_REF_ID"].Value = ValueConverter.bpf(detailRow["INSTANCE_REF_ID"]);
                insertCommand.Parameters["ENTITY_TYPE_ID"].Value = ValueConverter.bpf(detailRow["ENTITY_TYPE_ID"]);
                insertCommand.Parameters["INSTANCE_IDENTIFIER"].Value = ValueConverter.bpf(detailRow["INSTANCE_IDENTIFIER"]);
                insertCommand.Parameters["BATCH_ID"].Value = ValueConverter.bpf(detailRow["BATCH_ID"]);
                insertCommand.Parameters["NO_OF_CONTEXTS"].Value = ValueConverter.bpc(detailRow["NUMBER_OF_CONTEXTS"]);
                insertCommand.Parameters["SCENARIO_ID"].Value = ValueConverter.bpc(detailRow["SCENARIO_ID"]);
                insertCommand.Parameters["ENTITY_REGISTER_DATA"].Value = ValueConverter.bpf(detailRow["ENTITY_REGISTER_DATA"]);
                insertCommand.Parameters["DEI_DATA"].Value = ValueConverter.bpf(detailRow["DEI_DATA"]);
                insertCommand.Parameters["OWNER_COMPANY_ID"].Value = ValueConverter.bpf(batchRow["BATCH_ID"]);
                insertCommand.Parameters["INSTANCE_NAME"].Value = ValueConverter.bpf(detailRow["INSTANCE_NAME"]);
                insertCommand.Parameters[StringTable.ku(2103637233)].Value = ValueConverter.bpf(detailRow[StringTable.ku(2103637233)]);
                insertCommand.Parameters[StringTable.ku(2103637185)].Value = ValueConverter.bpf(detailRow[StringTable.ku(2103637185)]);
                insertCommand.Parameters[StringTable.ku(2103637202)].Value = ValueConverter.bpf(detailRow[StringTable.ku(2103637202)]);
                try
                {
                    int updated = updateCommand.ExecuteNonQuery();
                    if (updated <= 0 && !ValueConverter.boy(detailRow["IS_CONVERSION_BENCHMARK"]))
                    {
                        insertCommand.ExecuteNonQuery();
                    }
                }
                catch
                {
                }
            }
            // The DELETE below has no placeholders, so the parameter list is emptied before it
            // runs.
            updateCommand.Parameters.Clear();
            updateCommand.CommandText = @"DELETE FROM DT_CONTEXT_ENTITY WHERE BATCH_ID = '" + EscapeSqlLiteral(ValueConverter.bpf(batchRow["BATCH_ID"])) + @"'";
            updateCommand.ExecuteNonQuery();
            updateCommand.CommandText = @"INSERT INTO DT_SEGMENT (SEGMENT_DATA, DIMENSION_NAME, ENTITY_REF_ID, INSTANCE_REF_ID, BATCH_ID, DIMENSION_ORDER, ENTITY_IDENTIFIER, ENTITY_SCHEMA_REF, " +
                "IS_DEFAULT, RECORD_TYPE, IS_DELETED) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
            updateCommand.Parameters.Clear();
            updateCommand.Parameters.Add(new OleDbParameter("SEGMENT_DATA", OleDbType.LongVarChar, 999999999));
            updateCommand.Parameters.Add(new OleDbParameter("DIMENSION_NAME", OleDbType.VarChar, 255));
            updateCommand.Parameters.Add(new OleDbParameter("INSTANCE_REF_ID", OleDbType.VarChar, 50));
            updateCommand.Prepare();
            // This insert uses the same positional layout as the segment insert in
            // SaveChangedTables: OWNER_COMPANY_ID fills BATCH_ID, ENTITY_TYPE_ID fills
            // ENTITY_IDENTIFIER and VR_REFERENCE_ID fills ENTITY_SCHEMA_REF.
            insertCommand.CommandText = @"INSERT INTO DT_SEGMENT (INSTANCE_REF_ID, ENTITY_REF_ID, BATCH_ID, SEGMENT_DATA, DIMENSION_NAME, DIMENSION_ORDER, ENTITY_IDENTIFIER, ENTITY_SCHEMA_REF, " +
                "IS_DEFAULT, RECORD_TYPE) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
            insertCommand.Parameters.Clear();
            insertCommand.Parameters.Add(new OleDbParameter("INSTANCE_REF_ID", OleDbType.VarChar, 50));
            insertCommand.Parameters.Add(new OleDbParameter("ENTITY_REF_ID", OleDbType.VarChar, 50));
            insertCommand.Parameters.Add(new OleDbParameter("OWNER_COMPANY_ID", OleDbType.VarChar, 50));
            insertCommand.Parameters.Add(new OleDbParameter("SEGMENT_DATA", OleDbType.LongVarChar, 999999999));
            insertCommand.Parameters.Add(new OleDbParameter("DIMENSION_NAME", OleDbType.VarChar, 255));
            insertCommand.Parameters.Add(new OleDbParameter("DIMENSION_ORDER", OleDbType.Integer));
            insertCommand.Parameters.Add(new OleDbParameter("ENTITY_TYPE_ID", OleDbType.VarChar, 255));
            insertCommand.Parameters.Add(new OleDbParameter("VR_REFERENCE_ID", OleDbType.VarChar, 255));
            insertCommand.Parameters.Add(new OleDbParameter("IS_DEFAULT", OleDbType.Integer, 1));
            insertCommand.Parameters.Add(new OleDbParameter("RECORD_TYPE", OleDbType.VarChar, 50));
            insertCommand.Prepare();
            // Each segment row with data is tried against updateCommand first and inserted when
            // that changed no rows. Rows for which ValueConverter.bow returns true on SEGMENT_DATA
            // are skipped, and exceptions for a row are discarded.
            for (int segmentIndex = 0; segmentIndex < segmentTable.Rows.Count; segmentIndex++)
            {
                DataRow segmentRow = segmentTable.Rows[segmentIndex];
                if (!ValueConverter.bow(segmentRow["SEGMENT_DATA"]))
                {
                    updateCommand.Parameters["SEGMENT_DATA"].Value = ValueConverter.bpf(segmentRow["SEGMENT_DATA"]);
                    updateCommand.Parameters["DIMENSION_NAME"].Value = ValueConverter.bpf(segmentRow["DIMENSION_NAME"]);
                    updateCommand.Parameters["INSTANCE_REF_ID"].Value = ValueConverter.bpf(segmentRow["INSTANCE_REF_ID"]);
                    insertCommand.Parameters["INSTANCE_REF_ID"].Value = ValueConverter.bpf(segmentRow["INSTANCE_REF_ID"]);
                    insertCommand.Parameters["ENTITY_REF_ID"].Value = ValueConverter.bpf(segmentRow["ENTITY_REF_ID"]);
                    insertCommand.Parameters["OWNER_COMPANY_ID"].Value = ValueConverter.bpf(batchRow["BATCH_ID"]);
                    insertCommand.Parameters["SEGMENT_DATA"].Value = ValueConverter.bpf(segmentRow["SEGMENT_DATA"]);
                    insertCommand.Parameters["DIMENSION_NAME"].Value = ValueConverter.bpf(segmentRow["DIMENSION_NAME"]);
                    insertCommand.Parameters["DIMENSION_ORDER"].Value = ValueConverter.bpc(segmentRow["DIMENSION_ORDER"]);
                    insertCommand.Parameters["ENTITY_TYPE_ID"].Value = ValueConverter.bpf(segmentRow["ENTITY_TYPE_ID"]);
                    insertCommand.Parameters["VR_REFERENCE_ID"].Value = ValueConverter.bpf(segmentRow["VR_REFERENCE_ID"]);
                    insertCommand.Parameters["IS_DEFAULT"].Value = 0;
                    insertCommand.Parameters["RECORD_TYPE"].Value = ValueConverter.bpf(segmentRow["RECORD_TYPE"]);
                    try
                    {
                        int updated = updateCommand.ExecuteNonQuery();
                        if (updated <= 0)
                        {
                            insertCommand.ExecuteNonQuery();
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // Default segments follow the same try-then-insert pattern. They use IS_DEFAULT 1,
            // DIMENSION_ORDER 0 and nulls for the entity, identifier, schema and record-type
            // columns.
            if (defaultSegmentTable != null)
            {
                for (int defaultIndex = 0; defaultIndex < defaultSegmentTable.Rows.Count; defaultIndex++)
                {
                    DataRow defaultRow = defaultSegmentTable.Rows[defaultIndex];
                    if (!ValueConverter.bow(defaultRow["SEGMENT_DATA"]))
                    {
                        updateCommand.Parameters["SEGMENT_DATA"].Value = ValueConverter.bpf(defaultRow["SEGMENT_DATA"]);
                        updateCommand.Parameters["DIMENSION_NAME"].Value = ValueConverter.bpf(defaultRow["DIMENSION_NAME"]);
                        updateCommand.Parameters["INSTANCE_REF_ID"].Value = ValueConverter.bpf(defaultRow["INSTANCE_REF_ID"]);
                        insertCommand.Parameters["INSTANCE_REF_ID"].Value = ValueConverter.bpf(defaultRow["INSTANCE_REF_ID"]);
                        insertCommand.Parameters["ENTITY_REF_ID"].Value = System.DBNull.Value;
                        insertCommand.Parameters["OWNER_COMPANY_ID"].Value = ValueConverter.bpf(batchRow["BATCH_ID"]);
                        insertCommand.Parameters["SEGMENT_DATA"].Value = ValueConverter.bpf(defaultRow["SEGMENT_DATA"]);
                        insertCommand.Parameters["DIMENSION_NAME"].Value = ValueConverter.bpf(defaultRow["DIMENSION_NAME"]);
                        insertCommand.Parameters["DIMENSION_ORDER"].Value = 0;
                        insertCommand.Parameters["ENTITY_TYPE_ID"].Value = System.DBNull.Value;
                        insertCommand.Parameters["VR_REFERENCE_ID"].Value = System.DBNull.Value;
                        insertCommand.Parameters["IS_DEFAULT"].Value = 1;
                        insertCommand.Parameters["RECORD_TYPE"].Value = System.DBNull.Value;
                        try
                        {
                            int updated = updateCommand.ExecuteNonQuery();
                            if (updated <= 0)
                            {
                                insertCommand.ExecuteNonQuery();
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            updateCommand.Parameters.Clear();
            updateCommand.CommandText = @"DELETE FROM DT_SEGMENT WHERE BATCH_ID = '" + EscapeSqlLiteral(ValueConverter.bpf(batchRow["BATCH_ID"])) + @"'";
            updateCommand.ExecuteNonQuery();
            // Success is reported once every stage has run, including when rows inside the upsert
            // loops failed and were discarded.
            return 1;
        }
        catch (Exception ex)
        {
            Connect(ex.Message);
            // The stored message is matched by substring. Text containing FOREIGN KEY or must be
            // unique yields -199; any other failure falls through to 0.
            if (GetConnectionString().Contains("FOREIGN KEY") || GetConnectionString().Contains("must be unique"))
            {
                return -199;
            }
        }
        finally
        {
            // Close is wrapped so a cleanup failure cannot replace the return value.
            try
            {
                dbConnection.Close();
            }
            catch
            {
            }
        }
        return 0;
    }
    /// <summary>
    /// Writes the rows of table into DT_CONTEXT_ENTITY for batchId after soft-deleting the existing
    /// ones, without a transaction. The first failing insert stops the loop and leaves the
    /// soft-delete and earlier inserts in place. The method then returns 0 with the message stored;
    /// a complete run returns 1.
    /// </summary>
    public int UpdateTable(DataTable table, string batchId, Hashtable options)
    {
        OleDbConnection dbConnection = new OleDbConnection();
        try
        {
            Connect(string.Empty);
            OleDbCommand command = new OleDbCommand();
            string connectionString = string.Empty;
            if (customConnectionString == string.Empty)
            {
                connectionString = DataPathResolver.GetDataDirectory();
            }
            else
            {
                connectionString = customConnectionString;
            }
            dbConnection.ConnectionString = connectionString;
            command.Connection = dbConnection;
            dbConnection.Open();
            bool deleteAllInstances = true;
            string demoInstanceIds = string.Empty;
            if (options != null)
            {
                ValueConverter.boy(options["IS_INCREMENTAL"]);
            }
            // When the escaped parent batch id is non-empty, it narrows the soft-delete with a
            // PARENT_BATCH_ID condition.
            string parentBatchId = options != null ? EscapeSqlLiteral(ValueConverter.bpf(options["PARENT_BATCH_ID"])) : string.Empty;
            // Supplying DEMO_INSTANCE_REF_IDS, even empty, switches from the whole-batch
            // soft-delete to a StringTable-built statement limited to the quoted id list. The list
            // is quoted the same way as in SaveTables.
            if (options != null && options.ContainsKey("DEMO_INSTANCE_REF_IDS"))
            {
                deleteAllInstances = false;
                demoInstanceIds = EscapeSqlLiteral(ValueConverter.bpf(options["DEMO_INSTANCE_REF_IDS"]));
                demoInstanceIds = @"'" + demoInstanceIds.Trim(',').Replace(@",", @"','") + @"'";
            }
            if (deleteAllInstances)
            {
                command.CommandText = @"UPDATE DT_CONTEXT_ENTITY SET IS_DELETED=5 WHERE BATCH_ID='" + EscapeSqlLiteral(batchId) + @"'" + (parentBatchId != string.Empty ? @" AND PARENT_BATCH_ID='" + parentBatchId + @"'" : string.Empty);
                command.ExecuteNonQuery();
            }
            else
            {
                command.CommandText = StringTable.ku(2103637618) + demoInstanceIds + StringTable.ku(2103634575) + EscapeSqlLiteral(batchId) + @"'" + (parentBatchId != string.Empty ? @" AND PARENT_BATCH_ID='" + parentBatchId + @"'" : string.Empty);
                command.ExecuteNonQuery();
            }
            // Apart from OWNER_COMPANY_ID and BATCH_ID, the column names come from StringTable.ku.
            // The same calls name the parameters and the columns read from each row, so all three
            // must stay in step. Placeholders bind by position in the order of the Add calls.
            command.CommandText = @"INSERT INTO DT_CONTEXT_ENTITY (OWNER_COMPANY_ID, " + StringTable.ku(2103637721) + ", " + StringTable.ku(2103636271) + ", " + StringTable.ku(2103636287) + ", " + StringTable.ku(2103637233) + ", BATCH_ID) " +
                @"VALUES (?, ?, ?, ?, ?, ?)";
            command.Parameters.Clear();
            command.Parameters.Add(new OleDbParameter("OWNER_COMPANY_ID", OleDbType.VarChar, 75));
            command.Parameters.Add(new OleDbParameter(StringTable.ku(2103637721), OleDbType.VarChar, 750));
            command.Parameters.Add(new OleDbParameter(StringTable.ku(2103636271), OleDbType.LongVarWChar, 999999999));
            command.Parameters.Add(new OleDbParameter(StringTable.ku(2103636287), OleDbType.VarChar, 750));
            command.Parameters.Add(new OleDbParameter(StringTable.ku(2103637233), OleDbType.VarChar, 750));
            command.Parameters.Add(new OleDbParameter("BATCH_ID", OleDbType.VarChar, 750));
            command.Prepare();
            for (int rowIndex = 0; rowIndex < table.Rows.Count; rowIndex++)
            {
                DataRow row = table.Rows[rowIndex];
                // OWNER_COMPANY_ID receives the batchId argument, while BATCH_ID is read from each
                // row.
                command.Parameters["OWNER_COMPANY_ID"].Value = batchId;
                command.Parameters[StringTable.ku(2103637721)].Value = ValueConverter.bpf(row[StringTable.ku(2103637721)]);
                command.Parameters[StringTable.ku(2103636271)].Value = ValueConverter.bpf(row[StringTable.ku(2103636271)]);
                command.Parameters[StringTable.ku(2103636287)].Value = ValueConverter.bpf(row[StringTable.ku(2103636287)]);
                command.Parameters[StringTable.ku(2103637233)].Value = ValueConverter.bpf(row[StringTable.ku(2103637233)]);
                command.Parameters["BATCH_ID"].Value = ValueConverter.bpf(row["BATCH_ID"]);
                try
                {
                    // A rethrown error ends the loop and reaches the outer catch.
                    command.ExecuteNonQuery();
                }
                catch
                {
                    throw;
                }
            }
            return 1;
        }
        catch (Exception ex)
        {
            Connect(ex.Message);
        }
        finally
        {
            try
            {
                dbConnection.Close();
            }
            catch
            {
            }
        }
        return 0;
    }
    /// <summary>
    /// Runs one non-query statement on a private connection and returns ExecuteNonQuery's count. An
    /// open failure and an execution failure both return -1, and so does a successful statement
    /// other than INSERT, UPDATE or DELETE. GetConnectionString, cleared at the start, tells these
    /// cases apart.
    /// </summary>
    public int ExecuteCommand(string sql)
    {
        Connect(string.Empty);
        Logger.TraceCaller(sql);
        OleDbConnection dbConnection = new OleDbConnection();
        OleDbCommand command = new OleDbCommand();
        string connectionString = string.Empty;
        if (customConnectionString == string.Empty)
        {
            connectionString = DataPathResolver.GetDataDirectory();
        }
        else
        {
            connectionString = customConnectionString;
        }
        dbConnection.ConnectionString = connectionString;
        command.Connection = dbConnection;
        command.CommandText = sql;
        // Open is tried on its own, so a connection failure returns -1 without reaching the
        // execute block.
        try
        {
            dbConnection.Open();
        }
        catch (Exception ex)
        {
            Connect(ex.Message);
            try
            {
                dbConnection.Close();
            }
            catch
            {
            }
            return -1;
        }
        int affected;
        try
        {
            affected = command.ExecuteNonQuery();
            Logger.TraceCode(affected);
            return affected;
        }
        catch (Exception ex)
        {
            Logger.TraceException(ex);
            Connect(ex.Message.ToString());
            return -1;
        }
        finally
        {
            if (dbConnection.State == System.Data.ConnectionState.Open)
            {
                dbConnection.Close();
            }
        }
    }
    /// <summary>
    /// Runs sql once inside a Serializable transaction, with one parameter per row of
    /// parameterTable. It commits on success and returns the affected-row count; on failure it
    /// rolls back and returns -1. Opening the connection and starting the transaction happen
    /// outside the try, so failures there reach the caller as exceptions.
    /// </summary>
    public int ExecuteTransactionalUpdate(string sql, DataTable parameterTable, string nameColumn, string valueColumn)
    {
        Connect(string.Empty);
        Logger.TraceCaller(sql);
        OleDbConnection dbConnection = new OleDbConnection();
        OleDbCommand command = new OleDbCommand();
        string connectionString = string.Empty;
        if (customConnectionString == string.Empty)
        {
            connectionString = DataPathResolver.GetDataDirectory();
        }
        else
        {
            connectionString = customConnectionString;
        }
        dbConnection.ConnectionString = connectionString;
        command.Connection = dbConnection;
        command.CommandText = sql;
        dbConnection.Open();
        OleDbTransaction transaction;
        transaction = dbConnection.BeginTransaction(IsolationLevel.Serializable);
        command.Transaction = transaction;
        try
        {
            int rowIndex;
            // Each row adds a parameter named by its nameColumn value and holding its valueColumn
            // value. OLE DB text commands bind these to the ? placeholders by position, so the
            // rows must be in placeholder order. An empty table adds no parameters.
            for (rowIndex = 0; rowIndex < parameterTable.Rows.Count; rowIndex++)
            {
                command.Parameters.AddWithValue(Convert.ToString(parameterTable.Rows[rowIndex][nameColumn]), parameterTable.Rows[rowIndex][valueColumn]);
            }
            int affected = command.ExecuteNonQuery();
            transaction.Commit();
            Logger.TraceCode(affected);
            return affected;
        }
        catch (Exception ex)
        {
            Logger.TraceException(ex);
            Connect(ex.Message.ToString());
            // The rollback undoes the statement. The close here or the one in finally shuts the
            // connection, whichever finds it still open.
            transaction.Rollback();
            if (transaction.Connection != null)
            {
                if (transaction.Connection.State != ConnectionState.Closed || transaction.Connection.State != ConnectionState.Broken)
                {
                    transaction.Connection.Close();
                }
            }
            return -1;
        }
        finally
        {
            if (dbConnection.State == System.Data.ConnectionState.Open)
            {
                dbConnection.Close();
            }
        }
    }
    /// <summary>
    /// Follows the same transactional flow as ExecuteTransactionalUpdate, but takes parameters from
    /// a flat array of alternating names and values.
    /// </summary>
    public int ExecuteWithParameters(string sql, object[] namesAndValues)
    {
        Connect(string.Empty);
        Logger.TraceCaller(sql);
        OleDbConnection dbConnection = new OleDbConnection();
        OleDbCommand command = new OleDbCommand();
        string connectionString = string.Empty;
        if (customConnectionString == string.Empty)
        {
            connectionString = DataPathResolver.GetDataDirectory();
        }
        else
        {
            connectionString = customConnectionString;
        }
        dbConnection.ConnectionString = connectionString;
        command.Connection = dbConnection;
        command.CommandText = sql;
        dbConnection.Open();
        OleDbTransaction transaction;
        transaction = dbConnection.BeginTransaction(IsolationLevel.Serializable);
        command.Transaction = transaction;
        try
        {
            int position = 0;
            int pairIndex;
            // Length / 2 pairs are read. {"p1", 5, "p2", "x"} adds p1 = 5 and p2 = "x". A trailing
            // odd element is ignored, so a five-element array also yields two parameters. Array
            // order is binding order.
            for (pairIndex = 0; pairIndex < namesAndValues.Length / 2; pairIndex++)
            {
                command.Parameters.AddWithValue(Convert.ToString(namesAndValues[position]), namesAndValues[position + 1]);
                position += 2;
            }
            int affected = command.ExecuteNonQuery();
            transaction.Commit();
            Logger.TraceCode(affected);
            return affected;
        }
        catch (Exception ex)
        {
            Logger.TraceException(ex);
            Connect(ex.Message.ToString());
            transaction.Rollback();
            if (transaction.Connection != null)
            {
                if (transaction.Connection.State != ConnectionState.Closed || transaction.Connection.State != ConnectionState.Broken)
                {
                    transaction.Connection.Close();
                }
            }
            return -1;
        }
        finally
        {
            if (dbConnection.State == System.Data.ConnectionState.Open)
            {
                dbConnection.Close();
            }
        }
    }
    /// <summary>
    /// Joins the first column of every row returned by sql into one string, optionally prefixing
    /// each value with its 1-based position in brackets. Any failure, including a null reader from
    /// ExecuteReader, is swallowed, and whatever was collected so far is returned. The finally
    /// block closes the shared connection the reader used.
    /// </summary>
    public string ConcatenateColumn(string sql, bool commaSeparated, bool numbered, string separator)
    {
        string result = string.Empty;
        int count = 0;
        OleDbDataReader reader = ExecuteReader(sql);
        try
        {
            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    count++;
                    // commaSeparated makes a comma the delimiter and ignores separator; continue
                    // skips the separator branch.
                    if (commaSeparated)
                    {
                        if (numbered)
                        {
                            result = result + @"[" + count + @"]" + reader[0].ToString() + @",";
                        }
                        else
                        {
                            result = result + reader[0].ToString() + @",";
                        }
                        continue;
                    }
                    if (numbered)
                    {
                        result = result + @"[" + count + @"]" + reader[0].ToString() + separator;
                    }
                    else
                    {
                        result = result + reader[0].ToString() + separator;
                    }
                }
            }
        }
        catch (Exception)
        {
        }
        finally
        {
            // The reader depends on the shared connection, so closing it here ends the reader's
            // use as well.
            CloseConnection();
        }
        // The trailing delimiter is cut only when the result is longer than one character. Values
        // a and b, numbered in comma mode, build [1]a,[2]b, and dropping one character gives
        // [1]a,[2]b. In separator mode with " | ", the last three characters are removed.
        if (result.Length > 1)
        {
            if (commaSeparated)
            {
                result = result.Substring(0, result.Length - 1);
            }
            else
            {
                result = result.Substring(0, result.Length - separator.Length);
            }
        }
        return result;
    }
    /// <summary>
    /// Calls a stored procedure inside a ReadCommitted transaction, declaring each parameter with
    /// the OleDbType stored under the same key in types. Returns ExecuteNonQuery's count, or -1
    /// after rolling back. Connection and transaction setup sit outside the try, so their failures
    /// propagate as exceptions.
    /// </summary>
    public int ExecuteStoredProcedure(HybridDictionary values, HybridDictionary types, string procedureName)
    {
        Logger.TraceCaller(procedureName);
        OleDbConnection dbConnection = new OleDbConnection();
        OleDbCommand command = new OleDbCommand();
        string connectionString = string.Empty;
        if (customConnectionString == string.Empty)
        {
            connectionString = DataPathResolver.GetDataDirectory();
        }
        else
        {
            connectionString = customConnectionString;
        }
        dbConnection.ConnectionString = connectionString;
        dbConnection.Open();
        command.Connection = dbConnection;
        command.CommandType = System.Data.CommandType.StoredProcedure;
        command.CommandText = procedureName;
        // The transaction wraps a single ExecuteNonQuery, so a rollback undoes whatever the
        // procedure changed before it failed.
        OleDbTransaction transaction = dbConnection.BeginTransaction(IsolationLevel.ReadCommitted);
        command.Transaction = transaction;
        try
        {
            // Every key in values needs an entry in types; a missing one makes the cast of null to
            // OleDbType throw, which is caught as a failure. Null values are sent as DBNull.
            // Parameters are added in the dictionary's enumeration order, which is the order OLE
            // DB binds them in.
            foreach (DictionaryEntry entry in values)
            {
                if (entry.Value != null)
                {
                    command.Parameters.Add(entry.Key.ToString(), (OleDbType)types[entry.Key.ToString()]);
                    command.Parameters[entry.Key.ToString()].Value = entry.Value;
                }
                else
                {
                    command.Parameters.Add(entry.Key.ToString(), (OleDbType)types[entry.Key.ToString()]);
                    command.Parameters[entry.Key.ToString()].Value = System.DBNull.Value;
                }
            }
            int affected = command.ExecuteNonQuery();
            transaction.Commit();
            Logger.TraceCode(affected);
            return affected;
        }
        catch (Exception ex)
        {
            Logger.TraceException(ex);
            Connect(ex.Message.ToString());
            transaction.Rollback();
            return -1;
        }
        finally
        {
            if (dbConnection.State == System.Data.ConnectionState.Open)
            {
                dbConnection.Close();
            }
        }
    }
    /// <summary>
    /// Variant of ExecuteStoredProcedure without a type map. AddWithValue receives each non-null
    /// value's ToString result, so every parameter is sent as a string, and null becomes DBNull.
    /// </summary>
    public int ExecuteStoredProcedureInput(HybridDictionary values, string procedureName)
    {
        Logger.TraceCaller(procedureName);
        OleDbConnection dbConnection = new OleDbConnection();
        OleDbCommand command = new OleDbCommand();
        string connectionString = string.Empty;
        if (customConnectionString == string.Empty)
        {
            connectionString = DataPathResolver.GetDataDirectory();
        }
        else
        {
            connectionString = customConnectionString;
        }
        dbConnection.ConnectionString = connectionString;
        dbConnection.Open();
        command.Connection = dbConnection;
        command.CommandType = System.Data.CommandType.StoredProcedure;
        command.CommandText = procedureName;
        OleDbTransaction transaction = dbConnection.BeginTransaction(IsolationLevel.ReadCommitted);
        command.Transaction = transaction;
        try
        {
            foreach (DictionaryEntry entry in values)
            {
                if (entry.Value != null)
                {
                    command.Parameters.AddWithValue(entry.Key.ToString(), entry.Value.ToString());
                }
                else
                {
                    command.Parameters.AddWithValue(entry.Key.ToString(), System.DBNull.Value);
                }
            }
            int affected = command.ExecuteNonQuery();
            transaction.Commit();
            Logger.TraceCode(affected);
            return affected;
        }
        catch (Exception ex)
        {
            Logger.TraceException(ex);
            Connect(ex.Message.ToString());
            transaction.Rollback();
            return -1;
        }
        finally
        {
            if (dbConnection.State == System.Data.ConnectionState.Open)
            {
                dbConnection.Close();
            }
        }
    }
    /// <summary>
    /// Same as ExecuteCommand, except that Open runs outside the try, so a connection failure
    /// throws to the caller instead of returning -1.
    /// </summary>
    public int ExecuteCommand2(string sql)
    {
        Connect(string.Empty);
        Logger.TraceCaller(sql);
        OleDbConnection dbConnection = new OleDbConnection();
        OleDbCommand command = new OleDbCommand();
        string connectionString = string.Empty;
        if (customConnectionString == string.Empty)
        {
            connectionString = DataPathResolver.GetDataDirectory();
        }
        else
        {
            connectionString = customConnectionString;
        }
        dbConnection.ConnectionString = connectionString;
        command.Connection = dbConnection;
        command.CommandText = sql;
        dbConnection.Open();
        try
        {
            int affected = command.ExecuteNonQuery();
            Logger.TraceCode(affected);
            return affected;
        }
        catch (Exception ex)
        {
            Logger.TraceException(ex);
            Connect(ex.Message.ToString());
            return -1;
        }
        finally
        {
            if (dbConnection.State == System.Data.ConnectionState.Open)
            {
                dbConnection.Close();
            }
        }
    }
    /// <summary>
    /// Runs a stored procedure in a Serializable transaction and returns the same outputs instance
    /// it was given. Each key of outputs becomes an Integer output parameter, declared before the
    /// string-valued inputs from values.
    /// </summary>
    public HybridDictionary ExecuteStoredProcedureWithOutput(HybridDictionary values, HybridDictionary outputs, string procedureName)
    {
        Logger.TraceCaller(procedureName);
        OleDbConnection dbConnection = new OleDbConnection();
        OleDbCommand command = new OleDbCommand();
        string connectionString = string.Empty;
        if (customConnectionString == string.Empty)
        {
            connectionString = DataPathResolver.GetDataDirectory();
        }
        else
        {
            connectionString = customConnectionString;
        }
        dbConnection.ConnectionString = connectionString;
        dbConnection.Open();
        command.Connection = dbConnection;
        command.CommandType = System.Data.CommandType.StoredProcedure;
        command.CommandText = procedureName;
        OleDbTransaction transaction = dbConnection.BeginTransaction(IsolationLevel.Serializable);
        command.Transaction = transaction;
        try
        {
            foreach (DictionaryEntry output in outputs)
            {
                // Only the keys of outputs are used; their values are ignored, and every output is
                // declared as Integer.
                command.Parameters.Add(output.Key.ToString(), OleDbType.Integer);
                command.Parameters[output.Key.ToString()].Direction = ParameterDirection.Output;
            }
            foreach (DictionaryEntry entry in values)
            {
                if (entry.Value != null)
                {
                    command.Parameters.AddWithValue(entry.Key.ToString(), entry.Value.ToString());
                }
                else
                {
                    command.Parameters.AddWithValue(entry.Key.ToString(), System.DBNull.Value);
                }
            }
            int affected = command.ExecuteNonQuery();
            transaction.Commit();
            Logger.TraceCode(affected);
            // On success, outputs is cleared and refilled with each output parameter's name and
            // returned value. The keys double as parameter names, so the refilled dictionary has
            // the same keys with new values. On failure it is returned as the caller passed it.
            outputs.Clear();
            for (int index = 0; index < command.Parameters.Count; index++)
            {
                if (command.Parameters[index].Direction == ParameterDirection.Output)
                {
                    outputs[command.Parameters[index].ParameterName] = command.Parameters[index].Value;
                }
            }
            return outputs;
        }
        catch (Exception ex)
        {
            Logger.TraceException(ex);
            Connect(ex.Message.ToString());
            transaction.Rollback();
            return outputs;
        }
        finally
        {
            if (dbConnection.State == System.Data.ConnectionState.Open)
            {
                dbConnection.Close();
            }
        }
    }
    /// <summary>
    /// Combines the output handling of ExecuteStoredProcedureWithOutput with the typed inputs of
    /// ExecuteStoredProcedure; each key in values needs a type in types.
    /// </summary>
    public HybridDictionary ExecuteStoredProcedureWithInputOutput(HybridDictionary values, HybridDictionary types, HybridDictionary outputs, string procedureName)
    {
        Logger.TraceCaller(procedureName);
        OleDbConnection dbConnection = new OleDbConnection();
        OleDbCommand command = new OleDbCommand();
        string connectionString = string.Empty;
        if (customConnectionString == string.Empty)
        {
            connectionString = DataPathResolver.GetDataDirectory();
        }
        else
        {
            connectionString = customConnectionString;
        }
        dbConnection.ConnectionString = connectionString;
        dbConnection.Open();
        command.Connection = dbConnection;
        command.CommandType = System.Data.CommandType.StoredProcedure;
        command.CommandText = procedureName;
        OleDbTransaction transaction = dbConnection.BeginTransaction(IsolationLevel.Serializable);
        command.Transaction = transaction;
        try
        {
            foreach (DictionaryEntry output in outputs)
            {
                command.Parameters.Add(output.Key.ToString(), OleDbType.Integer);
                command.Parameters[output.Key.ToString()].Direction = ParameterDirection.Output;
            }
            foreach (DictionaryEntry entry in values)
            {
                if (entry.Value != null)
                {
                    command.Parameters.Add(entry.Key.ToString(), (OleDbType)types[entry.Key.ToString()]);
                    command.Parameters[entry.Key.ToString()].Value = entry.Value;
                }
                else
                {
                    command.Parameters.Add(entry.Key.ToString(), (OleDbType)types[entry.Key.ToString()]);
                    command.Parameters[entry.Key.ToString()].Value = System.DBNull.Value;
                }
            }
            int affected = command.ExecuteNonQuery();
            transaction.Commit();
            Logger.TraceCode(affected);
            outputs.Clear();
            for (int index = 0; index < command.Parameters.Count; index++)
            {
                if (command.Parameters[index].Direction == ParameterDirection.Output)
                {
                    outputs[command.Parameters[index].ParameterName] = command.Parameters[index].Value;
                }
            }
            return outputs;
        }
        catch (Exception ex)
        {
            Logger.TraceException(ex);
            Connect(ex.Message.ToString());
            transaction.Rollback();
            return outputs;
        }
        finally
        {
            if (dbConnection.State == System.Data.ConnectionState.Open)
            {
                dbConnection.Close();
            }
        }
    }
    /// <summary>
    /// Returns the first column of the first row through ExecuteScalar on the shared connection,
    /// which finally closes. Null means either a failure, with the message stored, or a query with
    /// no rows; a database null comes back as DBNull.Value. Like ExecuteReader, it fails while a
    /// reader still holds the shared connection open.
    /// </summary>
    public object QueryScalar(string sql)
    {
        Connect(string.Empty);
        Logger.TraceCaller(sql);
        OleDbCommand command = new OleDbCommand();
        try
        {
            string connectionString = string.Empty;
            if (customConnectionString == string.Empty)
            {
                connectionString = DataPathResolver.GetDataDirectory();
            }
            else
            {
                connectionString = customConnectionString;
            }
            connection.ConnectionString = connectionString;
            connection.Open();
            command.Connection = connection;
            command.CommandText = sql;
            object value = command.ExecuteScalar();
            Logger.TraceCode(value != null ? 1 : -99);
            return value;
        }
        catch (Exception ex)
        {
            Logger.TraceException(ex);
            Connect(ex.Message.ToString());
            return null;
        }
        finally
        {
            if (connection.State == System.Data.ConnectionState.Open)
            {
                connection.Close();
            }
        }
    }
    /// <summary>
    /// String form of QueryScalar. Null signals failure, an empty string means no row, and
    /// otherwise the value's ToString result is returned. A database null also becomes an empty
    /// string, because DBNull.Value converts to an empty string.
    /// </summary>
    public string ExecuteScalarString(string sql, string fieldName)
    {
        Connect(string.Empty);
        Logger.TraceCaller(sql);
        OleDbCommand command = new OleDbCommand();
        try
        {
            string connectionString = string.Empty;
            if (customConnectionString == string.Empty)
            {
                connectionString = DataPathResolver.GetDataDirectory();
            }
            else
            {
                connectionString = customConnectionString;
            }
            connection.ConnectionString = connectionString;
            connection.Open();
            command.Connection = connection;
            command.CommandText = sql;
            object value = command.ExecuteScalar();
            Logger.TraceCode(value != null ? 1 : -99);
            if (value != null)
            {
                return value.ToString();
            }
            return string.Empty;
        }
        catch (Exception ex)
        {
            Logger.TraceException(ex);
            Connect(ex.Message.ToString());
            return null;
        }
        finally
        {
            if (connection.State == System.Data.ConnectionState.Open)
            {
                connection.Close();
            }
        }
    }
    /// <summary>
    /// Checks through ExecuteReader whether sql returns any row, and closes the shared connection
    /// on every path. A failed query yields a null reader whose HasRows access throws. The catch
    /// stores that message and the method returns false, the same answer as for an empty result.
    /// </summary>
    public bool HasRows(string sql)
    {
        OleDbDataReader reader = ExecuteReader(sql);
        try
        {
            if (reader.HasRows)
            {
                CloseConnection();
                return true;
            }
            CloseConnection();
            return false;
        }
        catch (Exception ex)
        {
            Connect(ex.Message.ToString());
        }
        finally
        {
            CloseConnection();
        }
        return false;
    }
    /// <summary>
    /// Computes the key that follows the largest numeric suffix in the first column of sql's rows.
    /// Each key must be prefix followed only by digits. A shorter key or a non-numeric rest throws
    /// to the caller, as does the null table from a failed QueryTable.
    /// </summary>
    public string GetNextKey(string sql, string prefix)
    {
        DataTable table = QueryTable(sql);
        int maxNumber = 0;
        for (int rowIndex = 0; rowIndex < table.Rows.Count; rowIndex++)
        {
            string key = table.Rows[rowIndex][0].ToString();
            // For prefix CT and key CT07, this takes the two characters after index 2, 07, which
            // parse to 7.
            int number = Convert.ToInt32(key.Substring(prefix.Length, key.Length - prefix.Length));
            if (maxNumber < number)
            {
                maxNumber = number;
            }
        }
        // With keys CT07 and CT12, the maximum is 12, the next number 13 and the result CT13. No
        // rows give CT01. Numbers below 10 get one leading zero, while 100 and above are appended
        // unpadded, for example CT100.
        int nextNumber = maxNumber + 1;
        string nextKey = string.Empty;
        // An empty prefix returns the bare number with no padding, for example 7 rather than 07.
        if (prefix != string.Empty)
        {
            if (nextNumber < 10)
            {
                nextKey = prefix + @"0" + nextNumber;
                return nextKey;
            }
            if (nextNumber >= 10 & nextNumber < 100)
            {
                nextKey = prefix + @"" + nextNumber;
                return nextKey;
            }
            if (nextNumber >= 100)
            {
                nextKey = prefix + nextNumber;
                return nextKey;
            }
        }
        else
        {
            nextKey = nextNumber.ToString();
        }
        return nextKey;
    }
    /// <summary>
    /// Reverses a path of at least three parts around its first and last separator: the part after
    /// the last one, then everything between them, then the part before the first. A\B\C gives
    /// C\B\A, and A\B\C\D gives D\B\C\A because the middle is kept whole. Slashes are used only
    /// when the value has no backslash; with neither, the result is empty.
    /// </summary>
    public static string ReorderSegments(string value)
    {
        string result = string.Empty;
        if (value.IndexOf(@"\") > -1)
        {
            // With exactly one separator, the first and last positions coincide, the middle length
            // is -1 and Substring throws ArgumentOutOfRangeException.
            result = value.Substring(value.LastIndexOf(@"\") + 1) + @"\" + value.Substring(value.IndexOf(@"\") + 1, value.LastIndexOf(@"\") - value.IndexOf(@"\") - 1) + @"\" + value.Substring(0, value.IndexOf(@"\"));
        }
        else if (value.IndexOf(@"/") > -1)
        {
            result = value.Substring(value.LastIndexOf(@"/") + 1) + @"/" + value.Substring(value.IndexOf(@"/") + 1, value.LastIndexOf(@"/") - value.IndexOf(@"/") - 1) + @"/" + value.Substring(0, value.IndexOf(@"/"));
        }
        return result;
    }
    /// <summary>
    /// Performs the same reordering as ReorderSegments, but the output always uses slashes: A\B\C
    /// and A/B/C both give C/B/A.
    /// </summary>
    public static string ReorderSegmentsWithDot(string value)
    {
        string result = string.Empty;
        if (value.IndexOf(@"\") > -1)
        {
            result = value.Substring(value.LastIndexOf(@"\") + 1) + @"/" + value.Substring(value.IndexOf(@"\") + 1, value.LastIndexOf(@"\") - value.IndexOf(@"\") - 1) + @"/" + value.Substring(0, value.IndexOf(@"\"));
        }
        else if (value.IndexOf(@"/") > -1)
        {
            result = value.Substring(value.LastIndexOf(@"/") + 1) + @"/" + value.Substring(value.IndexOf(@"/") + 1, value.LastIndexOf(@"/") - value.IndexOf(@"/") - 1) + @"/" + value.Substring(0, value.IndexOf(@"/"));
        }
        return result;
    }
    /// <summary>
    /// Moves the first part behind the middle, giving middle, first, last. A\B\C gives B\A\C, and
    /// A/B/C/D gives B/C/A/D. The separator kind is kept, and the same two-separator minimum
    /// applies.
    /// </summary>
    public static string RotateSegments(string value)
    {
        string result = string.Empty;
        if (value.IndexOf(@"\") > -1)
        {
            result = value.Substring(value.IndexOf(@"\") + 1, value.LastIndexOf(@"\") - value.IndexOf(@"\") - 1) + @"\" + value.Substring(0, value.IndexOf(@"\")) + @"\" + value.Substring(value.LastIndexOf(@"\") + 1);
        }
        else if (value.IndexOf(@"/") > -1)
        {
            result = value.Substring(value.IndexOf(@"/") + 1, value.LastIndexOf(@"/") - value.IndexOf(@"/") - 1) + @"/" + value.Substring(0, value.IndexOf(@"/")) + @"/" + value.Substring(value.LastIndexOf(@"/") + 1);
        }
        return result;
    }
    /// <summary>
    /// Closes the shared connection used by ExecuteReader, QueryScalar and ExecuteScalarString.
    /// Callers of ExecuteReader must call it once they finish reading, and calling Close again on a
    /// closed connection raises no error.
    /// </summary>
    public void CloseConnection()
    {
        if (connection.State != ConnectionState.Closed || connection.State != ConnectionState.Broken)
        {
            connection.Close();
        }
    }
    /// <summary>
    /// Doubles each single quote so the value can sit inside a quoted SQL literal: it's becomes
    /// it''s. Null passes through as null, which the calling concatenations turn into an empty
    /// string.
    /// </summary>
    private static string EscapeSqlLiteral(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }
}
