/*
 * Holds process-wide static strings, string arrays and one list, plus factory methods that return
 * new collections. Each string field is set from a StringTable.ku call once, when the class is
 * first used. Most arrays start empty and, being public and writable, can be replaced by any code.
 * CreateLevelMap is the only method that fills what it returns: three numbered entries, each a map
 * over the same four keys.
 */
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Resources;
using System.Collections;
using System.Collections.Generic;
using System.Security;

internal sealed class StringTables {
	public static string ConnectionKey = StringTable.ku(2103445157);
	/// <summary>
	/// Six entries; the third uses the same StringTable.ku argument as the level-1 value stored
	/// under the second key in CreateLevelMap.
	/// </summary>
	public static string[] ActionNames = new string[] { StringTable.ku(2103458078), StringTable.ku(2103458231), StringTable.ku(2103458241), StringTable.ku(2103457818), StringTable.ku(2103443814), StringTable.ku(2103443898) };
	/// <summary>
	/// A zero-length array: a foreach over it does nothing, and any index throws
	/// IndexOutOfRangeException until a caller assigns a new array.
	/// </summary>
	public static string[] EmptyListA = new string[0];
	public static string ConfigPath = StringTable.ku(2103479876);
	public static string[] EmptyListB = new string[0];
	public static string[] EmptyListC = new string[0];
	public static string[] EmptyListD = new string[0];
	public static string[] EmptyListE = new string[0];
	public static string[] EmptyListF = new string[0];
	public static string[] EmptyListG = new string[0];
	public static string[] EmptyListH = new string[0];
	public static string[] EmptyListI = new string[0];
	public static string[] EmptyListJ = new string[0];
	public static string[] EmptyListK = new string[0];
	public static string[] EmptyListL = new string[0];
	public static string[] EmptyListM = new string[0];
	public static string[] EmptyListN = new string[0];
	public static string[] EmptyListO = new string[0];
	/// <summary>
	/// One list shared by the whole process; items added anywhere stay until removed, and ArrayList
	/// does no locking of its own.
	/// </summary>
	public static ArrayList PendingItems = new ArrayList();
	public static string DefaultNameA = StringTable.ku(2103487183);
	public static string DefaultNameB = StringTable.ku(2103489834);
	public static string DefaultNameC = StringTable.ku(2103489811);
	public static string[] ValueListA = new string[0];
	public static string[] ValueListB = new string[0];
	public static string LabelTextA = StringTable.ku(2103490335);
	public static string LabelTextB = StringTable.ku(2103490370);
	public static string LabelTextC = StringTable.ku(2103490485);
	public static string LabelTextD = StringTable.ku(2103490531);
	public static string[] ValueListC = new string[0];
	public static string[] ValueListD = new string[0];
	public static string[] ValueListE = new string[0];
	public static string OptionTextA = StringTable.ku(2103489499);
	public static string OptionTextB = StringTable.ku(2103489076);
	public static string OptionTextC = StringTable.ku(2103489048);
	public static string OptionTextD = StringTable.ku(2103489146);
	public static string OptionTextE = StringTable.ku(2103489191);
	public static string OptionTextF = StringTable.ku(2103489168);
	public static string OptionTextG = StringTable.ku(2103489267);
	/// <summary>
	/// Uses the same StringTable.ku argument as LabelTextC.
	/// </summary>
	public static string OptionTextH = StringTable.ku(2103490485);
	public static string[] OptionListA = new string[0];
	public static string[] OptionListB = new string[0];
	public static string[] OptionListC = new string[0];
	public static string[] OptionListD = new string[0];
	public static string[] OptionListE = new string[0];
	public static string[] OptionListF = new string[0];
	public static string[] OptionListG = new string[0];
	public static string[] OptionListH = new string[0];
	public static string TitleText = StringTable.ku(2103491532);
	public static string[] ExtraListA = new string[0];
	public static string[] ExtraListB = new string[0];
	public static string[] ExtraListC = new string[0];
	public static string[] ExtraListD = new string[0];
	public static string[] ExtraListE = new string[0];
    /// <summary>
    /// Returns a new empty list on each call, unlike PendingItems, so changes stay with the caller.
    /// </summary>
    public static ArrayList CreateArrayList() {
	    ArrayList arrayList = new ArrayList();
	    return arrayList;
    }

    /// <summary>
    /// Each of the three map factories returns a new empty map using the default string comparer,
    /// so keys are case-sensitive.
    /// </summary>
    public static Dictionary<string, string> CreateTextMap() {
	    var dictionary = new Dictionary<string, string>();
	    return dictionary;
    }

    public static Dictionary<string, string> CreateLabelMap() {
        var dictionary = new Dictionary<string, string>();
        return dictionary;
    }

    public static Dictionary<string, string> CreateOptionMap() {
	    var dictionary = new Dictionary<string, string>();
	    return dictionary;
    }

    /// <summary>
    /// Builds a new map from level number to settings map on each call, so callers may change it
    /// freely. The outer map uses Add, which throws ArgumentException on a repeated level; the
    /// inner maps use the indexer, so a repeated key overwrites.
    /// </summary>
    public static Dictionary<int, Dictionary<string, string>> CreateLevelMap() {
	    var dictionary = new Dictionary<int, Dictionary<string, string>>();

	    var dictionary2 = new Dictionary<string, string>();
	    dictionary2[StringTable.ku(2103637233)] = StringTable.ku(2103477030);
	    dictionary2[StringTable.ku(2103637185)] = StringTable.ku(2103458241);
	    // At level 1 the third key holds an empty string, while the fourth key holds a value.
	    dictionary2[StringTable.ku(2103663563)] = string.Empty;
	    dictionary2[StringTable.ku(2103592057)] = StringTable.ku(2103477159);
	    dictionary.Add(1, dictionary2);

	    // Levels 2 and 3 share their first two values and leave the fourth key empty; they differ
	    // only in the third value.
	    dictionary2 = new Dictionary<string, string>();
	    dictionary2[StringTable.ku(2103637233)] = StringTable.ku(2103479583);
	    dictionary2[StringTable.ku(2103637185)] = StringTable.ku(2103457962);
	    dictionary2[StringTable.ku(2103663563)] = StringTable.ku(2103479621);
	    dictionary2[StringTable.ku(2103592057)] = string.Empty;
	    dictionary.Add(2, dictionary2);

	    dictionary2 = new Dictionary<string, string>();
	    dictionary2[StringTable.ku(2103637233)] = StringTable.ku(2103479583);
	    dictionary2[StringTable.ku(2103637185)] = StringTable.ku(2103457962);
	    dictionary2[StringTable.ku(2103663563)] = StringTable.ku(2103479687);
	    dictionary2[StringTable.ku(2103592057)] = string.Empty;
	    dictionary.Add(3, dictionary2);

	    return dictionary;
    }
}
