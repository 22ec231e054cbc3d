/*
 * Declares the database access contract: connecting with a connection string, running commands and
 * queries that return tables, data sets or a single value, and saving or updating DataTables with
 * a Hashtable passed alongside.
 */
using System.Collections;
using System.Data;

public interface IDatabase
{
    string GetConnectionString();

    void Connect(string connectionString);

    int ExecuteCommand(string commandText);

    DataTable QueryTable(string query);

    DataSet QueryDataSet(string query);

    int SaveTables(DataTable taxonomyTable,
                   DataTable categoryTable,
                   DataTable metaDataTable,
                   DataTable dplyamlTable,
                   DataTable roleTable,
                   DataTable ordersTable,
                   Hashtable PKHashTable);

    int UpdateTable(DataTable table, string tableName, Hashtable PKHashTable);

    object QueryScalar(string query);

    bool IsConnected();
}
