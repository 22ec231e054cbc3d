using System.Collections.Generic;

// The rule codes of the cost audit rule table and their index, built once by the first validation.
public static class XbrlLookupTables
{
    public static Dictionary<string, int> TextIndex;
}
