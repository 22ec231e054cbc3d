/*
 * Runs a table-driven set of rule checks over an XML instance document and returns the results as
 * a sorted, numbered table. Validate picks a rules table by report kind and resolves each row's
 * element against the element and definition tables. It maps the row's code text to a case number
 * through a lazily built static dictionary, and that case queries xmlDocument with XPath through
 * namespaceManager. Failed checks go through AddError, and the Description field carries the last
 * fact's description across facts and rows. After the rule loop a second pass checks each selected
 * fact's context members against the mapping, member and default tables, and the result view is
 * then sorted and numbered from 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;

internal sealed partial class AuditReportBuilder : ReportValidator3
{
    /// <summary>
    /// Runs the rule table checks of the cost audit and cost compliance taxonomies
    /// against the loaded instance document and returns the numbered results.
    /// </summary>
    public override DataTable Validate()
    {
        // InitializeContexts acts as a gate. When it returns true, the method hands back
        // resultTable as it stands, so no base checks, rule rows, dimension pass or renumbering
        // run on that path. The caller then receives the live field rather than the copy that
        // ToTable makes at the end of the method.
        if (InitializeContexts())
        {
            return resultTable;
        }
        base.Validate();
        new CostRules();
        // elements is searched with Rows.Find on the underscore form of each element name. That
        // requires the table returned by GetElements to have a primary key on that form, because
        // DataRowCollection.Find throws MissingPrimaryKeyException when no primary key is defined.
        DataTable elements = dataSource.GetElements();
        dataSource.GetOrdering();
        // These three configuration tables are loaded once per call. memberTable and defaultTable
        // are read only by the dimension pass after the rule loop, and lookupTable is filtered
        // only by case 25. Its DefaultView.RowFilter therefore stays set once that case has run,
        // for the rest of the call.
        DataTable memberTable = Options.QueryTable(StringTable.Get(2103597501));
        DataTable defaultTable = Options.QueryTable(StringTable.Get(2103597506));
        DataTable lookupTable = Options.QueryTable(StringTable.Get(2103684086));
        // definitions is queried per row to find the element's group. Case 16 and the dimension
        // pass fetch the table again through GetDefinitions for pattern lookups instead of reusing
        // this reference.
        DataTable definitions = dataSource.GetDefinitions();
        dataSource.GetEnumerations();
        DataTable rules;
        // others and group are declared outside the row loop. Every case that reads others assigns
        // it first. group keeps its last value when none of a row's definition rows carries the
        // kind-specific marker, so the exclusion test further down can see a group taken from an
        // earlier row.
        XmlNodeList others = null;
        string group = string.Empty;
        // The report kind chooses the rules query that drives the loop. Cost audit reads one
        // table, and every other kind, including cost compliance, reads the second.
        if (dataSource.Kind == ReportFactory.ReportType.CostAudit)
        {
            rules = Options.QueryTable(StringTable.Get(2103684060));
        }
        else
        {
            rules = Options.QueryTable(StringTable.Get(2103683687));
        }

        // Rows are processed in table order. A row whose element is not in the elements table,
        // whose group is excluded, or whose code text is not in the index is skipped without
        // producing any result.
        for (int row = 0; row < rules.Rows.Count; row++)
        {
            // The seven columns of a rules row are read as text. ruleCode selects the case and
            // elementName is the fact being checked. param1 to param5 are case-specific arguments
            // whose meaning changes per case: element names, axis lists split on ',' or '|',
            // flags, operations and dates. They are re-read for every row, so a case that
            // reassigns param4 affects only the rest of that row.
            string ruleCode = ValueConverter.ToText(rules.Rows[row][StringTable.Get(2103597056)]);
            string elementName = ValueConverter.ToText(rules.Rows[row][StringTable.Get(2103599993)]);
            string param1 = ValueConverter.ToText(rules.Rows[row][StringTable.Get(2103583984)]);
            string param2 = ValueConverter.ToText(rules.Rows[row][StringTable.Get(2103583946)]);
            string param3 = ValueConverter.ToText(rules.Rows[row][StringTable.Get(2103584425)]);
            string param4 = ValueConverter.ToText(rules.Rows[row][StringTable.Get(2103586526)]);
            string param5 = ValueConverter.ToText(rules.Rows[row][StringTable.Get(2103683754)]);
            // Element names appear in two spellings: with ':' for XPath qualified names and with
            // '_' for table keys. Here ':' becomes '_' so that Rows.Find matches the key; for
            // example "p:Item" is looked up as "p_Item".
            DataRow elementRow = elements.Rows.Find(elementName.Replace(':', '_'));
            if (elementRow == null)
            {
                continue;
            }
            // periodKind is 1 when the element row's column, lowercased, equals a fixed
            // string-table value, and 2 for anything else, including an empty cell. It chooses
            // between currentContextRule and currentPeriodRule for periodLabel, for the
            // required-fact check in case 0 and for the expected context in case 1.
            int periodKind = ValueConverter.ToText(elementRow[StringTable.Get(2103598487)]).ToLower() == StringTable.Get(2103593711) ? 1 : 2;
            // periodLabel is computed for every row but is read only by the messages of case 40.
            string periodLabel = ValueConverter.ToText(periodKind == 1 ? currentContextRule.GetLabel() : currentPeriodRule.GetLabel());
            // nodes holds every fact of the element, found by prefixing the colon form of the name
            // with a fixed XPath fragment. Many cases loop over it directly, and others replace it
            // with a narrower query first. Replacing it has no effect on later rows because it is
            // recomputed here for each row.
            XmlNodeList nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName.Replace('_', ':')), namespaceManager);
            // Matching definition rows are found with DataTable.Select on the underscore name.
            // SqlEscaper.Escape is applied to the name so that quote characters inside it are
            // escaped in the filter expression.
            DataRow[] definitionRows = definitions.Select(string.Concat(StringTable.Get(2103597166), SqlEscaper.Escape(elementName.Replace(':', '_')), StringTable.Get(2103599985)));
            if (definitionRows != null && definitionRows.Length > 0)
            {
                // When several definition rows match, the last one whose group column contains the
                // kind-specific marker text sets group, and rows without the marker leave it
                // unchanged. The marker differs between cost audit and cost compliance, and any
                // other kind never updates group in this branch.
                for (int d = 0; d < definitionRows.Length; d++)
                {
                    if (dataSource.Kind == ReportFactory.ReportType.CostAudit)
                    {
                        if (ValueConverter.ToText(definitionRows[d][StringTable.Get(2103597177)]).Contains(StringTable.Get(2103683769)))
                        {
                            group = ValueConverter.ToText(definitionRows[d][StringTable.Get(2103597177)]);
                        }
                    }
                    else if (dataSource.Kind == ReportFactory.ReportType.CostCompliance && ValueConverter.ToText(definitionRows[d][StringTable.Get(2103597177)]).Contains(StringTable.Get(2103683727)))
                    {
                        group = ValueConverter.ToText(definitionRows[d][StringTable.Get(2103597177)]);
                    }
                }
            }
            else
            {
                DataRow[] fallbackRows = definitions.Select(string.Concat(StringTable.Get(2103597166), SqlEscaper.Escape(elementName.Replace(':', '_')), StringTable.Get(2103599985)));
                group = fallbackRows.Length > 0 ? ValueConverter.ToText(fallbackRows[0][StringTable.Get(2103597177)]) : string.Empty;
            }
            // Only cost-audit runs skip rows whose group is listed in StringTables.EmptyListA;
            // compliance rows are never skipped here. Array.IndexOf compares whole strings with
            // ordinary equality, so a difference in case or surrounding spaces means no match and
            // the row is kept.
            if (dataSource.Kind == ReportFactory.ReportType.CostAudit && Array.IndexOf(StringTables.EmptyListA, group) >= 0)
            {
                continue;
            }
            if (ruleCode == null)
            {
                continue;
            }
            // The code-to-case index is built on the first row that reaches this point and stored
            // in the static XbrlLookupTables.TextIndex. Later rows and later Validate calls on any
            // instance reuse it. Each resolved text maps to its position in keyIds, and that
            // position is the case number the switch runs.
            if (XbrlLookupTables.TextIndex == null)
            {
                // keyIds lists the string-table ids of the rule code texts in case order. The
                // first id maps to case 0, the second to case 1, and the last of the 46 to 45.
                // Inserting or reordering an entry therefore shifts every later code onto a
                // different case.
                int[] keyIds =
                {
                    2103597126, 2103597297, 2103597262, 2103597860, 2103597922, 2103597642, 2103683741, 2103597936,
                    2103597719, 2103683777, 2103597910, 2103597791, 2103597601, 2103597822, 2103584088, 2103584179,
                    2103584196, 2103597967, 2103584157, 2103686435, 2103597748, 2103584237, 2103686462, 2103686509,
                    2103686573, 2103686542, 2103686632, 2103686601, 2103686194, 2103686164, 2103686249, 2103686210,
                    2103686237, 2103686328, 2103686369, 2103686397, 2103686352, 2103686962, 2103686922, 2103687014,
                    2103686978, 2103686998, 2103583889, 2103687083, 2103687040, 2103687064
                };
                // The capacity matches the 46 ids. Dictionary.Add throws ArgumentException on a
                // duplicate key, so every id in keyIds must resolve to a distinct string or
                // building the index fails on the first row.
                Dictionary<string, int> index = new Dictionary<string, int>(46);
                for (int k = 0; k < keyIds.Length; k++)
                {
                    index.Add(StringTable.Get(keyIds[k]), k);
                }
                XbrlLookupTables.TextIndex = index;
            }
            int ruleIndex;
            // TryGetValue is an exact, case-sensitive match on the code text. A code that is not
            // in the index skips the row silently, so a misspelt code in the rules table produces
            // no result at all.
            if (!XbrlLookupTables.TextIndex.TryGetValue(ruleCode, out ruleIndex))
            {
                continue;
            }

            switch (ruleIndex)
            {
                // Case 0 passes the whole element, its facts, periodKind and a false flag to
                // CheckRequiredRules. Which facts are required and what is reported is decided
                // there.
                case 0:
                    CheckRequiredRules(elementName, nodes, periodKind, false);
                    break;

                case 1:
                {
                    // Case 1 first handles an absent element. With no facts, a single error names
                    // the current context label, and the loop below does not run for this row.
                    if (nodes.Count == 0)
                    {
                        AddError(elementName, string.Concat(StringTable.Get(2103687157), currentContextRule.GetLabel(), StringTable.Get(2103596035)), 3, string.Empty, string.Empty,
                            ValidationRule.Rule4, currentContextRule.GetLabel(), new[] { string.Empty, string.Empty, string.Empty });
                        break;
                    }
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        // ctx is the fact's context reference. Facts whose context
                        // IsCurrentOrPriorRule rejects are ignored, so only facts in accepted
                        // contexts can be reported.
                        string ctx = GetAttributeValue(node, StringTable.Get(2103593302));
                        if (!IsCurrentOrPriorRule(ctx))
                        {
                            continue;
                        }
                        // With periodKind 1 the fact must use currentContextRule's context,
                        // otherwise currentPeriodRule's. Any accepted fact in the other context is
                        // reported, and its three detail attributes are passed so that the result
                        // can point back at that fact.
                        if (periodKind == 1)
                        {
                            if (currentContextRule.GetContextId() != ctx)
                            {
                                AddError(elementName, string.Concat(StringTable.Get(2103686693), currentContextRule.GetLabel(), StringTable.Get(2103596035)), 3, string.Empty,
                                    GetAttributeValue(node, StringTable.Get(2103602831)), ValidationRule.Rule4, currentContextRule.GetLabel(),
                                    new[] { GetAttributeValue(node, StringTable.Get(2103593230)), GetAttributeValue(node, StringTable.Get(2103593240)), GetAttributeValue(node, StringTable.Get(2103593317)) });
                            }
                        }
                        else if (currentPeriodRule.GetContextId() != ctx)
                        {
                            AddError(elementName, string.Concat(StringTable.Get(2103686693), currentPeriodRule.GetLabel(), StringTable.Get(2103596035)), 3, string.Empty,
                                GetAttributeValue(node, StringTable.Get(2103602831)), ValidationRule.Rule4, currentPeriodRule.GetLabel(),
                                new[] { GetAttributeValue(node, StringTable.Get(2103593230)), GetAttributeValue(node, StringTable.Get(2103593240)), GetAttributeValue(node, StringTable.Get(2103593317)) });
                        }
                    }
                    break;
                }

                case 2:
                {
                    // Case 2 narrows nodes before checking. A non-empty param2 filters the element
                    // through a fixed XPath fragment. Otherwise, a param3 of the form "0,X"
                    // filters by X: "0,Axis" selects on Axis, while "1,Axis" keeps the element's
                    // full fact list.
                    if (param2 != string.Empty)
                    {
                        nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName, StringTable.Get(2103686677), param2, StringTable.Get(2103595973)), namespaceManager);
                    }
                    else if (param3 != string.Empty && ValueConverter.ToInt(param3.Split(',')[0]) == 0)
                    {
                        nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName, StringTable.Get(2103686677), param3.Split(',')[1], StringTable.Get(2103595973)), namespaceManager);
                    }
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        // When param3 contains a comma, facts whose numeric value is zero or
                        // negative are skipped, so only positive amounts need the companion param1
                        // fact.
                        if (param3.Contains(',') && ValueConverter.ToDouble(node.InnerText) <= 0d)
                        {
                            continue;
                        }
                        // Description is an instance field set before any error is raised.
                        // AddError calls in this iteration, and later rows that do not set it
                        // themselves, pass this value on.
                        Description = GetAttributeValue(node, StringTable.Get(2103602831));
                        string ctx = GetAttributeValue(node, StringTable.Get(2103593302));
                        string unit = GetAttributeValue(node, StringTable.Get(2103593612));
                        // The companion param1 fact must share ctx. When param3 has a comma or the
                        // fact is dimensional, it must also carry the same member attribute.
                        // Finding any companion fact skips the current fact.
                        if (param3.Contains(',') || GetAttributeValue(node, StringTable.Get(2103593230)) != string.Empty)
                        {
                            others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103582997), ctx, StringTable.Get(2103595910),
                                GetAttributeValue(node, StringTable.Get(2103593240)), StringTable.Get(2103595973)), namespaceManager);
                        }
                        else
                        {
                            others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103582997), ctx, StringTable.Get(2103595973)), namespaceManager);
                        }
                        if (others.Count != 0)
                        {
                            continue;
                        }
                        string member = GetAttributeValue(node, StringTable.Get(2103593240));
                        // memberLabel keeps only the text after the last '#', with '~' turned into
                        // spaces, so "x#y#Cost~Centre" becomes "Cost Centre". A member with no '#'
                        // is used whole, because LastIndexOf returns -1 and the substring then
                        // starts at 0.
                        string memberLabel = member.Substring(member.LastIndexOf('#') + 1).Replace('~', ' ');
                        // The message variant is chosen in this order: param4 equal to a fixed
                        // string-table value, then a comma in param3, then whether the fact has a
                        // dimension. The first variant reports against param1 and passes 80 as the
                        // numeric argument, where the other three pass 3 and two of them report
                        // against the element.
                        if (param4 == StringTable.Get(2103686756))
                        {
                            AddError(param1, string.Concat(StringTable.Get(2103686775), elementName, StringTable.Get(2103686816), GetAttributeValue(node, StringTable.Get(2103593230)),
                                StringTable.Get(2103686787), memberLabel, StringTable.Get(2103686801), param2.Substring(param2.LastIndexOf('/') + 1), StringTable.Get(2103596954),
                                FormatPeriod(ctx, unit), StringTable.Get(2103596035)), 80, string.Empty, Description, ValidationRule.Rule5, unit,
                                new[] { ctx, GetAttributeValue(node, StringTable.Get(2103593230)), string.Empty, param3, param1 });
                        }
                        else if (param3.Contains(','))
                        {
                            // In this variant param4 is treated as a path and only its last '/'
                            // segment is shown, so "a/b/Member" appears as "Member". The details
                            // array carries param5, the member and the full param4.
                            AddError(param1, string.Concat(StringTable.Get(2103583047), elementName, StringTable.Get(2103686814), ValueConverter.ToDouble(node.InnerText),
                                StringTable.Get(2103686894), param5, StringTable.Get(2103686787), memberLabel, StringTable.Get(2103686801), param4.Substring(param4.LastIndexOf('/') + 1),
                                StringTable.Get(2103596954), FormatPeriod(ctx, unit), StringTable.Get(2103596035)), 3, string.Empty, Description, ValidationRule.Rule5, unit,
                                new[] { ctx, param5, member, param4, param1 });
                        }
                        else if (GetAttributeValue(node, StringTable.Get(2103593230)) == string.Empty)
                        {
                            AddError(elementName, string.Concat(StringTable.Get(2103685430), param1, StringTable.Get(2103685401), FormatPeriod(ctx, unit), StringTable.Get(2103596035)),
                                3, string.Empty, Description, ValidationRule.Rule5, unit,
                                new[] { ctx, GetAttributeValue(node, StringTable.Get(2103593230)), member, GetAttributeValue(node, StringTable.Get(2103593317)), param1 });
                        }
                        else
                        {
                            AddError(elementName, string.Concat(StringTable.Get(2103685430), param1, StringTable.Get(2103685493), GetAttributeValue(node, StringTable.Get(2103593230)),
                                FormatPeriod(ctx, unit), StringTable.Get(2103596035)), 3, string.Empty, Description, ValidationRule.Rule5, unit,
                                new[] { ctx, GetAttributeValue(node, StringTable.Get(2103593230)), member, GetAttributeValue(node, StringTable.Get(2103593317)), param1 });
                        }
                    }
                    break;
                }

                case 3:
                {
                    // Case 3 reads the member attribute of every param1 fact returned by a fixed
                    // XPath. It then requires, for each distinct member, an elementName fact
                    // carrying that member.
                    others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103575153), param1.Replace(':', '_'), StringTable.Get(2103587042)), namespaceManager);
                    // members has one slot per param1 fact. A member already seen leaves its slot
                    // null, so repeated members are looked up only once.
                    string[] members = new string[others.Count];
                    for (int i = 0; i < others.Count; i++)
                    {
                        if (Array.IndexOf(members, GetAttributeValue(others[i], StringTable.Get(2103593240))) == -1)
                        {
                            members[i] = GetAttributeValue(others[i], StringTable.Get(2103593240));
                        }
                    }
                    for (int m = 0; m < members.Length; m++)
                    {
                        if (members[m] != null || ValueConverter.ToText(members[m]) != string.Empty)
                        {
                            // The lookup joins elementName and the member through a fixed
                            // fragment. An empty result produces one error per missing member,
                            // with currentPeriodRule's context in the details whatever context the
                            // param1 fact was in.
                            XmlNodeList matches = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName, StringTable.Get(2103583405), members[m], StringTable.Get(2103595973)), namespaceManager);
                            if (matches.Count == 0)
                            {
                                AddError(elementName, string.Concat(StringTable.Get(2103685470), param1, StringTable.Get(2103595694), param2.Replace(':', '_'), StringTable.Get(2103583258)),
                                    3, string.Empty, Description, ValidationRule.Rule6, string.Empty,
                                    new[] { currentPeriodRule.GetContextId(), param2.Replace(':', '_'), members[m], string.Empty });
                            }
                        }
                    }
                    break;
                }

                case 4:
                    // Case 4 calls CheckSignedValues only when the element has facts. Its return
                    // value is not used here, whereas case 12 stops the row when it is false.
                    if (nodes.Count > 0)
                    {
                        CheckSignedValues(elementName, nodes, false);
                    }
                    break;

                case 5:
                {
                    // Case 5 compares each date fact with the first param1 fact found through the
                    // attribute that other cases store as unit, and flags spans longer than 18
                    // months.
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        Description = GetAttributeValue(node, StringTable.Get(2103602831));
                        string unit = GetAttributeValue(node, StringTable.Get(2103593612));
                        string[] details = { GetAttributeValue(node, StringTable.Get(2103593230)), GetAttributeValue(node, StringTable.Get(2103593240)), GetAttributeValue(node, StringTable.Get(2103593317)) };
                        DateTime reported;
                        DateTime compared;
                        // DateTime.TryParse uses the current culture, so the accepted formats
                        // depend on the machine's settings. A fact that does not parse gives a
                        // Rule39 error quoting its raw text instead of a span check.
                        if (DateTime.TryParse(node.InnerText, out reported))
                        {
                            others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103582724), unit, StringTable.Get(2103595973)), namespaceManager);
                            // A parsable fact with no comparison fact produces nothing.
                            if (others.Count == 0)
                            {
                                continue;
                            }
                            if (DateTime.TryParse(others[0].InnerText, out compared))
                            {
                                // months counts calendar months inclusively and ignores days.
                                // Reported 2022-04-15 and compared 2023-09-30 give 12*1 + 9 - 4 =
                                // 17, plus 1 makes 18, which is not above 18, so there is no
                                // error; a month later gives 19 and an error. Math.Abs makes the
                                // order of the two dates irrelevant.
                                int months = Math.Abs(12 * (compared.Year - reported.Year) + compared.Month - reported.Month) + 1;
                                if (months > 18)
                                {
                                    // Both dates are parsed again through ValueConverter.ToDate
                                    // and formatted with a fixed string-table format, so the
                                    // message can show them in a different form from the raw text.
                                    resultTable = AddError(elementName, string.Concat(StringTable.Get(2103685514), ValueConverter.ToDate(node.InnerText).ToString(StringTable.Get(2103586083)),
                                        StringTable.Get(2103586429), param1, StringTable.Get(2103586384), ValueConverter.ToDate(others[0].InnerText).ToString(StringTable.Get(2103586083)),
                                        StringTable.Get(2103685533), FormatPeriod(GetAttributeValue(node, StringTable.Get(2103593302)), unit)),
                                        20, string.Empty, Description, ValidationRule.Rule62, unit, details);
                                }
                            }
                            else
                            {
                                resultTable = AddError(param1, string.Concat(StringTable.Get(2103685588), others[0].InnerText, StringTable.Get(2103685172), unit),
                                    20, string.Empty, string.Empty, ValidationRule.Rule39, unit, details);
                            }
                        }
                        else
                        {
                            resultTable = AddError(elementName, string.Concat(StringTable.Get(2103685588), node.InnerText, StringTable.Get(2103685172), unit),
                                20, string.Empty, Description, ValidationRule.Rule39, unit, details);
                        }
                    }
                    break;
                }

                case 6:
                {
                    // Case 6 reports once when the element has no facts. The message names param1,
                    // param2 and the current period context, and the loop below then has nothing
                    // to visit.
                    if (nodes.Count <= 0)
                    {
                        resultTable = AddError(elementName, string.Concat(StringTable.Get(2103685219), param1, StringTable.Get(2103685294), param2, StringTable.Get(2103595682), currentPeriodRule.GetContextId()),
                            20, string.Empty, Description, ValidationRule.Rule72, currentPeriodRule.GetContextId(), new[] { string.Empty, string.Empty, string.Empty });
                    }
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        // Only facts in currentPeriodRule's context are checked; facts in any
                        // other context are skipped without a report.
                        if (GetAttributeValue(node, StringTable.Get(2103593302)) != currentPeriodRule.GetContextId())
                        {
                            continue;
                        }
                        Description = GetAttributeValue(node, StringTable.Get(2103602831));
                        // param1 and param2 are looked up across the whole document rather than
                        // per context, and only the first fact of each is used: param1 supplies
                        // the end date and param2 the start date. If either element has no fact,
                        // the current fact is skipped silently.
                        others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1), namespaceManager);
                        XmlNodeList startNodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param2), namespaceManager);
                        if (others.Count <= 0 || startNodes.Count <= 0)
                        {
                            continue;
                        }
                        string unit = GetAttributeValue(node, StringTable.Get(2103593612));
                        string[] details = { GetAttributeValue(node, StringTable.Get(2103593230)), GetAttributeValue(node, StringTable.Get(2103593240)), GetAttributeValue(node, StringTable.Get(2103593317)) };
                        DateTime end;
                        DateTime start;
                        if (DateTime.TryParse(others[0].InnerText, out end))
                        {
                            if (DateTime.TryParse(startNodes[0].InnerText, out start))
                            {
                                // The inclusive month count is the same as in case 5. Start
                                // 2022-04-01 and end 2023-03-31 give 12*1 + 3 - 4 = 11, plus 1
                                // makes 12, so a declared 12 passes and any other declared integer
                                // is reported. The declared text is converted with
                                // ValueConverter.ToInt.
                                int months = Math.Abs(12 * (end.Year - start.Year) + end.Month - start.Month) + 1;
                                if (months != ValueConverter.ToInt(node.InnerText))
                                {
                                    resultTable = AddError(elementName, string.Concat(StringTable.Get(2103586142), node.InnerText, StringTable.Get(2103685250), param1, StringTable.Get(2103685294), param2,
                                        StringTable.Get(2103685374), months, StringTable.Get(2103685341), FormatPeriod(GetAttributeValue(node, StringTable.Get(2103593302)), unit)),
                                        20, string.Empty, Description, ValidationRule.Rule72, unit, details);
                                }
                            }
                            else
                            {
                                resultTable = AddError(param1, string.Concat(StringTable.Get(2103586461), unit), 20, string.Empty, string.Empty, ValidationRule.Rule39, unit, details);
                            }
                        }
                        else
                        {
                            resultTable = AddError(elementName, string.Concat(StringTable.Get(2103586461), unit), 20, string.Empty, Description, ValidationRule.Rule39, unit, details);
                        }
                    }
                    break;
                }

                case 7:
                {
                    if (nodes.Count <= 0)
                    {
                        break;
                    }
                    // DateTime.Now is read once, before the loop, so every fact in this row is
                    // compared with the same local instant. A value equal to that instant is not
                    // reported, and values that fail to parse are ignored here, unlike in case 5.
                    DateTime now = DateTime.Now;
                    DateTime value;
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        Description = GetAttributeValue(node, StringTable.Get(2103602831));
                        param4 = GetAttributeValue(node, StringTable.Get(2103593230));
                        if (DateTime.TryParse(node.InnerText, out value) && value > now)
                        {
                            AddError(elementName, string.Concat(StringTable.Get(2103583432), value.ToString(StringTable.Get(2103586083)), StringTable.Get(2103685935),
                                FormatPeriod(GetAttributeValue(node, StringTable.Get(2103593302)), GetAttributeValue(node, StringTable.Get(2103593612)))),
                                16, string.Empty, Description, ValidationRule.Rule63, GetAttributeValue(node, StringTable.Get(2103593612)),
                                new[] { GetAttributeValue(node, StringTable.Get(2103593302)), GetAttributeValue(node, StringTable.Get(2103593230)), GetAttributeValue(node, StringTable.Get(2103593240)), GetAttributeValue(node, StringTable.Get(2103593317)) });
                        }
                    }
                    break;
                }

                case 8:
                {
                    // Case 8 acts only on facts whose boolean, as converted by
                    // ValueConverter.ToBool, equals param1's boolean; facts with the other value
                    // are skipped.
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        Description = GetAttributeValue(node, StringTable.Get(2103602831));
                        if (ValueConverter.ToBool(node.InnerText) != ValueConverter.ToBool(param1))
                        {
                            continue;
                        }
                        string ctx = GetAttributeValue(node, StringTable.Get(2103593302));
                        string unit = GetAttributeValue(node, StringTable.Get(2103593612));
                        string dimension = GetAttributeValue(node, StringTable.Get(2103593230));
                        // The required param2 fact must share ctx. A plain fact also needs a match
                        // on the unit attribute, while a dimensional fact needs a match on member
                        // instead. Any match means the condition is met.
                        if (dimension == string.Empty)
                        {
                            others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param2, StringTable.Get(2103582997), ctx, StringTable.Get(2103583081), unit, StringTable.Get(2103595973)), namespaceManager);
                        }
                        else
                        {
                            others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param2, StringTable.Get(2103582997), ctx, StringTable.Get(2103595910),
                                GetAttributeValue(node, StringTable.Get(2103593240)), StringTable.Get(2103595973)), namespaceManager);
                        }
                        if (others.Count != 0)
                        {
                            continue;
                        }
                        // Errors name param2 as the missing element and use Rule19. The
                        // dimensional variant adds the dimension and member to both the message
                        // and the details.
                        if (dimension == string.Empty)
                        {
                            resultTable = AddError(param2, string.Concat(StringTable.Get(2103586766), elementName, StringTable.Get(2103685909), node.InnerText, StringTable.Get(2103596954),
                                FormatPeriod(ctx, unit), StringTable.Get(2103596035)), 3, string.Empty, string.Empty, ValidationRule.Rule19, unit,
                                new[] { ctx, string.Empty, string.Empty, string.Empty });
                        }
                        else
                        {
                            resultTable = AddError(param2, string.Concat(StringTable.Get(2103586766), elementName, StringTable.Get(2103685909), node.InnerText, StringTable.Get(2103595694), dimension,
                                StringTable.Get(2103685994), GetAttributeValue(node, StringTable.Get(2103593240)), StringTable.Get(2103595682), FormatPeriod(ctx, unit), StringTable.Get(2103596035)),
                                3, string.Empty, string.Empty, ValidationRule.Rule19, unit,
                                new[] { ctx, param4, GetAttributeValue(node, StringTable.Get(2103593240)), param5, param2.Replace(StringTable.Get(2103598622), StringTable.Get(2103598605)) });
                        }
                    }
                    break;
                }

                case 9:
                {
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        Description = GetAttributeValue(node, StringTable.Get(2103602831));
                        // Case 9 compares the fact's text with param1 case-insensitively, and only
                        // matching facts require the param2 fact.
                        if (ValueConverter.ToText(node.InnerText).ToLower() != param1.ToLower())
                        {
                            continue;
                        }
                        string ctx = GetAttributeValue(node, StringTable.Get(2103593302));
                        // When param2 equals a fixed string-table value, only facts in
                        // currentPeriodRule's context are checked.
                        if (ctx != currentPeriodRule.GetContextId() && param2 == StringTable.Get(2103686010))
                        {
                            continue;
                        }
                        string unit = GetAttributeValue(node, StringTable.Get(2103593612));
                        string dimension = GetAttributeValue(node, StringTable.Get(2103593230));
                        // When param4 equals a fixed string-table value, the lookup matches on
                        // context alone. Otherwise a plain fact also matches on the unit attribute
                        // and a dimensional one on member, the same split as case 8. The three
                        // message variants follow the same three branches.
                        if (param4 == StringTable.Get(2103686060))
                        {
                            others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param2, StringTable.Get(2103582997), ctx, StringTable.Get(2103595973)), namespaceManager);
                        }
                        else if (dimension == string.Empty)
                        {
                            others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param2, StringTable.Get(2103582997), ctx, StringTable.Get(2103583081), unit, StringTable.Get(2103595973)), namespaceManager);
                        }
                        else
                        {
                            others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param2, StringTable.Get(2103582997), ctx, StringTable.Get(2103595910),
                                GetAttributeValue(node, StringTable.Get(2103593240)), StringTable.Get(2103595973)), namespaceManager);
                        }
                        if (others.Count != 0)
                        {
                            continue;
                        }
                        if (param4 == StringTable.Get(2103686060))
                        {
                            AddError(param2, string.Concat(StringTable.Get(2103583047), elementName, StringTable.Get(2103583066), ValueConverter.ToText(node.InnerText), StringTable.Get(2103600053),
                                dimension == string.Empty ? string.Empty : string.Concat(StringTable.Get(2103686801), dimension, StringTable.Get(2103686075)),
                                StringTable.Get(2103686037), FormatPeriod(ctx, unit)), 3, string.Empty, string.Empty, ValidationRule.Rule5, unit,
                                new[] { ctx, string.Empty, string.Empty, string.Empty });
                        }
                        else if (dimension == string.Empty)
                        {
                            AddError(param2, string.Concat(StringTable.Get(2103583047), elementName, StringTable.Get(2103583066), ValueConverter.ToText(node.InnerText), StringTable.Get(2103583151),
                                FormatPeriod(ctx, unit)), 3, string.Empty, string.Empty, ValidationRule.Rule5, unit,
                                new[] { ctx, dimension, GetAttributeValue(node, StringTable.Get(2103593240)), GetAttributeValue(node, StringTable.Get(2103593317)) });
                        }
                        else
                        {
                            AddError(param2, string.Concat(StringTable.Get(2103583047), elementName, StringTable.Get(2103583066), ValueConverter.ToText(node.InnerText), StringTable.Get(2103583126),
                                dimension, FormatPeriod(ctx, unit)), 3, string.Empty, string.Empty, ValidationRule.Rule5, unit,
                                new[] { ctx, dimension, GetAttributeValue(node, StringTable.Get(2103593240)), GetAttributeValue(node, StringTable.Get(2103593317)), param2.Replace(StringTable.Get(2103599810), StringTable.Get(2103593171)) });
                        }
                    }
                    break;
                }

                case 10:
                    // Case 10 passes all of the element's facts to ValidatePanNodes when there is
                    // at least one.
                    if (nodes.Count > 0)
                    {
                        ValidatePanNodes(elementName, nodes, false);
                    }
                    break;

                case 11:
                {
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        Description = GetAttributeValue(node, StringTable.Get(2103602831));
                        // Case 11 considers only facts whose lowercased text equals a fixed
                        // string-table value.
                        if (node.InnerText.ToLower() != StringTable.Get(2103585263))
                        {
                            continue;
                        }
                        string ctx = GetAttributeValue(node, StringTable.Get(2103593302));
                        string unit = GetAttributeValue(node, StringTable.Get(2103593612));
                        string dimension = GetAttributeValue(node, StringTable.Get(2103593230));
                        string member = GetAttributeValue(node, StringTable.Get(2103593240));
                        string suffix = GetAttributeValue(node, StringTable.Get(2103593317));
                        // When the fact's dimension equals param4, either a param1 or a param2
                        // fact with the same unit attribute satisfies the rule, and an error
                        // appears only when both are absent. For any other dimension, param1 alone
                        // is required and the error is reported against param1.
                        if (dimension == param4)
                        {
                            others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103582724), unit, StringTable.Get(2103595973)), namespaceManager);
                            XmlNodeList secondNodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param2, StringTable.Get(2103582724), unit, StringTable.Get(2103595973)), namespaceManager);
                            if (others.Count == 0 && secondNodes.Count == 0)
                            {
                                resultTable = AddError(elementName, string.Concat(StringTable.Get(2103686141), param1, StringTable.Get(2103584878), param2, StringTable.Get(2103584835),
                                    FormatPeriod(ctx, unit), StringTable.Get(2103584854)), 3, string.Empty, Description, ValidationRule.Rule64, unit,
                                    new[] { ctx, dimension, member, suffix, string.Concat(param1, StringTable.Get(2103603319), param2) });
                            }
                        }
                        else
                        {
                            others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103582724), unit, StringTable.Get(2103595973)), namespaceManager);
                            if (others.Count == 0)
                            {
                                resultTable = AddError(param1, string.Concat(StringTable.Get(2103685691), elementName, StringTable.Get(2103685653), FormatPeriod(ctx, unit), StringTable.Get(2103584854)),
                                    3, string.Empty, string.Empty, ValidationRule.Rule64, unit, new[] { ctx, dimension, member, suffix, param1 });
                            }
                        }
                    }
                    break;
                }

                case 12:
                {
                    // Case 12 runs CheckSignedValues first and ends the row when it returns false,
                    // so no comparison below is reported unless that check passes.
                    if (!CheckSignedValues(elementName, nodes, false))
                    {
                        break;
                    }
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        Description = GetAttributeValue(node, StringTable.Get(2103602831));
                        string unit = GetAttributeValue(node, StringTable.Get(2103593612));
                        others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103582724), unit, StringTable.Get(2103595973)), namespaceManager);
                        // The fact's decimal value must not exceed the first param1 fact with the
                        // same unit attribute: 120 against 100 is reported, while 100 against 100
                        // is not. A fact with no param1 counterpart is skipped.
                        if (others.Count <= 0 || ValueConverter.ToDecimal(node.InnerText) <= ValueConverter.ToDecimal(others[0].InnerText))
                        {
                            continue;
                        }
                        string ctx = GetAttributeValue(node, StringTable.Get(2103593302));
                        string dimension = GetAttributeValue(node, StringTable.Get(2103593230));
                        string[] details = { ctx, dimension, GetAttributeValue(node, StringTable.Get(2103593240)), GetAttributeValue(node, StringTable.Get(2103593317)), param1 };
                        if (dimension == string.Empty)
                        {
                            AddError(elementName, string.Concat(StringTable.Get(2103586142), node.InnerText, StringTable.Get(2103585998), param1, StringTable.Get(2103586623), others[0].InnerText,
                                StringTable.Get(2103575724), FormatPeriod(ctx, unit), StringTable.Get(2103583258)), 6, string.Empty, Description, ValidationRule.Rule65, unit, details);
                        }
                        else
                        {
                            AddError(elementName, string.Concat(StringTable.Get(2103586142), node.InnerText, StringTable.Get(2103585998), param1, StringTable.Get(2103586623), others[0].InnerText,
                                StringTable.Get(2103586587), dimension, StringTable.Get(2103596954), FormatPeriod(ctx, unit), StringTable.Get(2103583258)),
                                6, string.Empty, Description, ValidationRule.Rule65, unit, details);
                        }
                    }
                    break;
                }

                case 13:
                {
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        Description = GetAttributeValue(node, StringTable.Get(2103602831));
                        string ctx = GetAttributeValue(node, StringTable.Get(2103593302));
                        others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103582997), ctx, StringTable.Get(2103595973)), namespaceManager);
                        // Case 13 reports a fact whose trimmed, lowercased text equals that of the
                        // first param1 fact in the same context, so the two elements must hold
                        // different values. Without a param1 fact the rule is silent for that
                        // fact.
                        if (others.Count <= 0 || node.InnerText.Trim().ToLower() != others[0].InnerText.Trim().ToLower())
                        {
                            continue;
                        }
                        string unit = GetAttributeValue(node, StringTable.Get(2103593612));
                        string dimension = GetAttributeValue(node, StringTable.Get(2103593230));
                        string[] details = { ctx, dimension, GetAttributeValue(node, StringTable.Get(2103593240)), GetAttributeValue(node, StringTable.Get(2103593317)) };
                        // The two messages differ only in whether the unit or the dimension is
                        // named.
                        if (dimension == string.Empty)
                        {
                            resultTable = AddError(elementName, string.Concat(StringTable.Get(2103598230), node.InnerText.Trim(), StringTable.Get(2103685700), param1, StringTable.Get(2103685802),
                                others[0].InnerText.Trim(), StringTable.Get(2103585948), unit, StringTable.Get(2103596035)), 12, string.Empty, Description, ValidationRule.Rule20, unit, details);
                        }
                        else
                        {
                            resultTable = AddError(elementName, string.Concat(StringTable.Get(2103598230), node.InnerText.Trim(), StringTable.Get(2103685700), param1, StringTable.Get(2103685802),
                                others[0].InnerText.Trim(), StringTable.Get(2103585093), dimension, StringTable.Get(2103596035)), 12, string.Empty, Description, ValidationRule.Rule20, unit, details);
                        }
                    }
                    break;
                }

                case 14:
                {
                    // Case 14 replaces nodes with a targeted query and reports when nothing is
                    // found. For an element whose name contains a fixed text, the first param2
                    // fact is read as a date and compared with a fixed date from the string table.
                    // On or after that date the param4 axis is used, and before it param5. If
                    // param2 has no fact, nodes keeps the element's own facts.
                    if (elementName.Contains(StringTable.Get(2103685763)))
                    {
                        nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param2), namespaceManager);
                        if (nodes.Count > 0)
                        {
                            if (ValueConverter.ToDate(nodes[0].InnerText) >= ValueConverter.ToDate(StringTable.Get(2103685859)))
                            {
                                nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103588522), elementName.Replace(':', '_'), StringTable.Get(2103596019), param4, StringTable.Get(2103595973)), namespaceManager);
                            }
                            else
                            {
                                // param4 takes param5's value so that the details below name the
                                // axis that was actually queried.
                                param4 = param5;
                                nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103588522), elementName.Replace(':', '_'), StringTable.Get(2103596019), param5, StringTable.Get(2103595973)), namespaceManager);
                            }
                        }
                    }
                    else if (param4 == string.Empty)
                    {
                        // For other elements, an empty param4 queries the element under a fixed
                        // name replacement, and a non-empty param4 adds that value to the query.
                        nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103588767), elementName.Replace(StringTable.Get(2103599810), StringTable.Get(2103593171)), StringTable.Get(2103595973)), namespaceManager);
                    }
                    else
                    {
                        nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103588767), elementName.Replace(StringTable.Get(2103599810), StringTable.Get(2103593171)), StringTable.Get(2103596019), param4, StringTable.Get(2103595973)), namespaceManager);
                    }
                    if (nodes.Count != 0)
                    {
                        break;
                    }
                    // At most one error is raised per row, placed in the current period context,
                    // with the converted element name and param4 in the details.
                    AddError(elementName, StringTable.Get(2103588862), 18, string.Empty, Description, ValidationRule.Rule27, string.Empty,
                        new[] { currentPeriodRule.GetContextId(), elementName.Replace(StringTable.Get(2103599810), StringTable.Get(2103593171)), string.Empty, param4 });
                    break;
                }

                case 15:
                {
                    string[] dimensions = null;
                    // Case 15 replaces nodes with param1's facts when param1 is set. If param5 is
                    // given, they are filtered by its first comma-separated entry, and dimensions
                    // keeps the full split for the lookups below.
                    if (param1 != string.Empty)
                    {
                        if (param5 != string.Empty)
                        {
                            dimensions = param5.Split(',');
                            nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103685874), dimensions[0], StringTable.Get(2103595973)), namespaceManager);
                        }
                        else
                        {
                            nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1), namespaceManager);
                        }
                    }
                    // elementKey is the element name under a fixed string replacement. It is used
                    // both in the lookup XPath and in the result details.
                    string elementKey = elementName.Replace(StringTable.Get(2103599810), StringTable.Get(2103593171));
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        string ctx = GetAttributeValue(node, StringTable.Get(2103593302));
                        // When param4 equals a fixed string-table value, only a param2 of 0
                        // applies, and only to positive facts in the current context or current
                        // period. The first such fact with no elementKey fact in its context
                        // raises one error, and the loop then stops.
                        if (param4 == StringTable.Get(2103583964))
                        {
                            if (ValueConverter.ToInt(param2) != 0 || !(ValueConverter.ToDecimal(node.InnerText) > 0m) || ctx != currentContextRule.GetContextId() && ctx != currentPeriodRule.GetContextId())
                            {
                                continue;
                            }
                            others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103588767), elementKey, StringTable.Get(2103582751), ctx, StringTable.Get(2103595973)), namespaceManager);
                            if (others.Count != 0)
                            {
                                continue;
                            }
                            AddError(elementName, string.Concat(StringTable.Get(2103587192), param1, StringTable.Get(2103586831), FormatPeriod(ctx, GetAttributeValue(node, StringTable.Get(2103593612)))),
                                18, string.Empty, string.Empty, ValidationRule.Rule28, string.Empty, new[] { ctx, elementKey, string.Empty, string.Empty });
                            break;
                        }
                        // Otherwise a param2 of 0 requires an elementKey fact in the context of
                        // every positive fact, with one error for each fact that lacks it.
                        if (ValueConverter.ToInt(param2) == 0)
                        {
                            if (ValueConverter.ToDecimal(node.InnerText) > 0m)
                            {
                                others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103588767), elementKey, StringTable.Get(2103582751), ctx, StringTable.Get(2103595973)), namespaceManager);
                                if (others.Count == 0)
                                {
                                    AddError(elementName, string.Concat(StringTable.Get(2103587192), param1, StringTable.Get(2103586831), FormatPeriod(ctx, GetAttributeValue(node, StringTable.Get(2103593612)))),
                                        18, string.Empty, string.Empty, ValidationRule.Rule28, string.Empty, new[] { ctx, elementKey, string.Empty, string.Empty });
                                }
                            }
                        }
                        else if (ValueConverter.ToText(param2) == StringTable.Get(2103595352) && ValueConverter.ToBool(node.InnerText))
                        {
                            if (dimensions == null)
                            {
                                others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103588767), elementKey, StringTable.Get(2103582751), ctx, StringTable.Get(2103595973)), namespaceManager);
                            }
                            else if (dimensions.Length == 1)
                            {
                                others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103588767), elementKey, StringTable.Get(2103582751), ctx, StringTable.Get(2103596019), dimensions[0], StringTable.Get(2103595973)), namespaceManager);
                            }
                            else if (dimensions.Length > 1)
                            {
                                others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103588767), elementKey, StringTable.Get(2103582751), ctx, StringTable.Get(2103596019), dimensions[1], StringTable.Get(2103595973)), namespaceManager);
                            }
                            if (others != null && others.Count == 0)
                            {
                                string dimension = string.Empty;
                                if (dimensions != null)
                                {
                                    if (dimensions.Length == 1)
                                    {
                                        dimension = ValueConverter.ToText(dimensions[0]);
                                    }
                                    else if (dimensions.Length > 1)
                                    {
                                        dimension = ValueConverter.ToText(dimensions[1]);
                                    }
                                }
                                AddError(elementName, string.Concat(StringTable.Get(2103587192), param1, StringTable.Get(2103685824), FormatPeriod(ctx, GetAttributeValue(node, StringTable.Get(2103593612)))),
                                    18, string.Empty, string.Empty, ValidationRule.Rule28, string.Empty, new[] { ctx, elementKey, string.Empty, dimension });
                                break;
                            }
                        }
                    }
                    break;
                }

                case 16:
                {
                    // Case 16 checks, once per unit among the element's facts, that every element
                    // in the comma-separated param1 has a fact in that unit carrying the element's
                    // axis member. A definition pattern can allow a related element to be absent.
                    string[] related = param1.Split(',');
                    string memberPath = string.Empty;
                    string seenUnits = string.Empty;
                    string missing = string.Empty;
                    // The node selection repeats case 14's date switch between param4 and param5;
                    // other elements always use param4.
                    if (elementName.Contains(StringTable.Get(2103685763)))
                    {
                        nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param2), namespaceManager);
                        if (nodes.Count > 0)
                        {
                            if (ValueConverter.ToDate(nodes[0].InnerText) >= ValueConverter.ToDate(StringTable.Get(2103685859)))
                            {
                                nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103588522), elementName.Replace(':', '_'), StringTable.Get(2103596019), param4, StringTable.Get(2103595973)), namespaceManager);
                            }
                            else
                            {
                                param4 = param5;
                                nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103588522), elementName.Replace(':', '_'), StringTable.Get(2103596019), param5, StringTable.Get(2103595973)), namespaceManager);
                            }
                        }
                    }
                    else
                    {
                        nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103588522), elementName.Replace(':', '_'), StringTable.Get(2103596019), param4, StringTable.Get(2103595973)), namespaceManager);
                    }
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        string ctx = GetAttributeValue(node, StringTable.Get(2103593302));
                        // When param2 equals a fixed string-table value, only facts in the current
                        // context or current period count.
                        if (param2 == StringTable.Get(2103593132) && (ctx != currentContextRule.GetContextId() && ctx != currentPeriodRule.GetContextId()))
                        {
                            continue;
                        }
                        bool complete = true;
                        string unit = GetAttributeValue(node, StringTable.Get(2103593612));
                        // seenUnits is a delimiter-wrapped list of units already handled, so each
                        // unit is checked once per row. With a unit "u1" containing none of the
                        // replaced fragments, the list gains the delimiter, "u1" and the
                        // delimiter, and a later fact in "u1" is skipped.
                        if (seenUnits.ToLower().Contains(string.Concat(StringTable.Get(2103606251), unit.ToLower().Replace(StringTable.Get(2103583732), string.Empty).Replace(StringTable.Get(2103583683), string.Empty), StringTable.Get(2103606251))))
                        {
                            continue;
                        }
                        seenUnits = string.Concat(seenUnits, StringTable.Get(2103606251), unit.Replace(StringTable.Get(2103598598), string.Empty).Replace(StringTable.Get(2103598655), string.Empty), StringTable.Get(2103606251));
                        missing = string.Empty;
                        for (int r = 0; r < related.GetLength(0); r++)
                        {
                            // Entries of param1 equal to a fixed string-table value are
                            // placeholders and are skipped.
                            if (related[r] == StringTable.Get(2103688480))
                            {
                                continue;
                            }
                            memberPath = string.Empty;
                            // The related element is looked for in the fact's unit together with
                            // the element's axis and the param4 member filter, joined by fixed
                            // fragments.
                            XmlNodeList matches = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), related[r], StringTable.Get(2103582724), unit, StringTable.Get(2103688460),
                                elementName.Replace(':', '_'), StringTable.Get(2103596019), param4, StringTable.Get(2103587743)), namespaceManager);
                            // If nothing matches, the lookup is retried in an alternate unit made
                            // by swapping two fixed fragments, in whichever direction the current
                            // unit allows.
                            if (matches.Count <= 0)
                            {
                                string alternateUnit = unit.Contains(StringTable.Get(2103598598))
                                    ? unit.Replace(StringTable.Get(2103598598), StringTable.Get(2103598655))
                                    : unit.Replace(StringTable.Get(2103598655), StringTable.Get(2103598598));
                                matches = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), related[r], StringTable.Get(2103582724), alternateUnit, StringTable.Get(2103688460),
                                    elementName.Replace(':', '_'), StringTable.Get(2103596019), param4, StringTable.Get(2103587743)), namespaceManager);
                            }
                            memberPath = GetAttributeValue(node, StringTable.Get(2103593240));
                            // The definitions are searched for rows linking the related element
                            // and this element, and their pattern texts are concatenated.
                            // MatchesAnyPattern then reports whether the fact's member path, split
                            // on '>', fits any of them, and a match makes the absence acceptable.
                            DataRow[] patternRows = dataSource.GetDefinitions().Select(string.Concat(StringTable.Get(2103599972),
                                SqlEscaper.Escape(related[r].Replace(StringTable.Get(2103599810), StringTable.Get(2103593171))), StringTable.Get(2103574908),
                                elementName.Replace(StringTable.Get(2103599810), StringTable.Get(2103593171)), StringTable.Get(2103574879)));
                            bool allowed = false;
                            string patterns = string.Empty;
                            for (int p = 0; p < patternRows.Length; p++)
                            {
                                patterns += ValueConverter.ToText(patternRows[p][StringTable.Get(2103601661)]);
                            }
                            if (patternRows.Length > 0)
                            {
                                allowed = dataSource.MatchesAnyPattern(memberPath.Split('>'), patterns);
                            }
                            // A related element counts as missing only when neither the lookup nor
                            // the patterns account for it. missing accumulates such names joined
                            // by a fixed separator and is cleared for each new unit.
                            if (matches.Count <= 0 && !allowed)
                            {
                                complete = false;
                                missing = string.Concat(missing, ValueConverter.ToText(related[r]), StringTable.Get(2103603319));
                            }
                        }
                        if (complete)
                        {
                            continue;
                        }
                        string member = GetAttributeValue(node, StringTable.Get(2103593240));
                        // The message lists the missing names with commas and spaces trimmed from
                        // both ends and three fixed fragments removed, then names the member label
                        // and the period.
                        string message = string.Concat(StringTable.Get(2103688548),
                            missing.Trim(',', ' ').Replace(StringTable.Get(2103598627), string.Empty).Replace(StringTable.Get(2103598636), string.Empty).Replace(StringTable.Get(2103598622), string.Empty),
                            StringTable.Get(2103688512), member.Substring(member.LastIndexOf('#') + 1).Replace('~', ' '), StringTable.Get(2103688539), FormatPeriod(ctx, unit), StringTable.Get(2103596035));
                        // Before reporting, resultTable is searched for a row with the same
                        // element, message, context and member, so a result that is already
                        // recorded is not added a second time.
                        DataRow[] existing = resultTable.Select(string.Concat(StringTable.Get(2103583329), SqlEscaper.Escape(elementName.Replace(':', '_')), StringTable.Get(2103588664),
                            SqlEscaper.Escape(message), StringTable.Get(2103583319), SqlEscaper.Escape(ctx), StringTable.Get(2103688628), SqlEscaper.Escape(member), StringTable.Get(2103599985)));
                        if (existing.Length <= 0)
                        {
                            // The details carry the member path with param4 removed, and the
                            // missing list with its trailing comma trimmed and the name
                            // replacement applied.
                            AddError(elementName, message, 3, string.Empty, Description, ValidationRule.Rule32, ctx,
                                new[] { ctx, GetAttributeValue(node, StringTable.Get(2103593230)), memberPath.Replace(param4, string.Empty), param4,
                                    ValueConverter.ToText(missing).TrimEnd(',').Replace(StringTable.Get(2103599810), StringTable.Get(2103593171)) });
                        }
                    }
                    break;
                }

                case 17:
                {
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        // Case 17 requires every fact's uppercased text to equal a fixed
                        // string-table value. Each other value is reported, with the unit
                        // attribute in the message.
                        if (ValueConverter.ToText(node.InnerText).ToUpper() != StringTable.Get(2103586291))
                        {
                            AddError(elementName, string.Concat(StringTable.Get(2103688591), GetAttributeValue(node, StringTable.Get(2103593612)), StringTable.Get(2103596035)),
                                3, string.Empty, GetAttributeValue(node, StringTable.Get(2103602831)), ValidationRule.Rule37, GetAttributeValue(node, StringTable.Get(2103593612)),
                                new[] { GetAttributeValue(node, StringTable.Get(2103593230)), GetAttributeValue(node, StringTable.Get(2103593240)), GetAttributeValue(node, StringTable.Get(2103593317)) });
                        }
                    }
                    break;
                }

                case 18:
                {
                    // Case 18 collects the distinct contexts of the element's facts the same way
                    // case 3 collects members, leaving null in the slots of repeated contexts.
                    string[] contexts = new string[nodes.Count];
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        if (Array.IndexOf(contexts, GetAttributeValue(nodes[i], StringTable.Get(2103593302))) == -1)
                        {
                            contexts[i] = GetAttributeValue(nodes[i], StringTable.Get(2103593302));
                        }
                    }
                    string elementKey = elementName.Replace(StringTable.Get(2103599810), StringTable.Get(2103593171));
                    // pairKey joins param1 and the element, both under the same fixed replacement,
                    // with a fixed separator. It identifies the pair in the result details.
                    string pairKey = string.Concat(param1.Replace(StringTable.Get(2103599810), StringTable.Get(2103593171)), StringTable.Get(2103603319), elementKey);
                    for (int c = 0; c < contexts.Length; c++)
                    {
                        // plainTotal and dimensionTotal restart at 0 for each context.
                        double plainTotal = 0d;
                        double dimensionTotal = 0d;
                        if (contexts[c] == null && ValueConverter.ToText(contexts[c]) == string.Empty)
                        {
                            continue;
                        }
                        string dimensionName = string.Empty;
                        string lastSuffix = string.Empty;
                        XmlNodeList allFacts = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName), namespaceManager);
                        for (int d = 0; d < allFacts.Count; d++)
                        {
                            lastSuffix = GetAttributeValue(allFacts[d], StringTable.Get(2103593317));
                            dimensionName = GetAttributeValue(allFacts[d], StringTable.Get(2103593230));
                            if (param2.ToLower() == StringTable.Get(2103688642) && GetAttributeValue(nodes[d], StringTable.Get(2103593230)) != string.Empty)
                            {
                                dimensionTotal += ValueConverter.ToDouble(nodes[d].InnerText);
                            }
                        }
                        others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName), namespaceManager);
                        for (int d = 0; d < others.Count; d++)
                        {
                            if (GetAttributeValue(others[d], StringTable.Get(2103593230)) == string.Empty)
                            {
                                plainTotal += ValueConverter.ToDouble(others[d].InnerText);
                            }
                            if (param2.ToLower() != string.Empty)
                            {
                                continue;
                            }
                            XmlNodeList totals = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103582997), ValueConverter.ToText(contexts[c]), StringTable.Get(2103595973)), namespaceManager);
                            string ctx = GetAttributeValue(others[d], StringTable.Get(2103593302));
                            if ((totals.Count == 0 || Math.Round(ValueConverter.ToDouble(plainTotal), 4) != Math.Round(ValueConverter.ToDouble(totals[0].InnerText), 4)) && ctx == ValueConverter.ToText(contexts[c]))
                            {
                                AddError(elementName, string.Concat(StringTable.Get(2103688648), plainTotal, StringTable.Get(2103688231), param1, StringTable.Get(2103688210),
                                    FormatPeriod(ctx, GetAttributeValue(others[d], StringTable.Get(2103593612))), StringTable.Get(2103596035)),
                                    18, string.Empty, string.Empty, ValidationRule.Rule30, ctx,
                                    new[] { ctx, string.Empty, string.Empty, GetAttributeValue(others[d], StringTable.Get(2103593317)), pairKey });
                            }
                            plainTotal = 0d;
                        }
                        if (param2.ToLower() == StringTable.Get(2103688642) && Math.Round(ValueConverter.ToDouble(dimensionTotal), 4) != Math.Round(ValueConverter.ToDouble(plainTotal), 4))
                        {
                            AddError(param1, string.Concat(StringTable.Get(2103688293), elementName, StringTable.Get(2103688257), dimensionTotal, StringTable.Get(2103586587),
                                dimensionName.Replace(StringTable.Get(2103598605), string.Empty), StringTable.Get(2103688269)),
                                18, string.Empty, string.Empty, ValidationRule.Rule30, string.Empty,
                                new[] { GetAttributeValue(allFacts[0], StringTable.Get(2103593302)), string.Empty, string.Empty, lastSuffix, pairKey });
                        }
                    }
                    break;
                }

                case 19:
                {
                    // Case 19 collects distinct contexts, then requires that at least one of the
                    // element's facts in each context is true. When all of them are false, one
                    // error per context is raised using the first fact's context and unit.
                    string[] contexts = new string[nodes.Count];
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        if (Array.IndexOf(contexts, GetAttributeValue(nodes[i], StringTable.Get(2103593302))) == -1)
                        {
                            contexts[i] = GetAttributeValue(nodes[i], StringTable.Get(2103593302));
                        }
                    }
                    for (int c = 0; c < contexts.Length; c++)
                    {
                        if (contexts[c] == null && ValueConverter.ToText(contexts[c]) == string.Empty)
                        {
                            continue;
                        }
                        bool hasTrue = false;
                        XmlNodeList matches = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName, StringTable.Get(2103582997), contexts[c], StringTable.Get(2103595973)), namespaceManager);
                        for (int m = 0; m < matches.Count; m++)
                        {
                            if (ValueConverter.ToBool(matches[m].InnerText))
                            {
                                hasTrue = true;
                            }
                        }
                        if (!hasTrue && matches.Count > 0)
                        {
                            string ctx = GetAttributeValue(matches[0], StringTable.Get(2103593302));
                            string unit = GetAttributeValue(matches[0], StringTable.Get(2103593612));
                            AddError(elementName, string.Concat(StringTable.Get(2103599985), param1, StringTable.Get(2103688324), param2.Replace(':', '_'), StringTable.Get(2103596954),
                                FormatPeriod(ctx, unit), StringTable.Get(2103688386)), 3, string.Empty, Description, ValidationRule.Rule6, unit,
                                new[] { ctx, param2.Replace(':', '_'), string.Empty, param4 });
                        }
                    }
                    break;
                }

                case 20:
                {
                    List<string> values = new List<string>();
                    // Case 20 copies six attributes of each fact into facts, in the order unit,
                    // description, dimension, member, suffix and context, as those attributes are
                    // named elsewhere in this method.
                    string[,] facts = new string[nodes.Count, 6];
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        facts[i, 0] = ValueConverter.ToText(GetAttributeValue(nodes[i], StringTable.Get(2103593612)));
                        facts[i, 1] = ValueConverter.ToText(GetAttributeValue(nodes[i], StringTable.Get(2103602831)));
                        facts[i, 2] = ValueConverter.ToText(GetAttributeValue(nodes[i], StringTable.Get(2103593230)));
                        facts[i, 3] = ValueConverter.ToText(GetAttributeValue(nodes[i], StringTable.Get(2103593240)));
                        facts[i, 4] = ValueConverter.ToText(GetAttributeValue(nodes[i], StringTable.Get(2103593317)));
                        facts[i, 5] = ValueConverter.ToText(GetAttributeValue(nodes[i], StringTable.Get(2103593302)));
                    }
                    for (int f = 0; f < facts.GetLength(0); f++)
                    {
                        values.Clear();
                        // For each fact, all facts of the element with the same context and suffix
                        // are collected, and when there is more than one, their texts go to
                        // ReportDuplicateEntries. Every fact of such a group repeats the lookup,
                        // so a group of three reaches ReportDuplicateEntries three times with the
                        // same values.
                        others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName, StringTable.Get(2103582997), facts[f, 5], StringTable.Get(2103596019), facts[f, 4], StringTable.Get(2103595973)), namespaceManager);
                        for (int o = 0; o < others.Count; o++)
                        {
                            values.Add(ValueConverter.ToText(others[o].InnerText));
                        }
                        if (values.Count > 1)
                        {
                            ReportDuplicateEntries(elementName, elementName, values, facts[f, 0], facts[f, 2], facts[f, 3], facts[f, 4], facts[f, 5]);
                        }
                    }
                    break;
                }

                case 21:
                {
                    string[] contexts = new string[nodes.Count];
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        if (Array.IndexOf(contexts, GetAttributeValue(nodes[i], StringTable.Get(2103593302))) == -1)
                        {
                            contexts[i] = GetAttributeValue(nodes[i], StringTable.Get(2103593302));
                        }
                    }
                    // Case 21 uses param5 in place of param4 for the whole case, as the optional
                    // extra filter in both directions.
                    param4 = param5;
                    string elementKey = elementName.Replace(StringTable.Get(2103599810), StringTable.Get(2103593171));
                    // First direction: in each distinct context, every positive element fact needs
                    // a param1 fact. A plain fact is matched on context alone, a dimensional one
                    // on member plus param4.
                    for (int c = 0; c < contexts.Length; c++)
                    {
                        if (ValueConverter.IsBlank(contexts[c]))
                        {
                            continue;
                        }
                        string ctx = ValueConverter.ToText(contexts[c]);
                        // A non-empty param4 narrows the facts of the context to that filter
                        // before the positive-value test.
                        if (param4 != string.Empty)
                        {
                            nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName, StringTable.Get(2103582997), ctx, StringTable.Get(2103596019), param4, StringTable.Get(2103595973)), namespaceManager);
                        }
                        else
                        {
                            nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName, StringTable.Get(2103582997), ctx, StringTable.Get(2103595973)), namespaceManager);
                        }
                        for (int j = 0; j < nodes.Count; j++)
                        {
                            if (!(ValueConverter.ToDecimal(nodes[j].InnerText) > 0m))
                            {
                                continue;
                            }
                            if (GetAttributeValue(nodes[j], StringTable.Get(2103593230)) == string.Empty)
                            {
                                others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103582997), ctx, StringTable.Get(2103688392)), namespaceManager);
                            }
                            else
                            {
                                others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103582997), ctx, StringTable.Get(2103595910),
                                    GetAttributeValue(nodes[j], StringTable.Get(2103593240)), StringTable.Get(2103688406), param4, StringTable.Get(2103595973)), namespaceManager);
                            }
                            if (others.Count == 0)
                            {
                                AddError(param1, string.Concat(StringTable.Get(2103586766), elementName, StringTable.Get(2103576359),
                                    ValueConverter.ToText(GetAttributeValue(nodes[0], StringTable.Get(2103593230))).Replace(StringTable.Get(2103598605), string.Empty),
                                    StringTable.Get(2103689007), GetAttributeValue(nodes[j], StringTable.Get(2103593240)), StringTable.Get(2103596954),
                                    FormatPeriod(GetAttributeValue(nodes[0], StringTable.Get(2103593302)), GetAttributeValue(nodes[0], StringTable.Get(2103593612))), StringTable.Get(2103596035)),
                                    18, string.Empty, string.Empty, ValidationRule.Rule31, GetAttributeValue(nodes[0], StringTable.Get(2103593612)),
                                    new[] { GetAttributeValue(nodes[0], StringTable.Get(2103593302)), GetAttributeValue(nodes[0], StringTable.Get(2103593230)), GetAttributeValue(nodes[j], StringTable.Get(2103593240)),
                                        GetAttributeValue(nodes[0], StringTable.Get(2103593317)), string.Concat(param1.Replace(StringTable.Get(2103599810), StringTable.Get(2103593171)), StringTable.Get(2103603319), elementKey) });
                            }
                        }
                    }
                    // Second direction: the same test with param1 and the element swapped, over
                    // the contexts of param1's own facts, so that a positive value on either side
                    // needs a partner on the other.
                    nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1), namespaceManager);
                    contexts = new string[nodes.Count];
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        if (Array.IndexOf(contexts, GetAttributeValue(nodes[i], StringTable.Get(2103593302))) == -1)
                        {
                            contexts[i] = GetAttributeValue(nodes[i], StringTable.Get(2103593302));
                        }
                    }
                    for (int c = 0; c < contexts.Length; c++)
                    {
                        if (ValueConverter.IsBlank(contexts[c]))
                        {
                            continue;
                        }
                        string ctx = ValueConverter.ToText(contexts[c]);
                        if (param4 != string.Empty)
                        {
                            nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103582997), ctx, StringTable.Get(2103596019), param4, StringTable.Get(2103595973)), namespaceManager);
                        }
                        else
                        {
                            nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103582997), ctx, StringTable.Get(2103595973)), namespaceManager);
                        }
                        for (int j = 0; j < nodes.Count; j++)
                        {
                            if (!(ValueConverter.ToDecimal(nodes[j].InnerText) > 0m))
                            {
                                continue;
                            }
                            if (GetAttributeValue(nodes[j], StringTable.Get(2103593230)) == string.Empty)
                            {
                                others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName, StringTable.Get(2103582997), ctx, StringTable.Get(2103688392)), namespaceManager);
                            }
                            else
                            {
                                others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName, StringTable.Get(2103582997), ctx, StringTable.Get(2103595910),
                                    GetAttributeValue(nodes[j], StringTable.Get(2103593240)), StringTable.Get(2103688406), param4, StringTable.Get(2103688392)), namespaceManager);
                            }
                            if (others.Count == 0)
                            {
                                AddError(elementName, string.Concat(StringTable.Get(2103586766), param1, StringTable.Get(2103576359),
                                    ValueConverter.ToText(GetAttributeValue(nodes[0], StringTable.Get(2103593230))).Replace(StringTable.Get(2103598605), string.Empty),
                                    StringTable.Get(2103689007), GetAttributeValue(nodes[j], StringTable.Get(2103593240)), StringTable.Get(2103596954),
                                    FormatPeriod(GetAttributeValue(nodes[0], StringTable.Get(2103593302)), GetAttributeValue(nodes[0], StringTable.Get(2103593612))), StringTable.Get(2103596035)),
                                    18, string.Empty, string.Empty, ValidationRule.Rule31, GetAttributeValue(nodes[j], StringTable.Get(2103593612)),
                                    new[] { GetAttributeValue(nodes[0], StringTable.Get(2103593302)), GetAttributeValue(nodes[0], StringTable.Get(2103593230)), GetAttributeValue(nodes[0], StringTable.Get(2103593240)),
                                        GetAttributeValue(nodes[0], StringTable.Get(2103593317)), elementKey });
                            }
                        }
                    }
                    break;
                }

                case 22:
                {
                    string elementKey = elementName.Replace(StringTable.Get(2103599810), StringTable.Get(2103593171));
                    // Case 22 counts the element's facts in the current period through a fixed
                    // XPath and compares the count with the integer in param1's first fact in the
                    // current context. A declared 3 with 2 facts is reported, and a declared value
                    // of 2 or less passes. Without a param1 fact the case ends.
                    nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103689020), elementKey, StringTable.Get(2103582751), currentPeriodRule.GetContextId(), StringTable.Get(2103689071)), namespaceManager);
                    others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103582997), currentContextRule.GetContextId(), StringTable.Get(2103595973)), namespaceManager);
                    if (others.Count <= 0 || ValueConverter.ToInt(others[0].InnerText) <= nodes.Count)
                    {
                        break;
                    }
                    AddError(elementName, string.Concat(StringTable.Get(2103689044), param1.Replace(StringTable.Get(2103598622), string.Empty), StringTable.Get(2103689127), others[0].InnerText,
                        StringTable.Get(2103689151), others[0].InnerText, StringTable.Get(2103689102), elementKey, StringTable.Get(2103596035)),
                        18, string.Empty, Description, ValidationRule.Rule27, string.Empty, new[] { currentPeriodRule.GetContextId(), elementKey, string.Empty, param4 });
                    break;
                }

                case 23:
                {
                    // Case 23 needs a prior period; without priorPeriodRule the row does nothing.
                    if (priorPeriodRule == null)
                    {
                        break;
                    }
                    string elementKey = elementName.Replace(StringTable.Get(2103599810), StringTable.Get(2103593171));
                    string groupKey = param3.Replace(StringTable.Get(2103599810), StringTable.Get(2103593171));
                    // For each param1 fact in the current period and the param3 group, the param2
                    // fact with the same member supplies a value. The document is then searched
                    // for a param2 fact under elementKey and param4 whose context differs from the
                    // current period and whose text equals that value; if one exists, it is
                    // reported in the prior period context.
                    nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103689198), groupKey, StringTable.Get(2103582751),
                        currentPeriodRule.GetContextId(), StringTable.Get(2103596019), param5, StringTable.Get(2103689154)), namespaceManager);
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        string member = GetAttributeValue(nodes[i], StringTable.Get(2103593240));
                        others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param2, StringTable.Get(2103689198), groupKey, StringTable.Get(2103582751),
                            currentPeriodRule.GetContextId(), StringTable.Get(2103596019), param5, StringTable.Get(2103595910), member, StringTable.Get(2103595973)), namespaceManager);
                        if (others.Count <= 0)
                        {
                            continue;
                        }
                        XmlNodeList priorNodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param2, StringTable.Get(2103584260), elementKey, StringTable.Get(2103596019), param4,
                            StringTable.Get(2103689182), currentPeriodRule.GetContextId(), StringTable.Get(2103688761), ValueConverter.ToText(others[0].InnerText), StringTable.Get(2103595973)), namespaceManager);
                        if (priorNodes.Count > 0)
                        {
                            AddError(elementName, string.Concat(StringTable.Get(2103689044), param1.Replace(StringTable.Get(2103598622), string.Empty), StringTable.Get(2103688723), others[0].InnerText,
                                StringTable.Get(2103574688), param3.Replace(StringTable.Get(2103598622), string.Empty), StringTable.Get(2103688776)),
                                18, string.Empty, GetAttributeValue(priorNodes[0], StringTable.Get(2103602831)), ValidationRule.Rule45, string.Empty,
                                new[] { priorPeriodRule.GetContextId(), elementKey, GetAttributeValue(priorNodes[0], StringTable.Get(2103593240)), param4 });
                        }
                    }
                    break;
                }

                case 24:
                {
                    nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName), namespaceManager);
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        if (ValueConverter.ToDouble(node.InnerText) != ValueConverter.ToDouble(1d))
                        {
                            AddError(elementName, string.Concat(StringTable.Get(2103688846), elementName.Replace(StringTable.Get(2103598622), string.Empty), StringTable.Get(2103688862)),
                                18, string.Empty, GetAttributeValue(node, StringTable.Get(2103602831)), ValidationRule.Rule23, string.Empty,
                                new[] { GetAttributeValue(node, StringTable.Get(2103593302)), GetAttributeValue(node, StringTable.Get(2103593230)), GetAttributeValue(node, StringTable.Get(2103593240)), param4 });
                        }
                    }
                    break;
                }

                case 25:
                {
                    // Case 25 cross-checks code facts and name facts against lookupTable. Each
                    // element fact is paired with the param1 fact of the same context, member and
                    // suffix. That code's integer filters the lookup rows, and the element text,
                    // with two fixed fragments removed and lowercased, must equal the first row's
                    // value column treated the same way.
                    XmlNodeList codeFacts = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName), namespaceManager);
                    for (int i = 0; i < codeFacts.Count; i++)
                    {
                        XmlNode fact = codeFacts[i];
                        string ctx = GetAttributeValue(fact, StringTable.Get(2103593302));
                        string suffix = GetAttributeValue(fact, StringTable.Get(2103593317));
                        XmlNodeList codes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103688953), ctx, StringTable.Get(2103688910),
                            GetAttributeValue(fact, StringTable.Get(2103593240)), StringTable.Get(2103596019), suffix, StringTable.Get(2103595973)), namespaceManager);
                        if (codes.Count <= 0)
                        {
                            continue;
                        }
                        // This assignment replaces any earlier filter on lookupTable's shared
                        // default view. The filter then stays in place for later facts and rows
                        // until it is replaced again.
                        lookupTable.DefaultView.RowFilter = string.Concat(StringTable.Get(2103687459), ValueConverter.ToInt(codes[0].InnerText));
                        if (lookupTable.DefaultView.Count > 0 && fact.InnerText.Replace(StringTable.Get(2103590942), string.Empty).Replace(StringTable.Get(2103596954), string.Empty).ToLower()
                            != lookupTable.DefaultView[0][StringTable.Get(2103687483)].ToString().Replace(StringTable.Get(2103596954), string.Empty).ToLower())
                        {
                            AddError(elementName, string.Concat(StringTable.Get(2103687436), GetAttributeValue(fact, StringTable.Get(2103593230)).Replace(':', '_'), StringTable.Get(2103596954),
                                FormatPeriod(ctx, GetAttributeValue(fact, StringTable.Get(2103593612))), StringTable.Get(2103687608), lookupTable.DefaultView[0][StringTable.Get(2103687483)].ToString(),
                                StringTable.Get(2103687664), lookupTable.DefaultView[0][StringTable.Get(2103687638)].ToString(), StringTable.Get(2103687215)),
                                70, string.Empty, GetAttributeValue(fact, StringTable.Get(2103602831)), ValidationRule.Rule67, ctx,
                                new[] { ctx, GetAttributeValue(fact, StringTable.Get(2103593230)), GetAttributeValue(fact, StringTable.Get(2103593240)).Replace(suffix, string.Empty), suffix, elementName.Replace(':', '_') });
                        }
                    }
                    // The reverse check, by name, runs only when the element has no facts at all.
                    if (codeFacts.Count != 0)
                    {
                        break;
                    }
                    XmlNodeList nameFacts = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1), namespaceManager);
                    for (int i = 0; i < nameFacts.Count; i++)
                    {
                        XmlNode fact = nameFacts[i];
                        XmlNodeList codes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName, StringTable.Get(2103583405), GetAttributeValue(fact, StringTable.Get(2103593240)), StringTable.Get(2103595973)), namespaceManager);
                        if (codes.Count <= 0)
                        {
                            continue;
                        }
                        // Here the code is matched as escaped text, and the comparison with the
                        // name column is exact and case-sensitive, unlike the lowercased
                        // comparison in the first check.
                        lookupTable.DefaultView.RowFilter = string.Concat(StringTable.Get(2103687221), SqlEscaper.Escape(ValueConverter.ToText(codes[0].InnerText)), StringTable.Get(2103599985));
                        if (lookupTable.DefaultView.Count > 0 && fact.InnerText.ToString() != lookupTable.DefaultView[0][StringTable.Get(2103687638)].ToString())
                        {
                            string ctx = GetAttributeValue(fact, StringTable.Get(2103593302));
                            string suffix = GetAttributeValue(fact, StringTable.Get(2103593317));
                            AddError(param1, string.Concat(StringTable.Get(2103687180), GetAttributeValue(fact, StringTable.Get(2103593230)).Replace(':', '_'), StringTable.Get(2103596954),
                                FormatPeriod(ctx, GetAttributeValue(fact, StringTable.Get(2103593612))), StringTable.Get(2103687608), lookupTable.DefaultView[0][StringTable.Get(2103687483)].ToString(),
                                StringTable.Get(2103687348), lookupTable.DefaultView[0][StringTable.Get(2103687638)].ToString(), StringTable.Get(2103687215)),
                                70, string.Empty, GetAttributeValue(fact, StringTable.Get(2103602831)), ValidationRule.Rule67, ctx,
                                new[] { ctx, GetAttributeValue(fact, StringTable.Get(2103593230)), GetAttributeValue(fact, StringTable.Get(2103593240)).Replace(suffix, string.Empty), suffix, param1.Replace(':', '_') });
                        }
                    }
                    break;
                }

                case 26:
                {
                    // Case 26 takes the first comma-separated entry of param4 as the main axis.
                    // For each true param2 fact on that axis in the current period, the param1
                    // count for the member on that axis becomes expected, and the counts on up to
                    // three further axes must equal it.
                    string[] axes = param4.Split(',');
                    string member = string.Empty;
                    // expected is declared outside the fact loop, so a fact with no count on the
                    // main axis is compared with the value left by the previous fact, or with 0
                    // for the first.
                    int expected = 0;
                    nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param2, StringTable.Get(2103686677), axes[0], StringTable.Get(2103595973)), namespaceManager);
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        string ctx = GetAttributeValue(node, StringTable.Get(2103593302));
                        if (ValueConverter.ToText(ctx) != currentPeriodRule.GetContextId() || !ValueConverter.ToBool(node.InnerText))
                        {
                            continue;
                        }
                        member = GetAttributeValue(node, StringTable.Get(2103593240));
                        XmlNodeList counts = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103582997), ctx, StringTable.Get(2103595910), axes[0],
                            member, StringTable.Get(2103596019), axes[0], StringTable.Get(2103595973)), namespaceManager);
                        if (counts.Count > 0)
                        {
                            expected = ValueConverter.ToInt(counts[0].InnerText);
                        }
                        // a runs from 1 to at most 3, so with param4 "A,B,C,D,E" the axes B, C and
                        // D are compared and E is ignored. A missing count is reported just like a
                        // different one.
                        for (int a = 1; a < axes.Length && a <= 3; a++)
                        {
                            counts = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103582997), ctx, StringTable.Get(2103687374), axes[a],
                                member, StringTable.Get(2103596019), axes[a], StringTable.Get(2103595973)), namespaceManager);
                            if (counts.Count == 0 || expected != ValueConverter.ToInt(counts[0].InnerText))
                            {
                                AddError(param1, string.Concat(StringTable.Get(2103687969), expected, StringTable.Get(2103687949), member.Substring(member.LastIndexOf('#') + 1).Replace('~', ' '),
                                    StringTable.Get(2103688041), GetAttributeValue(node, StringTable.Get(2103593230)).Replace(':', '_'), StringTable.Get(2103686801),
                                    axes[a].Substring(axes[a].LastIndexOf('/') + 1), StringTable.Get(2103688062), FormatPeriod(ctx, GetAttributeValue(node, StringTable.Get(2103593612))), StringTable.Get(2103583258)),
                                    71, string.Empty, string.Empty, ValidationRule.Rule68, ctx,
                                    new[] { ctx, GetAttributeValue(node, StringTable.Get(2103593230)), member, axes[a], param1.Replace(':', '_') });
                            }
                        }
                    }
                    break;
                }

                case 27:
                {
                    // Case 27 compares counts for the current fact with prior-period facts for
                    // each axis listed in param4. The labels shown in messages come from param3 in
                    // the same order.
                    string[] axes = param4.Split(',');
                    string[] labels = param3.Split(',');
                    string firstKey = param1.Replace(StringTable.Get(2103599810), StringTable.Get(2103593171));
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        string ctx = GetAttributeValue(node, StringTable.Get(2103593302));
                        string member = GetAttributeValue(node, StringTable.Get(2103593240));
                        XmlNodeList counts = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103582997), ctx, StringTable.Get(2103688021), member,
                            StringTable.Get(2103687413), param2, StringTable.Get(2103595973)), namespaceManager);
                        // flags is looked up under the element named by StringTables.ConfigPath,
                        // with a fixed replacement reversed. When that fact is present and false,
                        // it suppresses the true-value error below.
                        XmlNodeList flags = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), StringTables.ConfigPath.Replace(StringTable.Get(2103593171), StringTable.Get(2103599810)),
                            StringTable.Get(2103582997), ctx, StringTable.Get(2103688021), member, StringTable.Get(2103687413), param2, StringTable.Get(2103595973)), namespaceManager);
                        // When the first count query finds nothing, up to three retries use the
                        // first three entries of param4 as the member filter. param4 therefore
                        // needs at least three comma-separated entries whenever the first query
                        // returns nothing.
                        for (int s = 0; s < 3 && counts.Count == 0; s++)
                        {
                            counts = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103582997), ctx, StringTable.Get(2103595910), member,
                                StringTable.Get(2103596019), param4.Split(',')[s], StringTable.Get(2103595973)), namespaceManager);
                        }
                        // Axis index 3 is treated apart. Its prior query has no member filter, and
                        // for a false fact it reports each prior fact whose integer value equals
                        // the first current count.
                        for (int a = 0; a < axes.Length; a++)
                        {
                            if (priorPeriodRule == null)
                            {
                                continue;
                            }
                            XmlNodeList priorNodes;
                            if (a == 3)
                            {
                                priorNodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103582997), priorPeriodRule.GetContextId(),
                                    StringTable.Get(2103596019), axes[a], StringTable.Get(2103595973)), namespaceManager);
                            }
                            else
                            {
                                priorNodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103582997), priorPeriodRule.GetContextId(),
                                    StringTable.Get(2103595910), axes[a], member, StringTable.Get(2103596019), axes[a], StringTable.Get(2103595973)), namespaceManager);
                            }
                            string memberLabel = member.Substring(member.LastIndexOf('#') + 1).Replace('~', ' ');
                            // For a true fact on an axis other than index 3, an error is raised
                            // when no prior fact exists, the flag is absent or true, and more than
                            // one count fact was found.
                            if (ValueConverter.ToBool(node.InnerText))
                            {
                                if (priorNodes.Count == 0 && a != 3 && (flags.Count <= 0 || ValueConverter.ToBool(flags[0].InnerText)) && counts.Count > 1)
                                {
                                    AddError(param1, string.Concat(StringTable.Get(2103688119), counts[0].InnerText, StringTable.Get(2103688162), memberLabel, StringTable.Get(2103595682),
                                        axes[a].Substring(axes[a].LastIndexOf('/') + 1), StringTable.Get(2103688189)),
                                        72, string.Empty, string.Empty, ValidationRule.Rule69, priorPeriodRule.GetContextId(),
                                        new[] { priorPeriodRule.GetContextId(), GetAttributeValue(node, StringTable.Get(2103593230)), member, axes[a], firstKey });
                                }
                            }
                            else if (a == 3)
                            {
                                for (int p = 0; p < priorNodes.Count; p++)
                                {
                                    if (counts.Count == 0 || ValueConverter.ToInt(counts[0].InnerText) != ValueConverter.ToInt(priorNodes[p].InnerText))
                                    {
                                        continue;
                                    }
                                    string priorMember = GetAttributeValue(priorNodes[p], StringTable.Get(2103593240));
                                    AddError(param1, string.Concat(StringTable.Get(2103688155), priorNodes[p].InnerText, StringTable.Get(2103687687),
                                        priorMember.Substring(priorMember.LastIndexOf('#') + 1).Replace('~', ' '), StringTable.Get(2103687693), labels[a], StringTable.Get(2103687784)),
                                        72, string.Empty, string.Empty, ValidationRule.Rule69, priorPeriodRule.GetContextId(),
                                        new[] { priorPeriodRule.GetContextId(), GetAttributeValue(priorNodes[p], StringTable.Get(2103593230)), priorMember, axes[a], firstKey });
                                }
                            }
                            else if (priorNodes.Count > 0)
                            {
                                string priorMember = GetAttributeValue(priorNodes[0], StringTable.Get(2103593240));
                                AddError(param1, string.Concat(StringTable.Get(2103688155), priorNodes[0].InnerText, StringTable.Get(2103687687),
                                    priorMember.Substring(priorMember.LastIndexOf('#') + 1).Replace('~', ' '), StringTable.Get(2103687693), labels[a], StringTable.Get(2103687784)),
                                    72, string.Empty, string.Empty, ValidationRule.Rule69, priorPeriodRule.GetContextId(),
                                    new[] { priorPeriodRule.GetContextId(), GetAttributeValue(priorNodes[0], StringTable.Get(2103593230)), member, axes[a], firstKey });
                            }
                        }
                    }
                    break;
                }

                case 28:
                {
                    // Case 28 checks that each element fact equals a sum. When param3 equals a
                    // fixed string-table value, all param4 facts in the context under the param1
                    // filter are summed. Otherwise each element in the comma-separated param1
                    // contributes the first fact with the same context and member on axis param2.
                    string[] parts = param1.Split(',');
                    string elementKey = elementName.Replace(StringTable.Get(2103599810), StringTable.Get(2103593171));
                    if (param3 == StringTable.Get(2103582753))
                    {
                        nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName), namespaceManager);
                    }
                    else
                    {
                        nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName, StringTable.Get(2103686677), param2, StringTable.Get(2103595973)), namespaceManager);
                    }
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        string ctx = GetAttributeValue(node, StringTable.Get(2103593302));
                        string member = GetAttributeValue(node, StringTable.Get(2103593240));
                        double total = 0d;
                        XmlNodeList found;
                        if (param3 == StringTable.Get(2103582753))
                        {
                            found = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param4, StringTable.Get(2103688953), ctx, StringTable.Get(2103687867), param1, StringTable.Get(2103595973)), namespaceManager);
                            for (int f = 0; f < found.Count; f++)
                            {
                                total += ValueConverter.ToDouble(found[f].InnerText);
                            }
                        }
                        else
                        {
                            for (int q = 0; q < parts.Length; q++)
                            {
                                // When param5 equals a fixed string-table value, a part missing on
                                // axis param2 is retried on axis param3 before it is left out of
                                // the sum.
                                if (param5 == StringTable.Get(2103687749))
                                {
                                    found = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), parts[q], StringTable.Get(2103688953), ctx, StringTable.Get(2103688910), member,
                                        StringTable.Get(2103596019), param2, StringTable.Get(2103595973)), namespaceManager);
                                    if (found.Count == 0)
                                    {
                                        found = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), parts[q], StringTable.Get(2103688953), ctx, StringTable.Get(2103688910), member,
                                            StringTable.Get(2103596019), param3, StringTable.Get(2103595973)), namespaceManager);
                                    }
                                    if (found.Count > 0)
                                    {
                                        total += ValueConverter.ToDouble(found[0].InnerText);
                                    }
                                }
                                else if (param4 == StringTable.Get(2103687773) || param4 == StringTable.Get(2103687822))
                                {
                                    found = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), parts[q], StringTable.Get(2103688953), ctx, StringTable.Get(2103688910), member,
                                        StringTable.Get(2103596019), param2, StringTable.Get(2103595973)), namespaceManager);
                                    if (found.Count > 0)
                                    {
                                        total += ValueConverter.ToDouble(found[0].InnerText);
                                    }
                                }
                            }
                        }
                        // The comparison is exact, without the four-place rounding used in case
                        // 29. Parts 0.1 and 0.2 summed as doubles give 0.30000000000000004, which
                        // differs from a reported text that converts to 0.3.
                        if (ValueConverter.ToDouble(node.InnerText) == ValueConverter.ToDouble(total))
                        {
                            continue;
                        }
                        string unit = GetAttributeValue(node, StringTable.Get(2103593612));
                        if (param3 == StringTable.Get(2103582753))
                        {
                            AddError(elementName, string.Concat(StringTable.Get(2103687887), param4, StringTable.Get(2103686801), param1.Substring(param1.LastIndexOf('/') + 1), StringTable.Get(2103674145),
                                ValueConverter.ToDouble(total), StringTable.Get(2103674175), ValueConverter.ToDouble(node.InnerText), StringTable.Get(2103574688), param2.Substring(param2.LastIndexOf('/') + 1),
                                StringTable.Get(2103596954), FormatPeriod(ctx, unit), StringTable.Get(2103583258)),
                                73, string.Empty, string.Empty, ValidationRule.Rule70, ctx, new[] { ctx, string.Empty, string.Empty, param2, elementKey });
                        }
                        else
                        {
                            AddError(elementName, string.Concat(StringTable.Get(2103674212), ValueConverter.ToDouble(node.InnerText), StringTable.Get(2103689007), member.Substring(member.LastIndexOf('#') + 1).Replace('~', ' '),
                                StringTable.Get(2103674181), param1, StringTable.Get(2103674288), GetAttributeValue(node, StringTable.Get(2103593230)), StringTable.Get(2103596954), FormatPeriod(ctx, unit), StringTable.Get(2103583258)),
                                73, string.Empty, string.Empty, ValidationRule.Rule70, ctx,
                                new[] { ctx, GetAttributeValue(node, StringTable.Get(2103593230)), member, GetAttributeValue(node, StringTable.Get(2103593317)), elementKey });
                        }
                    }
                    break;
                }

                case 29:
                {
                    string[] parts = param1.Split(',');
                    // Case 29 is the rounded form of case 28's part sum. Each element fact on axis
                    // param3 must equal, to four decimals, the sum of the first matching fact of
                    // each param1 element on axis param2. Parts 0.1 and 0.2 therefore match a
                    // reported 0.3 after Math.Round(x, 4).
                    nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName, StringTable.Get(2103686677), param3, StringTable.Get(2103595973)), namespaceManager);
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        string ctx = GetAttributeValue(node, StringTable.Get(2103593302));
                        string member = GetAttributeValue(node, StringTable.Get(2103593240));
                        double total = 0d;
                        for (int q = 0; q < parts.Length; q++)
                        {
                            XmlNodeList found = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), parts[q], StringTable.Get(2103688953), ctx, StringTable.Get(2103688910), member,
                                StringTable.Get(2103596019), param2, StringTable.Get(2103595973)), namespaceManager);
                            if (found.Count > 0)
                            {
                                total += ValueConverter.ToDouble(found[0].InnerText);
                            }
                        }
                        if (Math.Round(ValueConverter.ToDouble(node.InnerText), 4) != Math.Round(ValueConverter.ToDouble(total), 4))
                        {
                            AddError(elementName, string.Concat(StringTable.Get(2103674212), ValueConverter.ToDouble(node.InnerText), StringTable.Get(2103689007), member.Substring(member.LastIndexOf('#') + 1).Replace('~', ' '),
                                StringTable.Get(2103674181), param1, StringTable.Get(2103674288), GetAttributeValue(node, StringTable.Get(2103593230)), StringTable.Get(2103686801), param2.Substring(param2.LastIndexOf('/') + 1),
                                StringTable.Get(2103596954), FormatPeriod(ctx, GetAttributeValue(node, StringTable.Get(2103593612))), StringTable.Get(2103583258)),
                                73, string.Empty, string.Empty, ValidationRule.Rule70, ctx,
                                new[] { ctx, GetAttributeValue(node, StringTable.Get(2103593230)), member, param2, elementName.Replace(StringTable.Get(2103599810), StringTable.Get(2103593171)) });
                        }
                    }
                    break;
                }

                case 30:
                {
                    string elementKey = elementName.Replace(StringTable.Get(2103599810), StringTable.Get(2103593171));
                    // Case 30 builds two keyed totals for facts in the current context or current
                    // period. expected comes from the element on axis param1, and actual from the
                    // element on axis param3. Both are keyed by the text of a targets[0] fact for
                    // the same member, together with the context.
                    nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName, StringTable.Get(2103686677), param1, StringTable.Get(2103595973)), namespaceManager);
                    string[] targets = param4.Split(',');
                    string[] contexts = new string[nodes.Count];
                    string[] alternates = param5.Split(',');
                    // The Hashtable stores the totals as boxed doubles, which is why each read
                    // casts back to double.
                    Hashtable expected = new Hashtable();
                    double running;
                    string dimension = string.Empty;
                    string unit = string.Empty;
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        running = 0d;
                        string ctx = GetAttributeValue(node, StringTable.Get(2103593302));
                        if (ctx != currentContextRule.GetContextId() && ctx != currentPeriodRule.GetContextId())
                        {
                            continue;
                        }
                        // contexts receives each accepted context once, in the slot of the first
                        // fact that carries it. Repeats and rejected facts leave null slots.
                        if (Array.IndexOf(contexts, ctx) == -1)
                        {
                            contexts[i] = ctx;
                        }
                        dimension = GetAttributeValue(node, StringTable.Get(2103593230));
                        string member = GetAttributeValue(node, StringTable.Get(2103593240));
                        // The key fact is looked up with param2, then with up to three entries of
                        // param5 in turn. param5 must have three comma-separated entries whenever
                        // the earlier lookups fail, and a fact with no key fact is left out of the
                        // totals.
                        XmlNodeList keys = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), targets[0], StringTable.Get(2103688953), ctx, StringTable.Get(2103688910), param2,
                            member, StringTable.Get(2103596019), param2, StringTable.Get(2103595973)), namespaceManager);
                        for (int s = 0; s < 3 && keys.Count == 0; s++)
                        {
                            keys = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), targets[0], StringTable.Get(2103688953), ctx, StringTable.Get(2103688910), alternates[s],
                                member, StringTable.Get(2103596019), alternates[s], StringTable.Get(2103595973)), namespaceManager);
                        }
                        if (keys.Count == 0)
                        {
                            continue;
                        }
                        // The key is a fixed marker, the key fact's text, the marker again and the
                        // context, so totals for different contexts are kept apart.
                        string key = string.Concat(StringTable.Get(2103630156), keys[0].InnerText, StringTable.Get(2103630156), ctx);
                        // Values accumulate per key. With facts 10 and 5 under the same key, the
                        // first store gives 10; for the second, running becomes 10 and the key
                        // then holds 15. The i == 0 branch applies only to the first node of the
                        // list and simply stores its value.
                        if (i == 0)
                        {
                            expected[key] = ValueConverter.ToDouble(node.InnerText);
                        }
                        else if (expected.ContainsKey(key))
                        {
                            running += (double)expected[key];
                            expected[key] = running + ValueConverter.ToDouble(node.InnerText);
                        }
                        else
                        {
                            expected[key] = ValueConverter.ToDouble(node.InnerText);
                        }
                    }
                    Hashtable actual = new Hashtable();
                    nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName, StringTable.Get(2103686677), param3, StringTable.Get(2103595973)), namespaceManager);
                    // contexts is rebuilt from the param3 facts, so the later sum check walks the
                    // contexts of the actual side only.
                    contexts = new string[nodes.Count];
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        running = 0d;
                        string ctx = GetAttributeValue(node, StringTable.Get(2103593302));
                        if (ctx != currentContextRule.GetContextId() && ctx != currentPeriodRule.GetContextId())
                        {
                            continue;
                        }
                        if (Array.IndexOf(contexts, ctx) == -1)
                        {
                            contexts[i] = ctx;
                        }
                        dimension = GetAttributeValue(node, StringTable.Get(2103593230));
                        unit = GetAttributeValue(node, StringTable.Get(2103593612));
                        string member = GetAttributeValue(node, StringTable.Get(2103593240));
                        XmlNodeList keys = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), targets[0], StringTable.Get(2103688953), ctx, StringTable.Get(2103688910), param3,
                            member, StringTable.Get(2103596019), param3, StringTable.Get(2103595973)), namespaceManager);
                        for (int s = 0; s < 3 && keys.Count == 0; s++)
                        {
                            keys = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), targets[0], StringTable.Get(2103688953), ctx, StringTable.Get(2103688910),
                                member, StringTable.Get(2103596019), alternates[s], StringTable.Get(2103595973)), namespaceManager);
                        }
                        if (keys.Count == 0)
                        {
                            continue;
                        }
                        string key = string.Concat(StringTable.Get(2103630156), keys[0].InnerText, StringTable.Get(2103630156), ctx);
                        if (i == 0)
                        {
                            actual[key] = ValueConverter.ToDouble(node.InnerText);
                        }
                        else if (actual.ContainsKey(key))
                        {
                            running += (double)actual[key];
                            actual[key] = running + ValueConverter.ToDouble(node.InnerText);
                        }
                        else
                        {
                            actual[key] = ValueConverter.ToDouble(node.InnerText);
                        }
                    }
                    foreach (DictionaryEntry entry in expected)
                    {
                        double reported = ValueConverter.ToDouble(actual[entry.Key]);
                        if (Math.Round(ValueConverter.ToDouble(expected[entry.Key]), 4) == Math.Round(reported, 4))
                        {
                            continue;
                        }
                        string entryKey = entry.Key.ToString();
                        AddError(elementName, string.Concat(StringTable.Get(2103674245), param3.Substring(param3.LastIndexOf('/') + 1), StringTable.Get(2103674343), reported, StringTable.Get(2103674349),
                            ValueConverter.ToDouble(expected[entry.Key]), StringTable.Get(2103674319), entryKey.Substring(1, 4), StringTable.Get(2103673913), param1.Substring(param1.LastIndexOf('/') + 1),
                            StringTable.Get(2103596954), FormatPeriod(ValueConverter.ToText(entryKey.LastIndexOf('#') + 1), unit), StringTable.Get(2103583258)),
                            74, string.Empty, string.Empty, ValidationRule.Rule71, entryKey.Substring(6),
                            new[] { entryKey.Substring(6), dimension, string.Empty, param3, elementKey });
                    }
                    // The second check needs a second entry in param4. For each accepted context
                    // it sums the element on axis param1 and requires the first targets[1] fact
                    // there to be at least that sum. When no targets[1] fact exists, a positive
                    // sum is reported against the element instead.
                    if (targets.Length <= 1)
                    {
                        break;
                    }
                    for (int c = 0; c < contexts.Length; c++)
                    {
                        if (contexts[c] == null || (contexts[c] != currentContextRule.GetContextId() && contexts[c] != currentPeriodRule.GetContextId()))
                        {
                            continue;
                        }
                        nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName, StringTable.Get(2103688953), contexts[c], StringTable.Get(2103687867), param1, StringTable.Get(2103595973)), namespaceManager);
                        double sum = 0d;
                        for (int d = 0; d < nodes.Count; d++)
                        {
                            sum += ValueConverter.ToDouble(nodes[d].InnerText);
                        }
                        others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), targets[1], StringTable.Get(2103688953), contexts[c], StringTable.Get(2103600053)), namespaceManager);
                        if (others.Count > 0)
                        {
                            // A targets[1] value of 90 against a sum of 100 is reported; 100 or
                            // more passes.
                            if (Math.Round(ValueConverter.ToDouble(others[0].InnerText), 4) < Math.Round(ValueConverter.ToDouble(sum), 4))
                            {
                                string ctx = GetAttributeValue(others[0], StringTable.Get(2103593302));
                                AddError(targets[1], string.Concat(StringTable.Get(2103586142), ValueConverter.ToDouble(others[0].InnerText), StringTable.Get(2103673860), ValueConverter.ToDouble(sum),
                                    StringTable.Get(2103586207), elementName, StringTable.Get(2103673982), dimension, StringTable.Get(2103686801), param1.Substring(param1.LastIndexOf('/') + 1),
                                    StringTable.Get(2103596954), FormatPeriod(ctx, GetAttributeValue(others[0], StringTable.Get(2103593612))), StringTable.Get(2103583258)),
                                    74, string.Empty, string.Empty, ValidationRule.Rule71, ctx,
                                    new[] { ctx, GetAttributeValue(others[0], StringTable.Get(2103593230)), string.Empty, GetAttributeValue(others[0], StringTable.Get(2103593317)),
                                        targets[1].Replace(StringTable.Get(2103599810), StringTable.Get(2103593171)) });
                            }
                        }
                        else if (ValueConverter.ToDouble(sum) > 0d)
                        {
                            string ctx = GetAttributeValue(nodes[0], StringTable.Get(2103593302));
                            AddError(elementName, string.Concat(StringTable.Get(2103588151), ValueConverter.ToDouble(sum), StringTable.Get(2103674033), dimension, StringTable.Get(2103686801),
                                param1.Substring(param1.LastIndexOf('/') + 1), StringTable.Get(2103674107), targets[1], StringTable.Get(2103674657),
                                FormatPeriod(ctx, GetAttributeValue(nodes[0], StringTable.Get(2103593612))), StringTable.Get(2103583258)),
                                74, string.Empty, string.Empty, ValidationRule.Rule71, ctx,
                                new[] { ctx, GetAttributeValue(nodes[0], StringTable.Get(2103593230)), string.Empty, GetAttributeValue(nodes[0], StringTable.Get(2103593317)), elementKey });
                        }
                    }
                    break;
                }

                case 31:
                {
                    string[] contexts = new string[nodes.Count];
                    Hashtable missingAxes = new Hashtable();
                    string[] axisPair = param2.Split(',');
                    // Case 31 considers positive element facts on axis param1 in the current
                    // period. Each fact's member text after the last '#' must appear among the
                    // members of the element's facts on the first axis of param2; otherwise it is
                    // added to that context's missing list.
                    nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName, StringTable.Get(2103686677), param1, StringTable.Get(2103595973)), namespaceManager);
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        string ctx = GetAttributeValue(node, StringTable.Get(2103593302));
                        if (ValueConverter.ToDouble(node.InnerText) <= 0d || ctx != currentPeriodRule.GetContextId())
                        {
                            continue;
                        }
                        if (Array.IndexOf(contexts, ctx) == -1)
                        {
                            contexts[i] = ctx;
                        }
                        string member = GetAttributeValue(node, StringTable.Get(2103593240));
                        string axis = member.Substring(member.LastIndexOf('#') + 1);
                        others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName, StringTable.Get(2103688953), ctx, StringTable.Get(2103674644), axis,
                            StringTable.Get(2103687413), axisPair[0], StringTable.Get(2103595973)), namespaceManager);
                        string seen = string.Empty;
                        for (int o = 0; o < others.Count; o++)
                        {
                            // Split('#')[2] takes the third '#'-separated part of each member, so
                            // those members need at least two '#' characters. seen is a
                            // delimiter-terminated list searched with Contains.
                            seen = string.Concat(seen, GetAttributeValue(others[o], StringTable.Get(2103593240)).Split('#')[2], StringTable.Get(2103606251));
                        }
                        if (others.Count != 0 && seen.Contains(string.Concat(axis, StringTable.Get(2103606251))))
                        {
                            continue;
                        }
                        // missingAxes joins names per context with a fixed separator, so two
                        // missing members A and B give A, the separator and B in a single message,
                        // with '~' shown as a space.
                        if (missingAxes.ContainsKey(ctx))
                        {
                            string previous = (string)missingAxes[ctx];
                            missingAxes[ctx] = string.Concat(previous, StringTable.Get(2103603319), axis.Replace('~', ' '));
                        }
                        else
                        {
                            missingAxes[ctx] = axis.Replace('~', ' ');
                        }
                    }
                    // One error per context lists all of its missing members; contexts with
                    // nothing missing are skipped.
                    for (int c = 0; c < contexts.Length; c++)
                    {
                        if (contexts[c] == null)
                        {
                            continue;
                        }
                        string axisList = ValueConverter.ToText(missingAxes[contexts[c]]);
                        if (axisList == string.Empty)
                        {
                            continue;
                        }
                        AddError(elementName, string.Concat(StringTable.Get(2103674736), param1.Substring(param1.LastIndexOf('/') + 1), StringTable.Get(2103674799), axisList, StringTable.Get(2103674765),
                            axisPair[1], StringTable.Get(2103674864), axisPair[0].Substring(axisPair[0].LastIndexOf('/') + 1), StringTable.Get(2103596035)),
                            73, string.Empty, string.Empty, ValidationRule.Rule70, contexts[c],
                            new[] { contexts[c], axisPair[1], string.Empty, axisPair[0], elementName.Replace(StringTable.Get(2103599810), StringTable.Get(2103593171)) });
                    }
                    break;
                }

                case 32:
                {
                    // Case 32 reads param1 as "operation|date": the first part chooses after or
                    // before, and the second is the limit date. A fact past the limit under the
                    // first operation, or before it under the second, requires each '|'-separated
                    // param2 element in the same context, filtered by param4 and param3.
                    string[] targets = param2.Split('|');
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        Description = GetAttributeValue(node, StringTable.Get(2103602831));
                        // param1 must contain '|', or limit[1] throws IndexOutOfRangeException.
                        // The split and date conversion are repeated for every fact.
                        string[] limit = ValueConverter.ToText(param1).Split('|');
                        DateTime limitDate = ValueConverter.ToDate(limit[1]);
                        string operation = limit[0];
                        string ctx = GetAttributeValue(node, StringTable.Get(2103593302));
                        string unit = GetAttributeValue(node, StringTable.Get(2103593612));
                        for (int t = 0; t < targets.Length; t++)
                        {
                            others = null;
                            string messageKey;
                            // A date equal to the limit matches neither operation, so it never
                            // requires the target fact.
                            if (operation == StringTable.Get(2103674877))
                            {
                                if (!(ValueConverter.ToDate(node.InnerText) > limitDate))
                                {
                                    continue;
                                }
                                messageKey = StringTable.Get(2103674830);
                            }
                            else if (operation == StringTable.Get(2103674467) && ValueConverter.ToDate(node.InnerText) < limitDate)
                            {
                                messageKey = StringTable.Get(2103674476);
                            }
                            else
                            {
                                continue;
                            }
                            others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), targets[t], StringTable.Get(2103582997), ctx, StringTable.Get(2103596019), param4,
                                StringTable.Get(2103595930), param3, StringTable.Get(2103595973)), namespaceManager);
                            if (others.Count <= 0)
                            {
                                AddError(targets[t], string.Concat(StringTable.Get(2103583047), elementName, messageKey, limitDate.ToString(StringTable.Get(2103619600)), StringTable.Get(2103674423),
                                    param3, FormatPeriod(ctx, unit)), 3, string.Empty, string.Empty, ValidationRule.Rule73, unit,
                                    new[] { ctx, param3, string.Empty, param4, string.Concat(targets[t], StringTable.Get(2103603319), elementName) });
                            }
                        }
                    }
                    break;
                }

                case 33:
                {
                    // Case 33 optionally narrows the facts to axis param4 with member param5. It
                    // then compares each fact's date with the first fact of each '|'-separated
                    // param2 element in the same context.
                    if (param4 != string.Empty)
                    {
                        nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName, StringTable.Get(2103584260), param4, StringTable.Get(2103596019), param5, StringTable.Get(2103595973)), namespaceManager);
                    }
                    string[] targets = param2.Split('|');
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        Description = GetAttributeValue(node, StringTable.Get(2103602831));
                        string operation = param1;
                        string ctx = GetAttributeValue(node, StringTable.Get(2103593302));
                        string unit = GetAttributeValue(node, StringTable.Get(2103593612));
                        for (int t = 0; t < targets.Length; t++)
                        {
                            if (ValueConverter.IsBlank(targets[t]))
                            {
                                continue;
                            }
                            others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), targets[t], StringTable.Get(2103582997), ctx, StringTable.Get(2103595973)), namespaceManager);
                            string compareKey = null;
                            string joinKey = StringTable.Get(2103586207);
                            // param1 selects the operation. The first reports when the fact date
                            // is on or before the target, the second when it is strictly before,
                            // and the third when it is after, which also changes the joining
                            // phrase. A blank target, or one with no fact in the context, is
                            // skipped.
                            if (operation == StringTable.Get(2103599866) && others.Count > 0)
                            {
                                if (ValueConverter.ToDate(node.InnerText) <= ValueConverter.ToDate(others[0].InnerText))
                                {
                                    compareKey = StringTable.Get(2103674542);
                                }
                            }
                            else if (operation == StringTable.Get(2103674512) && others.Count > 0)
                            {
                                if (ValueConverter.ToDate(node.InnerText) < ValueConverter.ToDate(others[0].InnerText))
                                {
                                    compareKey = StringTable.Get(2103585754);
                                }
                            }
                            else if (operation == StringTable.Get(2103674467) && others.Count > 0 && ValueConverter.ToDate(node.InnerText) > ValueConverter.ToDate(others[0].InnerText))
                            {
                                compareKey = StringTable.Get(2103674527);
                                joinKey = StringTable.Get(2103674561);
                            }
                            if (compareKey == null)
                            {
                                continue;
                            }
                            // Both dates are converted again with ValueConverter.ToDate and
                            // formatted with a fixed format for the message.
                            AddError(elementName, string.Concat(StringTable.Get(2103674448), ValueConverter.ToDate(node.InnerText).ToString(StringTable.Get(2103586083)), compareKey,
                                ValueConverter.ToDate(others[0].InnerText).ToString(StringTable.Get(2103586083)), joinKey, targets[t], StringTable.Get(2103595682), FormatPeriod(ctx, unit)),
                                3, string.Empty, string.Empty, ValidationRule.Rule74, unit, new[] { ctx, param4, string.Empty, param5, elementName });
                        }
                    }
                    break;
                }

                case 34:
                {
                    // Case 34 picks an axis by date. The first param2 fact's date, or
                    // default(DateTime) if there is none, is compared with a fixed date from the
                    // string table; param4 is chosen on or after it and param5 before it.
                    XmlNodeList dateNodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param2), namespaceManager);
                    DateTime cutoff = default(DateTime);
                    if (dateNodes.Count > 0)
                    {
                        cutoff = ValueConverter.ToDate(dateNodes[0].InnerText);
                    }
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        Description = GetAttributeValue(node, StringTable.Get(2103602831));
                        string unit = GetAttributeValue(node, StringTable.Get(2103593612));
                        if (ValueConverter.ToDate(cutoff) >= ValueConverter.ToDate(StringTable.Get(2103685859)))
                        {
                            others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103584260), param3, StringTable.Get(2103596019), param4, StringTable.Get(2103595973)), namespaceManager);
                        }
                        else
                        {
                            others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103584260), param3, StringTable.Get(2103596019), param5, StringTable.Get(2103595973)), namespaceManager);
                        }
                        // distinct counts the different texts among param1 facts on axis param3
                        // under the chosen member filter. The element's integer value must equal
                        // that count, so a declared 3 with texts A, B, A (two distinct) is
                        // reported.
                        List<string> distinct = new List<string>();
                        for (int o = 0; o < others.Count; o++)
                        {
                            if (!distinct.Contains(ValueConverter.ToText(others[o].InnerText)))
                            {
                                distinct.Add(ValueConverter.ToText(others[o].InnerText));
                            }
                        }
                        if (ValueConverter.ToInt(node.InnerText) == distinct.Count)
                        {
                            continue;
                        }
                        // axis repeats the date choice made for the query, so the details name the
                        // axis that was actually searched.
                        string axis = ValueConverter.ToDate(cutoff) >= ValueConverter.ToDate(StringTable.Get(2103685859)) ? param4 : param5;
                        string ctx = GetAttributeValue(node, StringTable.Get(2103593302));
                        AddError(param1, string.Concat(StringTable.Get(2103674576), elementName, StringTable.Get(2103673141), ctx), 3, string.Empty, string.Empty, ValidationRule.Rule75, unit,
                            new[] { ctx, param3, string.Empty, axis, param1.Replace(StringTable.Get(2103599810), StringTable.Get(2103593171)) });
                    }
                    break;
                }

                case 35:
                {
                    List<string> contexts = new List<string>();
                    string[] source = param1.Split('|');
                    string[] target = param2.Split('|');
                    // Case 35 reads param1 and param2 as "axis|member" pairs. Contexts of positive
                    // element facts on the source pair are collected once each, and each of these
                    // contexts must contain a fact on the target pair, found through a
                    // context-level XPath.
                    nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName, StringTable.Get(2103584260), source[0], StringTable.Get(2103596019), source[1], StringTable.Get(2103595973)), namespaceManager);
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        Description = GetAttributeValue(nodes[i], StringTable.Get(2103602831));
                        string ctx = GetAttributeValue(nodes[i], StringTable.Get(2103593302));
                        if (ValueConverter.ToDouble(nodes[i].InnerText) > 0d && !contexts.Contains(ctx))
                        {
                            contexts.Add(ctx);
                        }
                    }
                    for (int c = 0; c < contexts.Count; c++)
                    {
                        others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103585042), contexts[c], StringTable.Get(2103595930), target[0], StringTable.Get(2103596019), target[1], StringTable.Get(2103595973)), namespaceManager);
                        if (others.Count <= 0)
                        {
                            AddError(elementName, string.Concat(StringTable.Get(2103673159), target[0], StringTable.Get(2103595682), contexts[c]), 3, string.Empty, string.Empty, ValidationRule.Rule76, string.Empty,
                                new[] { contexts[c], target[0], string.Empty, target[1], elementName.Replace(StringTable.Get(2103599810), StringTable.Get(2103593171)) });
                        }
                    }
                    break;
                }

                case 36:
                {
                    string[] totals = param2.Split('|');
                    string[] source = param1.Split('|');
                    string[] axes = param4.Split('|');
                    string elementKey = elementName.Replace(StringTable.Get(2103599810), StringTable.Get(2103593171));
                    // Case 36 splits element facts on the source pair by the text of a related
                    // kind fact for the same context and member. Facts whose kind equals one fixed
                    // value add to firstTotal, and those whose kind equals another add to
                    // secondTotal.
                    nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName, StringTable.Get(2103584260), source[0], StringTable.Get(2103596019), source[1], StringTable.Get(2103595973)), namespaceManager);
                    List<string> contexts = new List<string>();
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        string ctx = GetAttributeValue(nodes[i], StringTable.Get(2103593302));
                        if (!contexts.Contains(ctx))
                        {
                            contexts.Add(ctx);
                        }
                    }
                    for (int c = 0; c < contexts.Count; c++)
                    {
                        double firstTotal = 0d;
                        double secondTotal = 0d;
                        XmlNodeList facts = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName, StringTable.Get(2103582997), contexts[c], StringTable.Get(2103595930),
                            source[0], StringTable.Get(2103596019), source[1], StringTable.Get(2103595973)), namespaceManager);
                        for (int f = 0; f < facts.Count; f++)
                        {
                            // kinds is the related fact found by the source fact's context and
                            // member; facts without one are left out of both totals.
                            XmlNodeList kinds = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103673241), GetAttributeValue(facts[f], StringTable.Get(2103593302)), StringTable.Get(2103595910),
                                GetAttributeValue(facts[f], StringTable.Get(2103593240)), StringTable.Get(2103672891)), namespaceManager);
                            if (kinds.Count == 0)
                            {
                                continue;
                            }
                            if (kinds[0].InnerText.ToLower() == StringTable.Get(2103672985).ToLower())
                            {
                                firstTotal += ValueConverter.ToDouble(facts[f].InnerText);
                            }
                            if (kinds[0].InnerText.ToLower() == StringTable.Get(2103673078).ToLower())
                            {
                                secondTotal += ValueConverter.ToDouble(facts[f].InnerText);
                            }
                        }
                        string[] details = { contexts[c], param3, string.Empty, source[1], elementKey };
                        // Part 0 checks firstTotal against totals[0] on axes[0], and part 1 checks
                        // secondTotal against totals[1] on axes[1]. param2 and param4 each need
                        // two '|'-separated entries. Several target facts are summed before the
                        // four-place comparison, and a missing target is reported only for a
                        // non-zero expected total.
                        for (int part = 0; part < 2; part++)
                        {
                            double expectedTotal = part == 0 ? firstTotal : secondTotal;
                            others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), totals[part], StringTable.Get(2103582997), contexts[c], StringTable.Get(2103595930),
                                param3, StringTable.Get(2103596019), axes[part], StringTable.Get(2103595973)), namespaceManager);
                            if (others.Count > 0)
                            {
                                double reported = 0d;
                                for (int o = 0; o < others.Count; o++)
                                {
                                    reported += ValueConverter.ToDouble(others[o].InnerText);
                                }
                                if (Math.Round(expectedTotal, 4) != Math.Round(reported, 4))
                                {
                                    AddError(elementName, string.Concat(StringTable.Get(2103586142), Math.Round(expectedTotal, 4), StringTable.Get(2103673024), totals[part], StringTable.Get(2103586623),
                                        Math.Round(reported, 4), StringTable.Get(2103585179), contexts[c], StringTable.Get(2103596035)),
                                        3, string.Empty, string.Empty, ValidationRule.Rule77, GetAttributeValue(facts[0], StringTable.Get(2103593612)), details);
                                }
                            }
                            else if (expectedTotal != 0d)
                            {
                                AddError(elementName, string.Concat(StringTable.Get(2103586142), Math.Round(expectedTotal, 4), StringTable.Get(2103673024), totals[part], StringTable.Get(2103673636),
                                    contexts[c], part == 0 ? StringTable.Get(2103583258) : StringTable.Get(2103596035)),
                                    3, string.Empty, string.Empty, ValidationRule.Rule77, GetAttributeValue(facts[0], StringTable.Get(2103593612)), details);
                            }
                        }
                    }
                    break;
                }

                case 37:
                {
                    string[] axes = param3.Split('|');
                    // Case 37 compares each element fact from a fixed selection with the sum of
                    // param2 facts in the same context on the axis and member given in param3. A
                    // mismatch after rounding to four places, or a positive value with no param2
                    // facts, is reported against param2.
                    nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName, StringTable.Get(2103673607)), namespaceManager);
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        Description = GetAttributeValue(node, StringTable.Get(2103602831));
                        string ctx = GetAttributeValue(node, StringTable.Get(2103593302));
                        string[] details = { ctx, axes[0], string.Empty, axes[1], param2 };
                        others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param2, StringTable.Get(2103582997), ctx, StringTable.Get(2103595930), axes[0],
                            StringTable.Get(2103596019), axes[1], StringTable.Get(2103595973)), namespaceManager);
                        if (others.Count > 0)
                        {
                            double total = 0d;
                            for (int o = 0; o < others.Count; o++)
                            {
                                total += ValueConverter.ToDouble(others[o].InnerText);
                            }
                            if (Math.Round(ValueConverter.ToDouble(node.InnerText), 4) != Math.Round(total, 4))
                            {
                                AddError(param2, string.Concat(StringTable.Get(2103673708), elementName, StringTable.Get(2103595682), ctx, StringTable.Get(2103588903), total, StringTable.Get(2103600053)),
                                    3, string.Empty, string.Empty, ValidationRule.Rule78, string.Empty, details);
                            }
                        }
                        else if (ValueConverter.ToInt(node.InnerText) > 0)
                        {
                            AddError(param2, string.Concat(StringTable.Get(2103673783), elementName, StringTable.Get(2103595682), ctx),
                                3, string.Empty, string.Empty, ValidationRule.Rule78, string.Empty, details);
                        }
                    }
                    break;
                }

                case 38:
                {
                    // Case 38 raises a single error when the element has facts and none of them is
                    // true. The loop stops at the first true fact, and Description is left from
                    // the last fact it read.
                    bool allFalse = true;
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        Description = GetAttributeValue(nodes[i], StringTable.Get(2103602831));
                        if (ValueConverter.ToBool(nodes[i].InnerText))
                        {
                            allFalse = false;
                            break;
                        }
                    }
                    if (nodes.Count <= 0 || !allFalse)
                    {
                        break;
                    }
                    AddError(elementName, string.Concat(StringTable.Get(2103673841), GetAttributeValue(nodes[0], StringTable.Get(2103593302))), 3, string.Empty, string.Empty, ValidationRule.Rule79, string.Empty,
                        new[] { GetAttributeValue(nodes[0], StringTable.Get(2103593302)), GetAttributeValue(nodes[0], StringTable.Get(2103635177)), string.Empty, GetAttributeValue(nodes[0], StringTable.Get(2103593317)) });
                    break;
                }

                case 39:
                {
                    string[] firstAxes = param4.Split('|');
                    string[] secondAxes = param5.Split('|');
                    string targetKey = param2.Replace(StringTable.Get(2103598622), StringTable.Get(2103598605));
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        // Case 39 looks only at facts whose text equals param1 case-insensitively
                        // and whose flag fact, found by context, member, dimension and suffix, is
                        // present and true.
                        if (node.InnerText.ToLower() != param1.ToLower())
                        {
                            continue;
                        }
                        Description = GetAttributeValue(node, StringTable.Get(2103602831));
                        string ctx = GetAttributeValue(node, StringTable.Get(2103593302));
                        string member = GetAttributeValue(node, StringTable.Get(2103593240));
                        string unit = GetAttributeValue(node, StringTable.Get(2103593612));
                        XmlNodeList flags = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103673393), ctx, StringTable.Get(2103595910), member, StringTable.Get(2103595930),
                            GetAttributeValue(node, StringTable.Get(2103593230)), StringTable.Get(2103596019), GetAttributeValue(node, StringTable.Get(2103593317)), StringTable.Get(2103595973)), namespaceManager);
                        if (flags.Count <= 0 || !ValueConverter.ToBool(flags[0].InnerText))
                        {
                            continue;
                        }
                        // others is the value to match, found by the same four attributes through
                        // another fixed XPath. firstNodes and secondNodes are param2 facts with
                        // the same unit attribute and member, on the two axis pairs from param4
                        // and param5.
                        others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103595896), ctx, StringTable.Get(2103595910), member, StringTable.Get(2103595930),
                            GetAttributeValue(node, StringTable.Get(2103593230)), StringTable.Get(2103596019), GetAttributeValue(node, StringTable.Get(2103593317)), StringTable.Get(2103595973)), namespaceManager);
                        XmlNodeList firstNodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param2, StringTable.Get(2103582724), unit, StringTable.Get(2103595910), member,
                            StringTable.Get(2103595930), firstAxes[0], StringTable.Get(2103596019), firstAxes[1], StringTable.Get(2103595973)), namespaceManager);
                        XmlNodeList secondNodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param2, StringTable.Get(2103582724), unit, StringTable.Get(2103595910), member,
                            StringTable.Get(2103595930), secondAxes[0], StringTable.Get(2103596019), secondAxes[1], StringTable.Get(2103595973)), namespaceManager);
                        // label is the second '#'-separated part of the member with a fixed
                        // fragment replaced, so the member needs at least one '#'.
                        string label = member.Split('#')[1].Replace(StringTable.Get(2103584325), StringTable.Get(2103596954));
                        string period = FormatPeriod(ctx, unit);
                        // For each axis pair, a present param2 fact must match others by trimmed,
                        // case-insensitive text, and an absent one is reported as missing. Nothing
                        // is reported for a pair when others is empty.
                        if (firstNodes.Count > 0 && others.Count > 0)
                        {
                            if (ValueConverter.ToText(firstNodes[0].InnerText).Trim().ToLower() != ValueConverter.ToText(others[0].InnerText).Trim().ToLower())
                            {
                                AddError(param2, string.Concat(StringTable.Get(2103673425), label, StringTable.Get(2103575724), param1, StringTable.Get(2103673511), ValueConverter.ToText(firstNodes[0].InnerText).Trim(),
                                    StringTable.Get(2103673477), ValueConverter.ToText(others[0].InnerText).Trim(), StringTable.Get(2103673581), param1, StringTable.Get(2103673599), firstAxes[0],
                                    StringTable.Get(2103596954), period, StringTable.Get(2103596035)),
                                    3, string.Empty, string.Empty, ValidationRule.Rule80, unit, new[] { ctx, firstAxes[0], member, firstAxes[1], targetKey });
                            }
                        }
                        else if (others.Count > 0)
                        {
                            AddError(param2, string.Concat(StringTable.Get(2103673425), label, StringTable.Get(2103575724), param1, StringTable.Get(2103673511), ValueConverter.ToText(others[0].InnerText).Trim(),
                                StringTable.Get(2103586587), firstAxes[0], StringTable.Get(2103673548), label, StringTable.Get(2103575724), period, StringTable.Get(2103596035)),
                                3, string.Empty, string.Empty, ValidationRule.Rule80, unit, new[] { ctx, firstAxes[0], member, firstAxes[1], targetKey });
                        }
                        if (secondNodes.Count > 0 && others.Count > 0)
                        {
                            if (ValueConverter.ToText(secondNodes[0].InnerText).Trim().ToLower() != ValueConverter.ToText(others[0].InnerText).Trim().ToLower())
                            {
                                AddError(param2, string.Concat(StringTable.Get(2103673425), label, StringTable.Get(2103575724), param1, StringTable.Get(2103673511), ValueConverter.ToText(secondNodes[0].InnerText).Trim(),
                                    StringTable.Get(2103673477), ValueConverter.ToText(others[0].InnerText).Trim(), StringTable.Get(2103673581), param1, StringTable.Get(2103673599), secondAxes[0],
                                    period, StringTable.Get(2103596035)),
                                    3, string.Empty, string.Empty, ValidationRule.Rule80, unit, new[] { ctx, secondAxes[0], member, secondAxes[1], targetKey });
                            }
                        }
                        else if (others.Count > 0)
                        {
                            AddError(param2, string.Concat(StringTable.Get(2103673425), label, StringTable.Get(2103575724), param1, StringTable.Get(2103673511), ValueConverter.ToText(others[0].InnerText).Trim(),
                                StringTable.Get(2103586587), secondAxes[0], StringTable.Get(2103673548), label, StringTable.Get(2103575724), period, StringTable.Get(2103596035)),
                                3, string.Empty, string.Empty, ValidationRule.Rule80, unit, new[] { ctx, secondAxes[0], member, secondAxes[1], targetKey });
                        }
                    }
                    break;
                }

                case 40:
                {
                    string[] axes = param2.Split('|');
                    string[] groups = param3.Split('|');
                    string elementKey = elementName.Replace(StringTable.Get(2103599810), StringTable.Get(2103593171));
                    string periodId = currentPeriodRule.GetContextId();
                    // Case 40 works in the current period only. For each element fact on the group
                    // axis and member from param3, a param1 name fact with the same member must
                    // exist. Element facts whose member contains a fixed text and whose param1
                    // name equals that name are then summed and compared with the fact to four
                    // places.
                    nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName, StringTable.Get(2103582997), periodId, StringTable.Get(2103595930), groups[0],
                        StringTable.Get(2103596019), groups[1], StringTable.Get(2103595973)), namespaceManager);
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        string member = GetAttributeValue(nodes[i], StringTable.Get(2103593240));
                        XmlNodeList names = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103582997), currentPeriodRule.GetContextId(), StringTable.Get(2103595910), member,
                            StringTable.Get(2103595930), groups[0], StringTable.Get(2103596019), groups[1], StringTable.Get(2103595973)), namespaceManager);
                        // A missing name is reported, and the sum is skipped for that fact.
                        if (names.Count == 0)
                        {
                            AddError(elementName, string.Concat(StringTable.Get(2103676192), member.Split('#')[1].Replace(StringTable.Get(2103584325), string.Empty), StringTable.Get(2103676209), periodLabel),
                                3, string.Empty, string.Empty, ValidationRule.Rule81, string.Empty, new[] { currentPeriodRule.GetContextId(), axes[0], string.Empty, axes[1], elementKey });
                            continue;
                        }
                        double total = 0d;
                        others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName, StringTable.Get(2103582997), currentPeriodRule.GetContextId(), StringTable.Get(2103687322), member,
                            StringTable.Get(2103583644), axes[0], StringTable.Get(2103596019), axes[1], StringTable.Get(2103595973)), namespaceManager);
                        for (int o = 0; o < others.Count; o++)
                        {
                            string otherMember = GetAttributeValue(others[o], StringTable.Get(2103593240));
                            XmlNodeList otherNames = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103582997), GetAttributeValue(others[o], StringTable.Get(2103593302)),
                                StringTable.Get(2103687374), otherMember, StringTable.Get(2103676238), axes[0], StringTable.Get(2103596019), axes[1], StringTable.Get(2103595973)), namespaceManager);
                            if (otherNames.Count != 0 && otherMember.Contains(StringTable.Get(2103575142))
                                && ValueConverter.ToText(otherNames[0].InnerText).Trim().ToLower() == ValueConverter.ToText(names[0].InnerText).Trim().ToLower())
                            {
                                total += ValueConverter.ToDouble(others[o].InnerText);
                            }
                        }
                        if (Math.Round(ValueConverter.ToDouble(nodes[i].InnerText), 4) != Math.Round(total, 4))
                        {
                            AddError(elementName, string.Concat(StringTable.Get(2103676326), elementName, StringTable.Get(2103676390), member.Split('#')[1].Replace(StringTable.Get(2103584325), StringTable.Get(2103596954)),
                                StringTable.Get(2103589419), total, StringTable.Get(2103586568), periodLabel, StringTable.Get(2103676353), ValueConverter.ToDouble(nodes[i].InnerText)),
                                3, string.Empty, string.Empty, ValidationRule.Rule81, string.Empty, new[] { currentPeriodRule.GetContextId(), groups[0], string.Empty, groups[1], elementKey });
                        }
                    }
                    break;
                }

                case 41:
                {
                    // Case 41 reports once when the fixed selection of element facts is empty.
                    // Otherwise each fact must equal, to four places, the sum of the element's
                    // facts in the same context on axis param1 with member param2.
                    nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName, StringTable.Get(2103673607)), namespaceManager);
                    if (nodes.Count == 0)
                    {
                        AddError(elementName, StringTable.Get(2103675940), 3, string.Empty, string.Empty, ValidationRule.Rule82, string.Empty,
                            new[] { currentPeriodRule.GetContextId(), string.Empty, string.Empty, string.Empty });
                    }
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        string ctx = GetAttributeValue(nodes[i], StringTable.Get(2103593302));
                        others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName, StringTable.Get(2103582997), ctx, StringTable.Get(2103675924), param1,
                            StringTable.Get(2103596019), param2, StringTable.Get(2103595973)), namespaceManager);
                        double total = 0d;
                        for (int o = 0; o < others.Count; o++)
                        {
                            total += ValueConverter.ToDouble(others[o].InnerText);
                        }
                        if (Math.Round(total, 4) != Math.Round(ValueConverter.ToDouble(nodes[i].InnerText), 4))
                        {
                            AddError(elementName, string.Concat(StringTable.Get(2103586142), ValueConverter.ToDouble(nodes[i].InnerText), StringTable.Get(2103676012), total, StringTable.Get(2103586587),
                                param1, StringTable.Get(2103595682), ctx), 3, string.Empty, string.Empty, ValidationRule.Rule82, string.Empty,
                                new[] { ctx, param1, string.Empty, param2, elementName });
                        }
                    }
                    break;
                }

                case 42:
                {
                    nodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), elementName, StringTable.Get(2103584260), param1, StringTable.Get(2103596019), param2, StringTable.Get(2103595973)), namespaceManager);
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        if (!(ValueConverter.ToDouble(nodes[i].InnerText) > 0d))
                        {
                            continue;
                        }
                        string ctx = GetAttributeValue(nodes[i], StringTable.Get(2103593302));
                        others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103585042), ctx, StringTable.Get(2103595930), param3, StringTable.Get(2103595973)), namespaceManager);
                        if (others.Count == 0)
                        {
                            AddError(param3, string.Concat(StringTable.Get(2103676043), ctx), 3, string.Empty, string.Empty, ValidationRule.Rule83, string.Empty,
                                new[] { ctx, param3, string.Empty, param4 });
                        }
                        break;
                    }
                    break;
                }

                case 45:
                {
                    // Case 45 reads param4 and param5 as three-part '|' lists of element, axis and
                    // comma-separated targets. For each true element fact, every param3 kind fact
                    // with the same context, member, dimension and suffix selects the first or the
                    // second list by its text. Each target fact with that unit attribute must then
                    // match the param1 value by trimmed, case-insensitive text.
                    string[] firstRows = param4.Split('|');
                    string[] secondRows = param5.Split('|');
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        if (!ValueConverter.ToBool(node.InnerText))
                        {
                            continue;
                        }
                        string ctx = GetAttributeValue(node, StringTable.Get(2103593302));
                        string member = GetAttributeValue(node, StringTable.Get(2103593240));
                        string unit = GetAttributeValue(node, StringTable.Get(2103593612));
                        XmlNodeList kinds = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param3, StringTable.Get(2103582997), ctx, StringTable.Get(2103595910), member,
                            StringTable.Get(2103595930), GetAttributeValue(node, StringTable.Get(2103593230)), StringTable.Get(2103596019), GetAttributeValue(node, StringTable.Get(2103593317)), StringTable.Get(2103595973)), namespaceManager);
                        string label = member.Split('#')[1].Replace(StringTable.Get(2103584325), StringTable.Get(2103596954));
                        for (int k = 0; k < kinds.Count; k++)
                        {
                            XmlNode kind = kinds[k];
                            others = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103582997), GetAttributeValue(kind, StringTable.Get(2103593302)),
                                StringTable.Get(2103595910), GetAttributeValue(kind, StringTable.Get(2103593240)), StringTable.Get(2103595930), GetAttributeValue(kind, StringTable.Get(2103593230)),
                                StringTable.Get(2103596019), GetAttributeValue(kind, StringTable.Get(2103593317)), StringTable.Get(2103595973)), namespaceManager);
                            XmlNodeList compared;
                            if (ValueConverter.ToText(kind.InnerText).ToLower() == StringTable.Get(2103595539).ToLower())
                            {
                                string[] targets = ValueConverter.ToText(firstRows[2]).Split(',');
                                for (int t = 0; t < targets.Length; t++)
                                {
                                    if (ValueConverter.ToText(targets) == string.Empty)
                                    {
                                        continue;
                                    }
                                    // A target containing a fixed string-table marker is looked up
                                    // on param1 itself rather than on the list's element.
                                    bool own = ValueConverter.ToText(targets[t]).Contains(StringTable.Get(2103676136));
                                    string target = own ? param1 : firstRows[0];
                                    compared = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), target, StringTable.Get(2103582724), unit, StringTable.Get(2103595930),
                                        ValueConverter.ToText(firstRows[1]), StringTable.Get(2103596019), targets[t], StringTable.Get(2103595973)), namespaceManager);
                                    string[] details = { ctx, ValueConverter.ToText(firstRows[1]), string.Empty, targets[t], target.Replace(StringTable.Get(2103599810), StringTable.Get(2103593171)) };
                                    if (compared != null && compared.Count > 0)
                                    {
                                        if (ValueConverter.ToText(others[0].InnerText).Trim().ToLower() != ValueConverter.ToText(compared[0].InnerText).Trim().ToLower())
                                        {
                                            AddError(target, string.Concat(StringTable.Get(2103676724), label, StringTable.Get(2103676772), ValueConverter.ToText(others[0].InnerText), StringTable.Get(2103676740),
                                                ValueConverter.ToText(compared[0].InnerText), StringTable.Get(2103676767), ctx), 1, string.Empty, string.Empty, ValidationRule.Rule87, string.Empty, details);
                                        }
                                    }
                                    else
                                    {
                                        AddError(target, string.Concat(StringTable.Get(2103676724), label, StringTable.Get(2103676772), ValueConverter.ToText(others[0].InnerText), StringTable.Get(2103676842),
                                            ValueConverter.ToText(firstRows[1]), StringTable.Get(2103595682), ctx), 1, string.Empty, string.Empty, ValidationRule.Rule87, string.Empty, details);
                                    }
                                }
                            }
                            if (ValueConverter.ToText(kind.InnerText).ToLower() == StringTable.Get(2103673078).ToLower())
                            {
                                string[] targets = ValueConverter.ToText(secondRows[2]).Split(',');
                                for (int t = 0; t < targets.Length; t++)
                                {
                                    if (ValueConverter.ToText(targets) == string.Empty)
                                    {
                                        continue;
                                    }
                                    bool own = ValueConverter.ToText(targets[t]).Contains(StringTable.Get(2103676136));
                                    string target = own ? param1 : secondRows[0];
                                    if (own)
                                    {
                                        compared = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), param1, StringTable.Get(2103582724), unit, StringTable.Get(2103595930),
                                            ValueConverter.ToText(firstRows[1]), StringTable.Get(2103596019), targets[t], StringTable.Get(2103595973)), namespaceManager);
                                    }
                                    else
                                    {
                                        compared = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), secondRows[0], StringTable.Get(2103582724), unit, StringTable.Get(2103595930),
                                            ValueConverter.ToText(secondRows[1]), StringTable.Get(2103596019), targets[t], StringTable.Get(2103595973)), namespaceManager);
                                    }
                                    string[] details = { ctx, ValueConverter.ToText(secondRows[1]), string.Empty, targets[t], target.Replace(StringTable.Get(2103599810), StringTable.Get(2103593171)) };
                                    if (compared != null && compared.Count > 0)
                                    {
                                        if (ValueConverter.ToText(others[0].InnerText).Trim().ToLower() != ValueConverter.ToText(compared[0].InnerText).Trim().ToLower())
                                        {
                                            AddError(target, string.Concat(StringTable.Get(2103676863), label, StringTable.Get(2103676828), ValueConverter.ToText(others[0].InnerText), StringTable.Get(2103676740),
                                                ValueConverter.ToText(compared[0].InnerText), StringTable.Get(2103676767), ctx), 1, string.Empty, string.Empty, ValidationRule.Rule87, string.Empty, details);
                                        }
                                    }
                                    else
                                    {
                                        AddError(target, string.Concat(StringTable.Get(2103676863), label, StringTable.Get(2103676828), ValueConverter.ToText(others[0].InnerText), StringTable.Get(2103676842),
                                            ValueConverter.ToText(secondRows[1]), StringTable.Get(2103595682), ctx), 1, string.Empty, string.Empty, ValidationRule.Rule87, string.Empty, details);
                                    }
                                }
                            }
                        }
                    }
                    break;
                }
            }
        }

        // After all rule rows, a fixed XPath selects facts for a dimension check. For each fact, a
        // context is found through a fixed query built from the attribute the cases store as unit.
        // Each of that context's child nodes gives an axis and member pair that is resolved
        // through the mapping table.
        XmlNodeList factNodes = xmlDocument.SelectNodes(StringTable.Get(2103578351), namespaceManager);
        if (factNodes.Count > 0)
        {
            for (int f = 0; f < factNodes.Count; f++)
            {
                XmlNode fact = factNodes[f];
                XmlNodeList contextNodes = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103578314), GetAttributeValue(fact, StringTable.Get(2103593612)), StringTable.Get(2103576876)), namespaceManager);
                string factDimension = GetAttributeValue(fact, StringTable.Get(2103593230));
                // Description is blanked when the fact's description equals a fixed string-table
                // value, and otherwise copied from it.
                Description = GetAttributeValue(fact, StringTable.Get(2103602831)) == StringTable.Get(2103587081) ? string.Empty : GetAttributeValue(fact, StringTable.Get(2103602831));
                string factMemberPath = GetAttributeValue(fact, StringTable.Get(2103593240));
                string factContext = GetAttributeValue(fact, StringTable.Get(2103593302));
                // factDefinitionId is later passed to Rows.Find on the definitions table, which
                // needs a primary key on that table.
                int factDefinitionId = ValueConverter.ToInt(GetAttributeValue(fact, StringTable.Get(2103576836)));
                // Facts whose context cannot be found are skipped.
                if (contextNodes.Count <= 0)
                {
                    continue;
                }
                for (int c = 0; c < contextNodes[0].ChildNodes.Count; c++)
                {
                    XmlNode child = contextNodes[0].ChildNodes[c];
                    // The child's text and its axis attribute are both brought to the table
                    // spelling with a fixed replacement before any lookup.
                    string factMember = child.InnerText.Replace(StringTable.Get(2103599810), StringTable.Get(2103593171));
                    string factAxis = GetAttributeValue(child, StringTable.Get(2103576863)).Replace(StringTable.Get(2103599810), StringTable.Get(2103593171));
                    DataRow mapping = dataSource.FindFirstRow(dataSource.GetMappings(), string.Concat(StringTable.Get(2103576943), SqlEscaper.Escape(factDimension), StringTable.Get(2103576959),
                        SqlEscaper.Escape(factMember), StringTable.Get(2103599985)));
                    // A pair with no mapping row for this dimension and member is skipped.
                    if (mapping == null)
                    {
                        continue;
                    }
                    string parentMember = ValueConverter.ToText(mapping[StringTable.Get(2103602768)]);
                    // The mapping value is split at its last fixed separator: memberPrefix is
                    // everything before it and parentMember everything after it. The value must
                    // contain the separator, because Substring(0, -1) would throw
                    // ArgumentOutOfRangeException.
                    string memberPrefix = parentMember.Substring(0, parentMember.LastIndexOf(StringTable.Get(2103576910)));
                    parentMember = parentMember.Substring(parentMember.LastIndexOf(StringTable.Get(2103576910)) + 1);
                    DataRow parentRow = dataSource.FindFirstRow(dataSource.GetMappings(), string.Concat(StringTable.Get(2103576918), parentMember, StringTable.Get(2103599985)));
                    bool invalidDefault;
                    // invalidDefault is true only when the parent's mapping row contains a fixed
                    // marker text and memberTable has no row for that parent, axis and dimension.
                    if (ValueConverter.ToText(parentRow[StringTable.Get(2103576995)]).ToLower().Contains(StringTable.Get(2103577010)))
                    {
                        invalidDefault = memberTable.Select(string.Concat(StringTable.Get(2103577021), SqlEscaper.Escape(parentMember), StringTable.Get(2103576972), SqlEscaper.Escape(factAxis),
                            StringTable.Get(2103577063), SqlEscaper.Escape(factDimension), StringTable.Get(2103599985))).Length <= 0;
                    }
                    else
                    {
                        invalidDefault = false;
                    }
                    // invalidMember is true when defaultTable has no row for this member, axis and
                    // dimension. Only such members go on to the sibling search.
                    bool invalidMember = defaultTable.Select(string.Concat(StringTable.Get(2103577081), SqlEscaper.Escape(factMember), StringTable.Get(2103576972), SqlEscaper.Escape(factAxis),
                        StringTable.Get(2103577032), SqlEscaper.Escape(factDimension), StringTable.Get(2103599985))).Length <= 0;
                    DataRow definitionRow = dataSource.GetDefinitions().Rows.Find(factDefinitionId);
                    if (invalidDefault)
                    {
                        bool allowed = false;
                        if (definitionRow != null)
                        {
                            // The member path, with this member replaced by its parent and split
                            // on '>', is matched against the definition's patterns. Without a
                            // definition row, allowed stays false.
                            allowed = dataSource.MatchesAnyPattern(factMemberPath.Replace(factMember, parentMember).Split('>'), ValueConverter.ToText(definitionRow[StringTable.Get(2103601661)]));
                        }
                        if (ValueConverter.ToBool(parentRow[StringTable.Get(2103576610)]) && !allowed)
                        {
                            XmlNodeList alternatives = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), fact.Name, StringTable.Get(2103576621), parentMember,
                                StringTable.Get(2103588428), factContext, StringTable.Get(2103595973)), namespaceManager);
                            if (alternatives.Count <= 0)
                            {
                                dataSource.FindFirstRow(resultTable, string.Concat(StringTable.Get(2103583329), SqlEscaper.Escape(factMember), StringTable.Get(2103583319), SqlEscaper.Escape(factContext),
                                    StringTable.Get(2103576591), SqlEscaper.Escape(factDimension), StringTable.Get(2103599985)));
                            }
                        }
                    }
                    if (!invalidMember)
                    {
                        continue;
                    }
                    // siblings are mapping rows for the same dimension whose value is memberPrefix
                    // joined to this member.
                    DataRow[] siblings = dataSource.GetMappings().Select(string.Concat(StringTable.Get(2103576670), SqlEscaper.Escape(factDimension), StringTable.Get(2103576750),
                        SqlEscaper.Escape(string.Concat(memberPrefix, StringTable.Get(2103576910), factMember)), StringTable.Get(2103599985)));
                    if (siblings == null || siblings.Length <= 0)
                    {
                        continue;
                    }
                    bool unresolved = true;
                    bool present = false;
                    // A sibling counts only when its path is not allowed by the patterns and its
                    // mapping row's flag is true. For such a sibling with no defaultTable row,
                    // unresolved becomes false, and present becomes true if a fact with the same
                    // element name carries that sibling in this context.
                    for (int s = 0; s < siblings.Length; s++)
                    {
                        string sibling = ValueConverter.ToText(siblings[s][StringTable.Get(2103593004)]);
                        DataRow siblingRow = dataSource.FindFirstRow(dataSource.GetMappings(), string.Concat(StringTable.Get(2103576918), sibling, StringTable.Get(2103599985)));
                        bool siblingAllowed = false;
                        if (definitionRow != null)
                        {
                            siblingAllowed = dataSource.MatchesAnyPattern(factMemberPath.Replace(factMember, sibling).Split('>'), ValueConverter.ToText(definitionRow[StringTable.Get(2103601661)]));
                        }
                        if (siblingAllowed || !ValueConverter.ToBool(siblingRow[StringTable.Get(2103576610)]))
                        {
                            continue;
                        }
                        if (defaultTable.Select(string.Concat(StringTable.Get(2103576670), SqlEscaper.Escape(factDimension), StringTable.Get(2103576711), SqlEscaper.Escape(sibling), StringTable.Get(2103599985))).Length <= 0)
                        {
                            unresolved = false;
                            XmlNodeList siblingFacts = xmlDocument.SelectNodes(string.Concat(StringTable.Get(2103597081), fact.Name, StringTable.Get(2103576621), sibling,
                                StringTable.Get(2103588428), factContext, StringTable.Get(2103595973)), namespaceManager);
                            if (siblingFacts.Count != 0)
                            {
                                present = true;
                            }
                        }
                    }
                    if (!unresolved && !present)
                    {
                        dataSource.FindFirstRow(resultTable, string.Concat(StringTable.Get(2103583329), SqlEscaper.Escape(factMember), StringTable.Get(2103576729), SqlEscaper.Escape(factContext),
                            StringTable.Get(2103576591), SqlEscaper.Escape(factDimension), StringTable.Get(2103599985)));
                    }
                }
            }
        }

        // The results are sorted on the default view by a fixed sort expression and numbered from
        // 1 in that order, so three rows become 1, 2 and 3. ToTable then copies the rows in view
        // order into a new DataTable, and that copy is what the caller receives.
        DataView resultView = resultTable.DefaultView;
        resultView.Sort = StringTable.Get(2103593253);
        for (int r = 0; r < resultView.Count; r++)
        {
            resultView[r][StringTable.Get(2103594645)] = r + 1;
        }
        return resultView.ToTable();
    }
}
