/*
 * Validates facts in a loaded XML report and records each problem through AddError, which also
 * feeds the shared resultTable. LoadReportHeader runs the header checks first. It registers
 * instant-period schedule entries in rules and reads the entity code and report nature through
 * XPath queries built from the current period's label. It returns true as soon as a required piece
 * is missing. The per-item checks each walk a node list or value list and share the currentContext
 * and fifthValue fields with the rest of the class.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;

internal sealed partial class ReportValidator2 : ReportValidator3
{
	/// <summary>
	/// Orders two date strings field by field: the four characters from index 6 first, then the two
	/// from index 3, then the two from index 0. For example, "05-03-2021" against "01-12-2020" is
	/// decided by "2021" against "2020" and comes out positive, without looking at the other
	/// fields.
	/// </summary>
	private int CompareDateStrings(string first, string second)
	{
		int result = string.Compare(first, 6, second, 6, 4);
		if (result == 0)
		{
			result = string.Compare(first, 3, second, 3, 2);
		}
		if (result == 0)
		{
			result = string.Compare(first, 0, second, 0, 2);
		}
		return result;
	}
	/// <summary>
	/// Splits a comma-separated list, tracks the extremes with CompareDateStrings starting from two
	/// table seeds, and parses only the greatest entry with ParseExact under the current culture.
	/// The seed stays as latest unless some entry compares greater.
	/// </summary>
	public DateTime ParseLatestDate(object value)
	{
		string text = ValueConverter.bpf(value);
		string[] dates;
		string earliest;
		string latest;
		DateTime result;
		// Trimming the outer commas first keeps a list like ",01-02-2020,15-06-2021," from
		// producing empty entries at either end.
		dates = text.Trim(new char[]
		{
			','
		}).Split(new char[]
		{
			','
		});
		earliest = StringTable.ku(2103577436);
		latest = StringTable.ku(2103577523);
		string[] array = dates;
		for (int index = 0; index < array.Length; index++)
		{
			string date = array[index];
			if (CompareDateStrings(date, earliest) < 0)
			{
				earliest = date;
			}
			if (CompareDateStrings(date, latest) > 0)
			{
				latest = date;
			}
		}
		{
			result = System.DateTime.ParseExact(latest, StringTable.ku(2103598782), null);
			return result;
		}
	}
	/// <summary>
	/// Flags each node whose text fails the regex pattern as error 13 (CannotBreakDown), with the
	/// node's context stored in currentContext before the error is raised.
	/// </summary>
	private void CheckMissingValues(string section, XmlNodeList nodes, bool useParentName)
	{
		string elementName = string.Empty;
		string pattern = StringTable.ku(2103577474);
		for (int index = 0; index < nodes.Count; index++)
		{
			this.currentContext = GetAttributeValue(nodes[index], StringTable.ku(2103602831));
			if (useParentName)
			{
				elementName = nodes[index].ParentNode.Name.Replace(':', '_');
			}
			else
			{
				elementName = nodes[index].Name.Replace(':', '_');
			}
			if (!System.Text.RegularExpressions.Regex.IsMatch(ValueConverter.bpf(nodes[index].InnerText), pattern))
			{
				// The message form and the argument array depend on whether this attribute is
				// empty. With it empty, only one attribute is passed. Otherwise four attributes
				// plus the section are passed, in that order.
				if (GetAttributeValue(nodes[index], StringTable.ku(2103593230)) == string.Empty)
				{
					AddError(section, StringTable.ku(2103577574) + nodes[index].InnerText + StringTable.ku(2103577586) + GetAttributeValue(nodes[index], StringTable.ku(2103593612)) + StringTable.ku(2103596035), 13, elementName, this.currentContext, ReportValidator3.ValidationRule.CannotBreakDown, GetAttributeValue(nodes[index], StringTable.ku(2103593612)), new string[]
					{
						GetAttributeValue(nodes[index], StringTable.ku(2103593302))
					});
				}
				else
				{
					AddError(section, StringTable.ku(2103577574) + nodes[index].InnerText + StringTable.ku(2103577121) + GetAttributeValue(nodes[index], StringTable.ku(2103593230)) + StringTable.ku(2103596035), 13, elementName, this.currentContext, ReportValidator3.ValidationRule.CannotBreakDown, GetAttributeValue(nodes[index], StringTable.ku(2103593612)), new string[]
					{
						GetAttributeValue(nodes[index], StringTable.ku(2103593302)),
						GetAttributeValue(nodes[index], StringTable.ku(2103593230)),
						GetAttributeValue(nodes[index], StringTable.ku(2103593240)),
						GetAttributeValue(nodes[index], StringTable.ku(2103593317)),
						section
					});
				}
			}
		}
	}
	/// <summary>
	/// Flags numeric node values outside 0 to 100 inclusive as error 5 (FractionItemOutOfRange).
	/// The error row always gets an empty element name, and the parent name goes only into the
	/// shared fifthValue field.
	/// </summary>
	private void CheckPercentageRange(string section, XmlNodeList nodes, bool useParentName)
	{
		string elementName = string.Empty;
		string itemName = string.Empty;
		for (int index = 0; index < nodes.Count; index++)
		{
			this.currentContext = GetAttributeValue(nodes[index], StringTable.ku(2103602831));
			itemName = GetAttributeValue(nodes[index], StringTable.ku(2103593612));
			if (useParentName)
			{
				this.fifthValue = nodes[index].ParentNode.Name.Replace(':', '_');
			}
			else
			{
				this.fifthValue = string.Empty;
			}
			// Both bounds are inclusive. Under this test 100 and 0 pass, while 100.5 and -0.1 are
			// flagged.
			if (ValueConverter.bpa(nodes[index].InnerText) > 100.0 || ValueConverter.bpa(nodes[index].InnerText) < 0.0)
			{
				AddError(section, StringTable.ku(2103586142) + nodes[index].InnerText + StringTable.ku(2103577101) + itemName, 5, elementName, this.currentContext, ReportValidator3.ValidationRule.FractionItemOutOfRange, itemName, new string[]
				{
					GetAttributeValue(nodes[index], StringTable.ku(2103593302)),
					string.Empty,
					string.Empty,
					string.Empty
				});
			}
		}
	}
	/// <summary>
	/// Reports each value that occurs more than once in values as error 10 (ContextNotProvided),
	/// keyed by periodKey and contextId. Lists of zero or one value are skipped.
	/// </summary>
	private void CheckDuplicateItems(string section, string elementName, List<string> values, string periodKey, string dimension, string member, string axis, string contextId)
	{
		bool found = false;
		string duplicate = string.Empty;
		if (values.Count > 1)
		{
			for (int i = 0; i < values.Count; i++)
			{
				found = false;
				// The inner scan stops at the first other index holding an equal value. Each
				// occurrence of a repeated value therefore finds a partner and builds the same
				// message.
				for (int j = 0; j < values.Count; j++)
				{
					if (i != j && values[i] == values[j])
					{
						found = true;
						duplicate = values[i];
						break;
					}
				}
				if (found)
				{
					if (dimension == string.Empty)
					{
						string message = StringTable.ku(2103586142) + duplicate + StringTable.ku(2103577212) + FormatPeriod(contextId, periodKey) + StringTable.ku(2103596035);
						// The Select on resultTable suppresses a row already recorded for this
						// element and message. With values "10","20","10", index 0 and index 2
						// both build the same message, and only the first adds an error.
						if (this.resultTable.Select(StringTable.ku(2103586719) + SqlEscaper.Escape(elementName.Replace(StringTable.ku(2103599810), StringTable.ku(2103593171))) + StringTable.ku(2103577178) + SqlEscaper.Escape(message) + StringTable.ku(2103599985)).Length <= 0)
						{
							this.resultTable = AddError(elementName, message, 10, elementName.Replace(':', '_'), string.Empty, ReportValidator3.ValidationRule.ContextNotProvided, periodKey, new string[]
							{
								contextId
							});
						}
					}
					else
					{
						// A dimensioned fact names the dimension with three substrings removed,
						// and it also passes dimension and axis in the argument array.
						string message = string.Concat(new string[]
						{
							StringTable.ku(2103586142),
							duplicate,
							StringTable.ku(2103577271),
							dimension.Replace(StringTable.ku(2103596990), string.Empty).Replace(StringTable.ku(2103596943), string.Empty).Replace(StringTable.ku(2103598713), string.Empty),
							StringTable.ku(2103596954),
							FormatPeriod(contextId, periodKey),
							StringTable.ku(2103596035)
						});
						if (this.resultTable.Select(StringTable.ku(2103586719) + SqlEscaper.Escape(elementName.Replace(StringTable.ku(2103599810), StringTable.ku(2103593171))) + StringTable.ku(2103577178) + SqlEscaper.Escape(message) + StringTable.ku(2103599985)).Length <= 0)
						{
							this.resultTable = AddError(elementName, message, 10, elementName.Replace(':', '_'), string.Empty, ReportValidator3.ValidationRule.ContextNotProvided, periodKey, new string[]
							{
								contextId,
								dimension,
								string.Empty,
								axis
							});
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Returns true when a required header item is missing, after adding the matching error, and
	/// false once entity code and report nature are loaded. As a side effect it sets
	/// ReportDatabase.blb.
	/// </summary>
	private bool LoadReportHeader()
	{
		XmlNodeList nodes;
		string key = string.Empty;
		ScheduleEntry entry = new ScheduleEntry();
		// With a periodEnd in 2024, the label and key become prefix + "2023" + separator + "2024".
		// Assigning through the indexer replaces any entry already stored under that key.
		if (this.currentContextRule == null)
		{
			key = string.Empty;
			entry.SetKind(ReportFactory.PeriodType.Instant);
			entry.SetEndedAt(ValueConverter.bpl(this.periodEnd));
			string previousYear = ValueConverter.bpf(this.periodEnd.Year - 1);
			entry.SetLabel(StringTable.ku(2103577243) + previousYear + StringTable.ku(2103577318) + ValueConverter.bpf(this.periodEnd.Year));
			key = StringTable.ku(2103577243) + previousYear + StringTable.ku(2103577318) + ValueConverter.bpf(this.periodEnd.Year);
			this.rules[key] = entry;
			this.currentContextRule = entry;
			if (this.currentPeriodRule != null)
			{
				entry.SetSource(this.currentPeriodRule.GetSource());
			}
		}
		// A prior context entry is built only when a prior period rule exists, and its source is
		// copied from that rule unconditionally.
		if (this.priorPeriodRule != null && this.priorContextRule == null)
		{
			key = string.Empty;
			entry = new ScheduleEntry();
			entry.SetKind(ReportFactory.PeriodType.Instant);
			entry.SetEndedAt(ValueConverter.bpl(this.priorPeriodEnd));
			string priorPreviousYear = ValueConverter.bpf(this.priorPeriodEnd.Year - 1);
			entry.SetLabel(StringTable.ku(2103577243) + priorPreviousYear + StringTable.ku(2103577318) + ValueConverter.bpf(this.priorPeriodEnd.Year));
			key = StringTable.ku(2103577243) + priorPreviousYear + StringTable.ku(2103577318) + ValueConverter.bpf(this.priorPeriodEnd.Year);
			this.rules[key] = entry;
			this.priorContextRule = entry;
			entry.SetSource(this.priorPeriodRule.GetSource());
		}
		// The context entries above are registered before this check, so they remain in rules even
		// when the method returns early here.
		if (this.currentPeriodRule == null)
		{
			AddError(StringTable.ku(2103577330), StringTable.ku(2103577290) + this.periodStart.ToString(StringTable.ku(2103598782)) + StringTable.ku(2103598733) + this.periodEnd.ToString(StringTable.ku(2103598782)) + StringTable.ku(2103596035), 0, string.Empty, string.Empty, ReportValidator3.ValidationRule.NoContextFound, string.Empty, new string[0]);
			return true;
		}
		// Each query splices the current period's label into an XPath expression, so the label
		// must be valid inside that expression.
		nodes = this.xmlDocument.SelectNodes(StringTable.ku(2103579956) + this.currentPeriodRule.GetLabel() + StringTable.ku(2103595973), this.namespaceManager);
		if (nodes.Count == 0)
		{
			AddError(StringTable.ku(2103580014), StringTable.ku(2103579974), 0, string.Empty, string.Empty, ReportValidator3.ValidationRule.ContentOfReport, string.Empty, new string[0]);
			return true;
		}
		this.entityCode = nodes[0].InnerText;
		if (this.entityCode.ToLower() == StringTable.ku(2103580094))
		{
			this.entityCode = StringTable.ku(2103580059);
		}
		// This value is optional: fourthValue is reset to empty and filled only when a node is
		// found.
		nodes = this.xmlDocument.SelectNodes(StringTable.ku(2103580131) + this.currentPeriodRule.GetLabel() + StringTable.ku(2103595973), this.namespaceManager);
		this.fourthValue = string.Empty;
		if (nodes.Count > 0)
		{
			this.fourthValue = nodes[0].InnerText;
		}
		nodes = this.xmlDocument.SelectNodes(StringTable.ku(2103580125) + this.currentPeriodRule.GetLabel() + StringTable.ku(2103595973), this.namespaceManager);
		if (nodes.Count == 0)
		{
			AddError(StringTable.ku(2103579754), StringTable.ku(2103579715), 0, string.Empty, string.Empty, ReportValidator3.ValidationRule.NatureOfReport, string.Empty, new string[0]);
			return true;
		}
		this.reportNature = nodes[0].InnerText;
		// Any nature other than the Standalone name, compared case-insensitively, selects
		// Consolidated.
		if (this.reportNature.ToLower() == ValueConverter.bpf(ReportFactory.BuildMode.Standalone).ToLower())
		{
			ReportDatabase.blb = ReportFactory.BuildMode.Standalone;
		}
		else
		{
			ReportDatabase.blb = ReportFactory.BuildMode.Consolidated;
		}
		return false;
	}
}
