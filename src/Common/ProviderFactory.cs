/// <summary>
/// Chooses one of three IDatabase implementations by comparing the configured server name with two
/// string-table entries, falling back to OleDbDataAccess when neither matches. The three overloads
/// make the same choice and differ only in whether they pass nothing, a connection string or a flag
/// to the chosen constructor.
/// </summary>
public sealed class ProviderFactory
{
	public ProviderFactory()
	{

	}

	public static IDatabase CreateProvider()
	{
		if (AppSettingsStore.GetServerName() == StringTable.Get(2103601395))
		{
			return new SqlCeDatabase();
		}
		if (AppSettingsStore.GetServerName() == StringTable.Get(2103601348))
		{
			return new SecondaryProvider();
		}
		// Any server name matching neither entry ends up here, so this is the default provider.
		return new OleDbDataAccess();
	}

	public static IDatabase CreateProvider(string connection)
	{
		if (AppSettingsStore.GetServerName() == StringTable.Get(2103601395))
		{
			return new SqlCeDatabase(connection);
		}
		if (AppSettingsStore.GetServerName() == StringTable.Get(2103601348))
		{
			return new SecondaryProvider(connection);
		}
		return new OleDbDataAccess(connection);
	}

	public static IDatabase CreateProvider(bool option)
	{
		if (AppSettingsStore.GetServerName() == StringTable.Get(2103601395))
		{
			return new SqlCeDatabase(option);
		}
		if (AppSettingsStore.GetServerName() == StringTable.Get(2103601348))
		{
			return new SecondaryProvider(option);
		}
		return new OleDbDataAccess(option);
	}
}
