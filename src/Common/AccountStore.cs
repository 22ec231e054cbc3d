using Microsoft.Win32;

// The licence and activation state of this copy, kept under the program's registry key.
public static class AccountStore
{
    public static RegistryKey bkd()
    {
        return Registry.CurrentUser;
    }

    public static string bkf()
    {
        return "Software\\AlsaVel2019";
    }
}
