/*
 * Moves data from a SQL Server Compact database into a SQL Server database through ADO.NET and
 * SqlBulkCopy, and runs fixed statements read from StringTable against the server. MigrateTables
 * sends each requested table name to CopyTable. CopyTable runs the same query on both sides, finds
 * key values present only in the Compact copy, and bulk-inserts just those rows.
 * ExecuteSetupScripts and ApplyPreCopySchema run their statement lists in order, opening a fresh
 * connection for each statement. CopyAllTables first calls ApplyPreCopySchema, which fills
 * destinationTables, then streams two Compact queries into the destination tables at matching
 * positions. Outcomes are reported with message boxes, not return values.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

sealed class DatabaseMigrator {
    private string sqlCeConnectionString = string.Empty;
    private string sqlServerConnectionString = string.Empty;
    /// <summary>
    /// Destination table names filled by ApplyPreCopySchema and read by position: CopyAllTables
    /// pairs entry cnt with its cnt-th source query, and CheckPrimaryKey walks every entry. It
    /// starts empty, so CopyAllTables depends on ApplyPreCopySchema running first.
    /// </summary>
    private List<string> destinationTables = new List<string>();
    /// <summary>
    /// Both arguments are stored as they are and later handed to the SqlCeConnection, SqlConnection
    /// and SqlBulkCopy constructors, so they must be full connection strings rather than file
    /// paths.
    /// </summary>
    public DatabaseMigrator(string _SqlCePath, string _SqlServerPath) {
        sqlCeConnectionString = _SqlCePath;
        sqlServerConnectionString = _SqlServerPath;
    }
    /// <summary>
    /// Copies into the SQL Server table only the rows whose joinCol value is missing there, and
    /// sqlQuery runs unchanged on both databases. Example: Compact keys 1, 3, 3 against server key
    /// 2 give the difference {1, 3}, and all three Compact rows are inserted. Only bulk-copy errors
    /// are caught; failures while opening or filling propagate to the caller.
    /// </summary>
    public void CopyTable(string tableName, string joinCol, string sqlQuery) {
        using (SqlCeConnection sqlCeConnection = new SqlCeConnection(sqlCeConnectionString)) {
            sqlCeConnection.Open();
            SqlCeCommand sqlCeCommand = new SqlCeCommand();
            SqlCeDataAdapter sqlCeAdapter;
            DataTable dataTableSqlCe = new DataTable();
            sqlCeCommand.Connection = sqlCeConnection;
            sqlCeCommand.CommandType = System.Data.CommandType.Text;
            sqlCeCommand.CommandText = sqlQuery;
            sqlCeAdapter = new SqlCeDataAdapter(sqlCeCommand);
            // The whole Compact result is buffered in memory, and the server result below is
            // loaded the same way for comparison.
            sqlCeAdapter.Fill(dataTableSqlCe);
            dataTableSqlCe.TableName = StringTable.GetMessage(2103535962);
            using (SqlConnection sqlConnection = new SqlConnection(sqlServerConnectionString)) {
                sqlConnection.Open();
                SqlCommand sqlCommand = new SqlCommand();
                SqlDataAdapter sqlAdapter;
                DataTable dataTableSqlServer = new DataTable();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                sqlCommand.CommandText = sqlQuery;
                sqlAdapter = new SqlDataAdapter(sqlCommand);
                sqlAdapter.Fill(dataTableSqlServer);
                dataTableSqlServer.TableName = StringTable.GetMessage(2103536044);
                List<string> dataTableSqlCeList = new List<string>();
                List<string> dataTableSqlServerList = new List<string>();
                List<string> joinColList = new List<string>();
                // Keys are converted with ValueConverter.ToStr, so matching compares string forms
                // rather than typed values.
                for (int i = 0; i < dataTableSqlCe.Rows.Count; i++) {
                    dataTableSqlCeList.Add(ValueConverter.ToStr(dataTableSqlCe.Rows[i][joinCol]));
                }
                for (int j = 0; j < dataTableSqlServer.Rows.Count; j++) {
                    dataTableSqlServerList.Add(ValueConverter.ToStr(dataTableSqlServer.Rows[j][joinCol]));
                }
                // Except yields distinct Compact values that are absent from the server list, so a
                // key repeated in the Compact data is filtered only once.
                IEnumerable<string> setdifference = dataTableSqlCeList.Except(dataTableSqlServerList);
                foreach (string s in setdifference) {
                    joinColList.Add(s);
                }
                DataTable dataTableToSync = new DataTable();
                for (int i = 0; i < joinColList.Count; i++) {
                    // Each filter expression is the join column, a fixed StringTable string, the
                    // key value and a second fixed string. ToTable returns every Compact row that
                    // passes the filter, and Merge appends those rows, taking the schema from the
                    // first merge. With no missing keys, dataTableToSync keeps no columns or rows.
                    dataTableSqlCe.DefaultView.RowFilter = joinCol + StringTable.GetMessage(2103536009) + joinColList[i] + StringTable.GetMessage(2103599985);
                    dataTableToSync.Merge(dataTableSqlCe.DefaultView.ToTable());
                }
                // Opens its own connection from the connection string instead of reusing
                // sqlConnection. Without ColumnMappings, SqlBulkCopy matches columns by position,
                // so the query's column order decides where each value lands.
                using (SqlBulkCopy sqlBulkCopy = new SqlBulkCopy(sqlServerConnectionString)) {
                    // The destination name is a fixed StringTable prefix followed by tableName.
                    sqlBulkCopy.DestinationTableName = StringTable.GetMessage(2103536023)+tableName;
                    try {
                        sqlBulkCopy.WriteToServer(dataTableToSync);
                    }
                    catch (Exception ex) {
                        // The error is shown and swallowed, so MigrateTables continues with the
                        // next table.
                        MessageBox.Show(ex.Message, StringTable.GetMessage(2103536028), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Each entry is compared with a set of known names by exact, case-sensitive equality. A match
    /// supplies the fixed query and join column passed to CopyTable; unmatched names are skipped
    /// silently, and tables are copied in the order given.
    /// </summary>
    public void MigrateTables(string[] tableList) {
        for (int i = 0; i < tableList.Length; i++) {
            string sqlQuery = string.Empty;
            if (tableList[i] == StringTable.GetMessage(2103662856)) {
                sqlQuery = StringTable.GetMessage(2103536122);
                CopyTable(StringTable.GetMessage(2103662856), StringTable.GetMessage(2103592004), sqlQuery);
            }
            else if (tableList[i] == StringTable.GetMessage(2103535645)) {
                sqlQuery = StringTable.GetMessage(2103535733);
                CopyTable(StringTable.GetMessage(2103535645), StringTable.GetMessage(2103535793), sqlQuery);
            }
            else if (tableList[i] == StringTable.GetMessage(2103535751)) {
                sqlQuery = StringTable.GetMessage(2103535766);
                CopyTable(StringTable.GetMessage(2103535751), StringTable.GetMessage(2103662269), sqlQuery);
            }
            else if (tableList[i] == StringTable.GetMessage(2103664205)) {
                sqlQuery = StringTable.GetMessage(2103536469);
                CopyTable(StringTable.GetMessage(2103664205), StringTable.GetMessage(2103604998), sqlQuery);
            }
            else if (tableList[i] == StringTable.GetMessage(2103660681)) {
                sqlQuery = StringTable.GetMessage(2103536145);
                CopyTable(StringTable.GetMessage(2103660681), StringTable.GetMessage(2103579794), sqlQuery);
            }
            else if (tableList[i] == StringTable.GetMessage(2103664088)) {
                sqlQuery = StringTable.GetMessage(2103538954);
                CopyTable(StringTable.GetMessage(2103664088), StringTable.GetMessage(2103539104), sqlQuery);
            }
            else if (tableList[i] == StringTable.GetMessage(2103660985)) {
                sqlQuery = StringTable.GetMessage(2103539075);
                CopyTable(StringTable.GetMessage(2103660985), StringTable.GetMessage(2103695617), sqlQuery);
            }
            else if (tableList[i] == StringTable.GetMessage(2103538722)) {
                sqlQuery = StringTable.GetMessage(2103538740);
                CopyTable(StringTable.GetMessage(2103538722), StringTable.GetMessage(2103692991), sqlQuery);
            }
            else if (tableList[i] == StringTable.GetMessage(2103660548)) {
                sqlQuery = StringTable.GetMessage(2103538807);
                CopyTable(StringTable.GetMessage(2103660548), StringTable.GetMessage(2103631855), sqlQuery);
            }
            else if (tableList[i] == StringTable.GetMessage(2103538884)) {
                sqlQuery = StringTable.GetMessage(2103538906);
                CopyTable(StringTable.GetMessage(2103538884), StringTable.GetMessage(2103539464), sqlQuery);
            }
            else if (tableList[i] == StringTable.GetMessage(2103664617)) {
                sqlQuery = StringTable.GetMessage(2103539486);
                CopyTable(StringTable.GetMessage(2103664617), StringTable.GetMessage(2103635926), sqlQuery);
            }
        }
        // Shown once after the loop, and reached only if no CopyTable call threw.
        MessageBox.Show(StringTable.GetMessage(2103539665), StringTable.GetMessage(2103536028), MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
    /// <summary>
    /// Runs eleven statements in the order GetScript1 to GetScript11, each on a new connection
    /// opened and closed around it. An exception from any statement propagates and stops the rest,
    /// so the count is eleven whenever the summary is reached.
    /// </summary>
    public void ExecuteSetupScripts() {
        int result = 0;
        List<string> SqlStmt = new List<string>();
        SqlStmt.Add(GetScript1());
        SqlStmt.Add(GetScript2());
        SqlStmt.Add(GetScript3());
        SqlStmt.Add(GetScript4());
        SqlStmt.Add(GetScript5());
        SqlStmt.Add(GetScript6());
        SqlStmt.Add(GetScript7());
        SqlStmt.Add(GetScript8());
        SqlStmt.Add(GetScript9());
        SqlStmt.Add(GetScript10());
        SqlStmt.Add(GetScript11());
        for (int cnt = 0; cnt < SqlStmt.Count; cnt++) {
            SqlConnection con = new SqlConnection(sqlServerConnectionString);
            con.Open();
            string query = SqlStmt[cnt];
            SqlCommand oCmd = new SqlCommand(query, con);
            oCmd.ExecuteNonQuery();
            result++;
            con.Close();
        }
        // The count is placed in front of a StringTable message, for example 11 followed by that
        // text.
        MessageBox.Show(result + StringTable.GetMessage(2103539248), StringTable.GetMessage(2103536028), MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
    /// <summary>
    /// GetScript1 through GetScript11 each return one fixed StringTable string, and
    /// ExecuteSetupScripts runs them as SQL Server command text in numeric order.
    /// </summary>
    public string GetScript1() {
        string createMasterT;
        createMasterT = StringTable.GetMessage(2103539210);
        return createMasterT;
    }
    public string GetScript2() {
        string createCompanyT;
        createCompanyT = StringTable.GetMessage(2103537772);
        return createCompanyT;
    }
    public string GetScript3() {
        string createUnitT;
        createUnitT = StringTable.GetMessage(2103538522);
        return createUnitT;
    }
    public string GetScript4() {
        string createPeriodT;
        createPeriodT = StringTable.GetMessage(2103541659);
        return createPeriodT;
    }
    public string GetScript5() {
        string createEntityT;
        createEntityT = StringTable.GetMessage(2103540716);
        return createEntityT;
    }
    public string GetScript6() {
        string createTableT;
        createTableT = StringTable.GetMessage(2103527138);
        return createTableT;
    }
    public string GetScript7() {
        string createAxisT;
        createAxisT = StringTable.GetMessage(2103525536);
        return createAxisT;
    }
    public string GetScript8() {
        string createDomainT;
        createDomainT = StringTable.GetMessage(2103525898);
        return createDomainT;
    }
    public string GetScript9() {
        string createMemberT;
        createMemberT = StringTable.GetMessage(2103528870);
        return createMemberT;
    }
    public string GetScript10() {
        string createDefaultT;
        createDefaultT = StringTable.GetMessage(2103529118);
        return createDefaultT;
    }
    public string GetScript11() {
        string createTableMappingT;
        createTableMappingT = StringTable.GetMessage(2103527924);
        return createTableMappingT;
    }
    /// <summary>
    /// Each tableNames entry is run as SqlCe command text, so every entry is a query, and entry cnt
    /// is streamed into destinationTables[cnt]. ApplyPreCopySchema is called before the loop
    /// because it fills destinationTables.
    /// </summary>
    public void CopyAllTables() {
        List<string> tableNames = new List<string>();
        tableNames.Add(StringTable.GetMessage(2103530973));
        tableNames.Add(StringTable.GetMessage(2103530681));
        ApplyPreCopySchema();
        for (int cnt = 0; cnt < tableNames.Count; cnt++) {
            using (SqlCeConnection conBI = new SqlCeConnection(sqlCeConnectionString)) {
                conBI.Open();
                SqlCeCommand cmdBI = new SqlCeCommand(tableNames[cnt], conBI);
                // The reader feeds WriteToServer row by row instead of buffering a DataTable, and
                // the finally block closes it whether or not the copy fails.
                SqlCeDataReader dtrBI = cmdBI.ExecuteReader();
                using (SqlConnection connectionSqlServer = new SqlConnection(sqlServerConnectionString)) {
                    connectionSqlServer.Open();
                    using (SqlBulkCopy bulkCopy = new SqlBulkCopy(sqlServerConnectionString)) {
                        bulkCopy.DestinationTableName = StringTable.GetMessage(2103536023)+destinationTables[cnt];
                        try {
                            bulkCopy.WriteToServer(dtrBI);
                        }
                        catch (Exception ex) {
                            MessageBox.Show(ex.Message, StringTable.GetMessage(2103536028), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        finally {
                            // Close the SqlCeDataReader.
                            dtrBI.Close();
                        }
                    }
                }
            }
        }
        // Reached only if no reader or connection call threw; bulk-copy errors alone are caught
        // and shown per table.
        MessageBox.Show(StringTable.GetMessage(2103539665), StringTable.GetMessage(2103536028), MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
    /// <summary>
    /// Appends two destination names, runs CheckPrimaryKey over every name, then runs two schema
    /// scripts in order on fresh connections. Each call appends two more names, while CopyAllTables
    /// reads only positions 0 and 1.
    /// </summary>
    public void ApplyPreCopySchema() {
        int result = 0;
        destinationTables.Add(StringTable.GetMessage(2103531270));
        destinationTables.Add(StringTable.GetMessage(2103531288));
        CheckPrimaryKey();
        List<string> SqlStmt = new List<string>();
        SqlStmt.Add(GetSchemaScript1());
        SqlStmt.Add(GetSchemaScript2());
        for (int cnt = 0; cnt < SqlStmt.Count; cnt++) {
            SqlConnection con = new SqlConnection(sqlServerConnectionString);
            con.Open();
            string query = SqlStmt[cnt];
            SqlCommand oCmd = new SqlCommand(query, con);
            oCmd.ExecuteNonQuery();
            result++;
            con.Close();
        }
        MessageBox.Show(result + StringTable.GetMessage(2103539248), StringTable.GetMessage(2103536028), MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
    /// <summary>
    /// For each destination name, builds command text from a fixed string, the name, a second fixed
    /// string and the name again, then executes it on its own connection. Any failure propagates
    /// and ends ApplyPreCopySchema.
    /// </summary>
    private void CheckPrimaryKey() {
        for (int cnt = 0; cnt < destinationTables.Count; cnt++) {
            SqlConnection con = new SqlConnection(sqlServerConnectionString);
            con.Open();
            string query = StringTable.GetMessage(2103531386) + destinationTables[cnt] + 
                StringTable.GetMessage(2103531393) + destinationTables[cnt];
            SqlCommand oCmd = new SqlCommand(query, con);
            oCmd.ExecuteNonQuery();
            con.Close();
        }
    }
    /// <summary>
    /// GetSchemaScript1 and GetSchemaScript2 return fixed StringTable strings that
    /// ApplyPreCopySchema runs in that order, after CheckPrimaryKey.
    /// </summary>
    public string GetSchemaScript1() {
        string createBIMapT;
        createBIMapT = StringTable.GetMessage(2103531503);
        return createBIMapT;
    }
    public string GetSchemaScript2() {
        string createBIMapLineT;
        createBIMapLineT = StringTable.GetMessage(2103529705);
        return createBIMapLineT;
    }
}
