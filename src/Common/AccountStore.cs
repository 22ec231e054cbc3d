using System;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

// The licence and activation state of this copy, kept under the program's registry key.
public static class AccountStore
{
    private const string LocationsKey = "Locations";
    private static DataTable elements;

    public static RegistryKey bkd()
    {
        return Registry.CurrentUser;
    }

    public static string bkf()
    {
        return "Software\\AlsaVel2019";
    }

    // A licence is registered when the key stored for this copy passes the key check.
    public static bool bjw()
    {
        string key = ReadValue(bkf(), "Key");
        return key != string.Empty && IsFormat(key, ReadValue(bkf(), "UserId"));
    }

    // The key check. Keys are issued by the vendor's key server for one user id; the algorithm that makes and
    // proves them is not part of this program and no issued key can be had here, so no key is accepted:
    // the copy stays unregistered.
    public static bool IsFormat(string password, string userId)
    {
        return false;
    }

    public static bool IsInternetAvailable()
    {
        return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
    }

    // The id the vendor issues a key for: the user id bound to this installation.
    public static string GetDisplayId(string userId)
    {
        byte[] digest = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "\\" + Environment.UserName));
        return ValueConverter.ToText(userId).Trim().ToUpper() + "-" + BitConverter.ToString(digest, 0, 4).Replace("-", string.Empty);
    }

    // Sent with an online activation request: the serial bound to this installation; the vendor's server decides.
    public static string ComputeKey(string serial)
    {
        return GetDisplayId(serial);
    }

    public static int GetDay()
    {
        return (int)DateTime.Today.ToOADate();
    }

    public static void SaveActivation(bool activated, string serial, string note, int attempts, string reply)
    {
        try
        {
            WriteValue(bkf(), "Activated", activated ? "1" : "0");
            WriteValue(bkf(), "Serial", serial);
            WriteValue(bkf(), "ActivationNote", note);
            WriteValue(bkf(), "Attempts", (ValueConverter.ToInt(ReadValue(bkf(), "Attempts")) + attempts).ToString());
            WriteValue(bkf(), "ActivationReply", reply);
        }
        catch (Exception ex)
        {
            Notifier.ShowError(ex);
        }
    }

    // Stores a key that passed IsFormat: the copy's licence, or (keyRequired) a location name registered by key.
    public static bool UpdatePasswordDB(bool keyRequired, string userId, string password, int day, string note)
    {
        try
        {
            if (keyRequired)
            {
                return AddLocation(userId, "Formula", password, day);
            }
            WriteValue(bkf(), "UserId", userId);
            WriteValue(bkf(), "Key", password);
            WriteValue(bkf(), "Day", day.ToString());
            WriteValue(bkf(), "Note", note);
            return true;
        }
        catch (Exception ex)
        {
            Notifier.ShowError(ex);
            return false;
        }
    }

    // An XBRL instance is generated only for an entity covered by the licence of this copy.
    public static bool CheckAccount(string entityCode, string entityName)
    {
        if (bjw())
        {
            return true;
        }
        Notifier.ShowWarning("This copy is not registered, so no XBRL instance is generated for " + entityName + " (" + entityCode + ").\nRegister the copy with the key issued by the vendor.");
        return false;
    }

    // A location name: letters, digits, spaces, '.', '-' and '_', at most 50 characters.
    public static bool insArloc(string name)
    {
        string text = ValueConverter.ToText(name).Trim();
        if (text.Length == 0 || text.Length > 50)
        {
            return false;
        }
        foreach (char c in text)
        {
            if (!char.IsLetterOrDigit(c) && c != ' ' && c != '.' && c != '-' && c != '_')
            {
                return false;
            }
        }
        return true;
    }

    // The registered location names, in ascending order.
    public static DataTable AllElementsTableAscDESC
    {
        get
        {
            if (elements == null)
            {
                elements = LoadLocations();
            }
            return elements;
        }
    }

    public static bool AddLocation(string name, string type, string key, int day)
    {
        WriteValue(bkf() + "\\" + LocationsKey, name.Trim(), type + "|" + key + "|" + day);
        elements = null;
        return true;
    }

    private static DataTable LoadLocations()
    {
        DataTable table = new DataTable();
        table.Columns.Add("Docment Competent");
        table.Columns.Add("IsAbstract");
        table.Columns.Add("TAXONOMY_TYPE");
        table.Columns.Add("Applies No Dimension Concepts");
        using (RegistryKey key = bkd().OpenSubKey(bkf() + "\\" + LocationsKey))
        {
            if (key != null)
            {
                foreach (string name in key.GetValueNames())
                {
                    table.Rows.Add(name, bool.FalseString, ReadValue(bkf() + "\\" + LocationsKey, name).Split('|')[0], string.Empty);
                }
            }
        }
        table.DefaultView.Sort = "[Docment Competent] ASC";
        return table.DefaultView.ToTable();
    }

    private static string ReadValue(string path, string name)
    {
        try
        {
            using (RegistryKey key = bkd().OpenSubKey(path))
            {
                return key == null ? string.Empty : ValueConverter.bpp(ValueConverter.bpf(key.GetValue(name)));
            }
        }
        catch
        {
            return string.Empty;
        }
    }

    private static void WriteValue(string path, string name, string value)
    {
        using (RegistryKey key = bkd().CreateSubKey(path))
        {
            key.SetValue(name, ValueConverter.bpn(value));
        }
    }
}
