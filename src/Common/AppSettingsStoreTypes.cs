public sealed partial class AppSettingsStore
{
    // The start-up state kept in the registry and app.config; the main window and the data-folder
    // setup read the same three states under their own names.
    public enum StartupState
    {
        Unspecified,
        Enabled,
        Disabled,
        FirstStart = Unspecified,
        Network = Enabled,
        Standard = Disabled
    }

    public enum ContextHolder
    {
        None,
        Default,
        Template,
        Admin,
        Read,
        dgd,
        dge
    }
}
