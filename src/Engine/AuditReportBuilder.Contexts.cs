using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

internal sealed partial class AuditReportBuilder : ReportValidator3
{
    /// <summary>
    /// Orders two date strings by the four characters at offset 6, then the two at offset 3, then
    /// the two at offset 0, so "05-03-2021" sorts after "10-01-2021": the year groups tie and the
    /// middle group "03" beats "01". The sign of the result follows String.Compare, and a string
    /// shorter than six characters makes it throw.
    /// </summary>
    int CompareDateStrings(string a, string b)
    {
        var by = String.Compare(a, 6, b, 6, 4);
        if (by == 0)
        {
            by = String.Compare(a, 3, b, 3, 2);
        }
        if (by == 0)
        {
            by = String.Compare(a, 0, b, 0, 2);
        }
        return by;
    }

    /// <summary>
    /// Splits the value on commas after trimming commas from both ends. It keeps a running minimum
    /// and maximum under CompareDateStrings, seeded from two table strings, and parses only the
    /// maximum. An item too short for CompareDateStrings throws there, and a maximum not matching
    /// the format throws FormatException.
    /// </summary>
    public DateTime ParseLatestDate(object objt)
    {
        string[] vpar = ValueConverter.bpf(objt).Trim(',').Split(',');
        string mid = StringTable.ku(2103577436);
        string mod = StringTable.ku(2103577523);
        foreach (string item in vpar)
        {
            if (CompareDateStrings(item, mid) < 0)
                mid = item;
            if (CompareDateStrings(item, mod) > 0)
                mod = item;

        }
        var res = DateTime.ParseExact(mod, StringTable.ku(2103598782), null);

        return res;
    }

    /// <summary>
    /// For each node, the InnerText is checked against the pattern, and a miss records an error
    /// with code 13 under ValidPANNumber. With IOM the context name comes from the parent element,
    /// otherwise from the node itself, with ':' turned into '_' in both cases.
    /// </summary>
    void ValidatePanNodes(string cntx, XmlNodeList xLExplicitMemberNmLst, bool IOM)
    {
        string strContext = string.Empty;
        string pattern = StringTable.ku(2103676867);

        for (int k = 0; k < xLExplicitMemberNmLst.Count; k++)
        {
            // Description is a shared member, so it holds the last node's value after the loop.
            Description = GetAttributeValue(xLExplicitMemberNmLst[k], StringTable.ku(2103602831));

            if (IOM)
                strContext = xLExplicitMemberNmLst[k].ParentNode.Name.Replace(':', '_');
            else
                strContext = xLExplicitMemberNmLst[k].Name.Replace(':', '_');

            if (!Regex.IsMatch(ValueConverter.bpf(xLExplicitMemberNmLst[k].InnerText), pattern))
            {
                // When this attribute is empty the shorter message is used, otherwise the message
                // quotes it and three more attribute values are passed to AddError.
                if (GetAttributeValue(xLExplicitMemberNmLst[k], StringTable.ku(2103593230)) == string.Empty)
                {
                    AddError(cntx, StringTable.ku(2103676448) + xLExplicitMemberNmLst[k].InnerText + StringTable.ku(2103676460) + GetAttributeValue(xLExplicitMemberNmLst[k], StringTable.ku(2103593612)) + StringTable.ku(2103596035), 13, strContext, Description, ValidationRule.ValidPANNumber, GetAttributeValue(xLExplicitMemberNmLst[k], StringTable.ku(2103593612)));
                }
                else
                {
                    AddError(cntx, StringTable.ku(2103676448) + xLExplicitMemberNmLst[k].InnerText + StringTable.ku(2103676515) + GetAttributeValue(xLExplicitMemberNmLst[k], StringTable.ku(2103593230)) + StringTable.ku(2103596035), 13, strContext, Description, ValidationRule.ValidPANNumber, GetAttributeValue(xLExplicitMemberNmLst[k], StringTable.ku(2103593612)), GetAttributeValue(xLExplicitMemberNmLst[k], StringTable.ku(2103593230)), GetAttributeValue(xLExplicitMemberNmLst[k], StringTable.ku(2103593240)), GetAttributeValue(xLExplicitMemberNmLst[k], StringTable.ku(2103593317)));
                }
            }
        }


    }

    /// <summary>
    /// Values from 0 to 100 inclusive pass, and anything outside that range records the same code-5
    /// Percent error naming the attribute read into strPat; strContext is passed through as an
    /// empty string.
    /// </summary>
    void ValidatePercentages(string cntx, XmlNodeList xLExplicitMemberNmLst, bool IOM)
    {
        string strContext = string.Empty;

        string strPat = string.Empty;

        for (int k = 0; k < xLExplicitMemberNmLst.Count; k++)
        {
            Description = GetAttributeValue(xLExplicitMemberNmLst[k], StringTable.ku(2103602831));

            strPat = GetAttributeValue(xLExplicitMemberNmLst[k], StringTable.ku(2103593612));

            if (ValueConverter.bpa(xLExplicitMemberNmLst[k].InnerText) > 100)
            {
                AddError(cntx, StringTable.ku(2103676495) + strPat, 5, strContext, Description, ValidationRule.Percent, strPat);
            }

            if (ValueConverter.bpa(xLExplicitMemberNmLst[k].InnerText) < 0)
            {
                AddError(cntx, StringTable.ku(2103676495) + strPat, 5, strContext, Description, ValidationRule.Percent, strPat);
            }
        }

    }

