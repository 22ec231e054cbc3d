/*
 * Sends database commands built from StringTable fragments through a provider created per call,
 * and fills Telerik drop-down lists from flat text/value arrays. Caller values are quote-escaped
 * before they are spliced into commands.
 */
using System;
using System.Windows.Forms;
using Telerik.WinControls.UI;

internal sealed class Helpers {
	public Helpers() {
	}
	public static void SendTaggedCommand(string tag, string text, string table, string column, string key) {
		IDatabase database = ProviderFactory.CreateProvider();
		string command = StringTable.Get(2103472077) + EscapeSql(table) + StringTable.Get(2103472095) + EscapeSql(tag) + StringTable.Get(2103471671) + EscapeSql(column) + StringTable.Get(2103596954) + EscapeSql(key) + StringTable.Get(2103636239) + EscapeSql(text) + StringTable.Get(2103636314);
		database.ExecuteCommand(command);
	}
	private static string EscapeSql(string value) {
		// Doubling single quotes keeps a value inside its SQL literal, so it's becomes it''s. A
		// null value stays null and concatenates as an empty string.
		return value == null ? null : value.Replace("'", "''");
	}
	public static void FillDropDown(Control control, bool selectItem, string[] pairs) {
		if (control is RadDropDownList) {
			// Walks backwards two at a time and inserts each pair at index 0, so {a,1,b,2} ends as
			// a, b, ahead of any existing items. An odd length drops the first element.
			for (int i = pairs.Length - 1; i > 0; i -= 2) {
				RadListDataItem radListDataItem = new RadListDataItem(pairs[i - 1], pairs[i]);
				((RadDropDownList)control).Items.Insert(0, radListDataItem);
			}
			if (selectItem && ((RadDropDownList)control).Items.Count > 0) {
				((RadDropDownList)control).SelectedIndex = 0;
			}
		}
	}
	public static void RunStartupCommands() {
		IDatabase database = ProviderFactory.CreateProvider();
		string command = StringTable.Get(2103471617);
		database.ExecuteCommand(command);
		command = StringTable.Get(2103471644);
		database.ExecuteCommand(command);
		command = StringTable.Get(2103471741);
		database.ExecuteCommand(command);
		command = StringTable.Get(2103471787);
		database.ExecuteCommand(command);
		command = StringTable.Get(2103471753);
		database.ExecuteCommand(command);
	}
}
