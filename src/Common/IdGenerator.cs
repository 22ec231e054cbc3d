// New unique ids for inserted rows.
public static class IdGenerator
{
    /// <summary>
    /// Default Guid format: 36 lowercase hex characters with hyphens.
    /// </summary>
    public static string NewId()
    {
        return System.Guid.NewGuid().ToString();
    }
}