    /// <summary>
    /// Scans every pair of entries in cntxDim for equal strings, and for each position that has a
    /// twin builds a ValidContextOverlap message. The message names the entry and the period built
    /// by FormatPeriod from fStrt and taxsonomydate.
    /// </summary>
    private void ReportDuplicateEntries(string DateInstantvalue, string cntx, List<string> cntxDim, string taxsonomydate, string ty, string header, string fEnd, string fStrt)
    {
        bool isdupli = false;
        string errdim = string.Empty;
        if (cntxDim.Count > 1)
        {

            for (int i = 0; i < cntxDim.Count; i++)
            {
                isdupli = false;

                // The inner loop stops at the first equal entry at another index, so errdim is
                // that entry's value.
                for (int j = 0; j < cntxDim.Count; j++)
                {

                    if (i != j)
                    {
                        if (cntxDim[i] == cntxDim[j])
                        {
                            isdupli = true;
                            errdim = cntxDim[i];
                            break;
                        }
                    }

                }
                if (isdupli)
                {
                    string bjt;
                    if (ty == string.Empty)
                    {
                        bjt = StringTable.ku(2103676554) + errdim + StringTable.ku(2103676573) + FormatPeriod(fStrt, taxsonomydate) + StringTable.ku(2103596035);
                        // Filters resultTable on the escaped context and message text, and
                        // AddError runs only when no row comes back. For ["A","B","A"], positions
                        // 0 and 2 build the same text, and the second is added only if this Select
                        // finds no row for it.
                        var ds = resultTable.Select(StringTable.ku(2103586719) + SqlEscaper.Escape(cntx.Replace(StringTable.ku(2103599810), StringTable.ku(2103593171))) + StringTable.ku(2103577178) + SqlEscaper.Escape(bjt) + StringTable.ku(2103599985));
                        if (ds.Length <= 0)
                        {
                            resultTable = AddError(cntx, bjt, 10, cntx.Replace(':', '_'), string.Empty, ValidationRule.ValidContextOverlap, taxsonomydate, fStrt);
                        }

                    }
                    else
                    {
                        // When ty is set, three substrings are removed from it before it goes into
                        // the message, and fEnd is passed to AddError only in this branch.
                        bjt = StringTable.ku(2103676554) + errdim + StringTable.ku(2103676660) + ty.Replace(StringTable.ku(2103596990), string.Empty).Replace(StringTable.ku(2103596943), string.Empty).Replace(StringTable.ku(2103598605), string.Empty) + StringTable.ku(2103596954) + FormatPeriod(fStrt, taxsonomydate) + StringTable.ku(2103596035);
                        var ds = resultTable.Select(StringTable.ku(2103586719) + SqlEscaper.Escape(cntx.Replace(StringTable.ku(2103599810), StringTable.ku(2103593171))) + StringTable.ku(2103577178) + SqlEscaper.Escape(bjt) + StringTable.ku(2103599985));
                        if (ds.Length <= 0)
                        {
                            resultTable = AddError(cntx, bjt, 10, cntx.Replace(':', '_'), string.Empty, ValidationRule.ValidContextOverlap, taxsonomydate, fStrt, ty, string.Empty, fEnd);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fills in any missing current or prior context rule with an Instant entry, then reports
    /// whether the current period rule is absent. It returns true after recording a NoContextFound
    /// error that quotes periodStart and periodEnd, and returns false otherwise.
    /// </summary>
    private bool InitializeContexts()
    {
        string cntxid = string.Empty;
        ScheduleEntry d1Cntx = new ScheduleEntry();
        if (currentContextRule == null)
        {
            cntxid = string.Empty;
            d1Cntx.SetKind(ReportFactory.PeriodType.Instant);
            d1Cntx.SetEndedAt(ValueConverter.bpl(periodEnd));
            var pdy = ValueConverter.bpf(periodEnd.Year - 1);
            // The label and the key in rules are built from the same parts, so for periodEnd in
            // 2023 both hold "2022" and "2023" joined by the table strings; an existing rule under
            // that key is replaced.
            d1Cntx.SetLabel(StringTable.ku(2103577243) + pdy + StringTable.ku(2103577318) + ValueConverter.bpf(periodEnd.Year));
            cntxid = StringTable.ku(2103577243) + pdy + StringTable.ku(2103577318) + ValueConverter.bpf(periodEnd.Year);
            rules[cntxid] = d1Cntx;
            currentContextRule = d1Cntx;

        }
        // The prior-period context is created only when a prior period rule exists and no prior
        // context rule has been set, and it ends at priorPeriodEnd.
        if (priorPeriodRule != null && priorContextRule == null)
        {
            d1Cntx = new ScheduleEntry();
            cntxid = string.Empty;
            d1Cntx.SetKind(ReportFactory.PeriodType.Instant);
            d1Cntx.SetEndedAt(ValueConverter.bpl(priorPeriodEnd));
            var pdy = ValueConverter.bpf(priorPeriodEnd.Year - 1);
            d1Cntx.SetLabel(StringTable.ku(2103577243) + pdy + StringTable.ku(2103577318) + ValueConverter.bpf(priorPeriodEnd.Year));
            cntxid = StringTable.ku(2103577243) + pdy + StringTable.ku(2103577318) + ValueConverter.bpf(priorPeriodEnd.Year);
            rules[cntxid] = d1Cntx;
            priorContextRule = d1Cntx;
        }
        if (currentPeriodRule == null)
        {
            string ajk = StringTable.ku(2103577330);
            AddError(ajk, StringTable.ku(2103577290) + periodStart.ToString(StringTable.ku(2103598782)) + StringTable.ku(2103598733) + periodEnd.ToString(StringTable.ku(2103598782)) + StringTable.ku(2103596035), 0, string.Empty, string.Empty, ValidationRule.NoContextFound, string.Empty);
            return true;
        }

        return false;
    }
}
