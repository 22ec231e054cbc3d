/*
 * Checks an XML report held in xmlDocument against rules read from the database and collects
 * findings as rows in resultTable, which Validate returns sorted and numbered. Validate first
 * calls HasMissingHeader, which reads header facts into the reportCategory, natureOfReport,
 * instance-type and cash-flow fields and stops validation when one is absent; later checks read
 * those fields. It then runs the base validation and walks each rule row. GetRuleIndex maps the
 * row's type to a switch case, which evaluates the rule with XPath lookups built by FindNodes.
 * Three passes follow: schedule applicability per context, pairing of current and prior period
 * values, and weighted formula totals. Shared fields such as tupleParent carry state between those
 * loops and the ReportOnce and ReportMissingPeriod helpers, which skip an error when resultTable
 * already holds a matching row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Xml;

/// <summary>
/// Sealed validator working on the document, namespace manager, contexts and resultTable inherited
/// from ReportValidator3. Besides the constructor, only Validate and ParseLatestDate are public;
/// every other member is a private helper called from Validate's rule switch or its later passes.
/// </summary>
internal sealed class ReportValidator : ReportValidator3 {
    /// <summary>
    /// String-table id passed to FindNodes as the XPath prefix for ordinary element lookups; the
    /// prefix text itself is fetched from StringTable at each call.
    /// </summary>
    private const int ElementPath = 2103597081;
    /// <summary>
    /// String-table id of the alternative XPath prefix, used when the element row marks a tuple
    /// member and by several related-element lookups regardless of that flag.
    /// </summary>
    private const int TupleElementPath = 2103577914;
    /// <summary>
    /// Static cache from rule-type text to switch case number, filled on the first GetRuleIndex
    /// call and then shared by every instance.
    /// </summary>
    private static Dictionary<string, int> ruleIndexes;

    /// <summary>
    /// Header-derived category. HasMissingHeader replaces it with one of two table strings, and
    /// IsApplicable and the switch parse it with ValueConverter.ToInt and compare the result with 0
    /// or 1 to choose first- or second-category schedules.
    /// </summary>
    string reportCategory = string.Empty;
    /// <summary>
    /// Raw header text for the nature of the report, compared lower-cased with the BuildMode names
    /// and with table strings; it stays empty until HasMissingHeader reads it.
    /// </summary>
    string natureOfReport = string.Empty;
    /// <summary>
    /// Instance type, read only when the header selects the first category; IsScheduleSkipped
    /// compares it with table values to drop two first-category schedules.
    /// </summary>
    string firstInstanceType = string.Empty;
    /// <summary>
    /// Instance type read only in the other header branch; it drives the second-category skips in
    /// IsScheduleSkipped.
    /// </summary>
    string secondInstanceType = string.Empty;
    /// <summary>
    /// Cash-flow statement type from the header, read only in the first-category branch;
    /// IsCashFlowSkipped pairs it with two cash-flow schedule names.
    /// </summary>
    string cashFlowType = string.Empty;
    /// <summary>
    /// Scratch list of missing tuple children, cleared at the start of each
    /// ReportMissingTupleDetails call.
    /// </summary>
    string missingDetails = string.Empty;
    /// <summary>
    /// Parent name of the node being reported. The schedule loop, the prior-period loop and
    /// CheckPercentages write it; ReportOnce and ReportMissingPeriod read it, so it must be set
    /// before they run.
    /// </summary>
    string tupleParent = string.Empty;
    /// <summary>
    /// Id attribute of the node last examined by CheckPanNumbers or CheckPercentages.
    /// </summary>
    string currentElementId = string.Empty;
    /// <summary>
    /// Provider created with the instance and used by Validate to load the rule list.
    /// </summary>
    IDatabase database = ProviderFactory.CreateProvider(true);

    /// <summary>
    /// The base constructor runs first and must already have created xmlDocument, because its
    /// NameTable seeds the namespace manager. All three prefixes must be registered here: every
    /// XPath in this class is evaluated with namespaceManager, and SelectNodes throws on an
    /// undefined prefix.
    /// </summary>
    public ReportValidator(string filePath, string originalFilename, DateTime uploadTime, DateTime modifyTime, ReportFactory.ReportType doc) : base(filePath, originalFilename, uploadTime, modifyTime, doc) {
        dataSource = new ReportDataComponent();
        namespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
        namespaceManager.AddNamespace(StringTable.Get(2103593349), StringTable.Get(2103593361));
        namespaceManager.AddNamespace(StringTable.Get(2103598830), StringTable.Get(2103452098));
        namespaceManager.AddNamespace(StringTable.Get(2103597361), StringTable.Get(2103451692));
    }

    /// <summary>
    /// Returns resultTable unchanged when the header checks fail; otherwise returns a sorted,
    /// numbered copy. The order of steps matters: header, base validation, rule loop, schedule
    /// pass, prior-period pass, formula pass, then numbering.
    /// </summary>
    public override DataTable Validate() {
        // HasMissingHeader must come first. It fills the header fields and may create the context
        // entries that ExpectedContext and the switch dereference; when it fails it has already
        // added one error, and nothing else runs.
        if (HasMissingHeader()) {
            return resultTable;
        }
        // Runs after the header fields are set. Its returned table is ignored, because findings
        // are read back from resultTable at the end.
        base.Validate();
        // A separate component, queried below for schedule categories and expected values. Only a
        // case-insensitive match on the consolidated name yields Consolidated; any other text,
        // including empty, gives Standalone.
        ReportDataComponent dataComponent = new ReportDataComponent();
        if (natureOfReport.ToLower() == ValueConverter.ToText(ReportFactory.BuildMode.Consolidated).ToLower()) {
            dataComponent.Mode = ReportFactory.BuildMode.Consolidated;
        } else {
            dataComponent.Mode = ReportFactory.BuildMode.Standalone;
        }
        // Rule list. Each row supplies a rule type, a target element, an element name and up to
        // two related-element columns, which RelatedElement and SecondRelatedElement read.
        string cinListQuery = StringTable.Get(2103463643);
        DataTable cinListResult = database.QueryTable(cinListQuery);
        // Element table looked up by element name with ':' replaced by '_'. Rows.Find requires the
        // table to have a primary key and throws otherwise.
        DataTable dtValidatedData = dataSource.GetElements();
        // Formula definitions; they drive the summation pass after the rule loop.
        DataTable dtFuturDatedElements = dataSource.GetFormulas();
        // Schedule table mapping elements to schedules; it feeds the applicability filter and the
        // schedule and prior-period passes.
        DataTable dtTransformedElements = dataSource.GetElementSchedules();
        dataSource.Initialize();
        string consolidatedName = ValueConverter.ToText(ReportFactory.BuildMode.Consolidated).ToLower();
        string standaloneName = ValueConverter.ToText(ReportFactory.BuildMode.Standalone).ToLower();
        XmlNodeList xmlNodeList = null;
        XmlNodeList chekNode = null;
        DataRow toDateRow = null;
        // Captured once, so every future-date and age check in this run compares against the same
        // instant.
        DateTime currentDate = DateTime.Now;
        string targetElement = string.Empty;
        string elementName = string.Empty;
        int sort = 0;
        string context = string.Empty;
        string displayMessage;
        string systemProposed;
        string formula = string.Empty;
        string conditionalCheckElementValue = string.Empty;
        string elementId = string.Empty;

        // One iteration per rule row. Nothing follows the switch in the loop body, so continue and
        // break inside a case both move on to the next rule.
        for (int i = 0; i < cinListResult.Rows.Count; i++) {
            DataRow ruleRow = cinListResult.Rows[i];
            displayMessage = string.Empty;
            string ruleType = ValueConverter.ToText(ruleRow[StringTable.Get(2103597056)]);
            targetElement = ValueConverter.ToText(ruleRow[StringTable.Get(2103599993)]);
            // Element keys use '_' where the target has ':', so a target a:b is looked up as a_b.
            // Rules whose target has no element row are skipped.
            toDateRow = dtValidatedData.Rows.Find(targetElement.Replace(':', '_'));
            if (toDateRow == null) {
                continue;
            }
            // Tuple flag, period sort and expected context come from the element row, not from the
            // rule row.
            bool isTuple = IsTupleRow(toDateRow);
            sort = PeriodSortOf(toDateRow);
            // Sort 1 yields the current context rule's label; any other sort yields the current
            // period label.
            context = ExpectedContext(sort);
            elementName = ValueConverter.ToText(ruleRow[StringTable.Get(2103600086)]);
            // Every node of the target in the document, whatever its context; several cases
            // replace this list before using it.
            xmlNodeList = FindNodes(isTuple ? TupleElementPath : ElementPath, targetElement);
            // Schedule name of the target, taken from the first schedule row matching the escaped
            // key. At least one row must match, because indexing [0] on an empty result throws.
            formula = ValueConverter.ToText(dtTransformedElements.Select(StringTable.Get(2103597166) + SqlEscaper.Escape(targetElement.Replace(':', '_')) + StringTable.Get(2103599985))[0][StringTable.Get(2103597177)]);
            // Rules on schedules outside the report's category are ignored.
            if (!IsApplicable(dataComponent, formula) || ValueConverter.ToText(targetElement) == string.Empty) {
                continue;
            }
            // True only for a first-category schedule in a report whose category parses to 0. It
            // adds suffix text to messages and gates cases 0, 1 and 32.
            bool firstCategory = dataComponent.IsFirstCategorySchedule(formula) && ValueConverter.ToInt(reportCategory) == 0;

            // Null or unknown rule types map to -1 and fall to the default branch, which skips the
            // rule.
            switch (GetRuleIndex(ruleType)) {
                case 0: {
                    // Schedules excluded by instance type or cash-flow type need no required-value
                    // check.
                    if (IsScheduleSkipped(formula, firstCategory, true)) {
                        continue;
                    }
                    CheckRequiredRules(targetElement, xmlNodeList, sort, isTuple);
                    break;
                }
                case 1: {
                    // In a consolidated report, targets listed in ConsolidatedExemptElements are
                    // exempt; the lookup uses the '_' form of the target.
                    if (natureOfReport.ToLower() == consolidatedName && Array.IndexOf<string>(ConstantTable.ConsolidatedExemptElements, targetElement.Replace(':', '_')) != -1) {
                        continue;
                    }
                    if (IsScheduleSkipped(formula, firstCategory, true)) {
                        continue;
                    }
                    // The context every occurrence must carry: the current context label for sort
                    // 1, otherwise the current period label.
                    string expected = sort == 1 ? currentContextRule.GetLabel() : currentPeriodRule.GetLabel();
                    // Each occurrence in another context is reported separately. When there is no
                    // occurrence at all, one error is raised, with wording that depends on
                    // firstCategory.
                    if (xmlNodeList.Count != 0) {
                        for (int j = 0; j < xmlNodeList.Count; j++) {
                            conditionalCheckElementValue = ParentNameOf(xmlNodeList[j], isTuple);
                            if (expected != ContextOf(xmlNodeList[j])) {
                                string message = StringTable.Get(2103686693) + expected;
                                if (firstCategory) {
                                    message = message + StringTable.Get(2103596035);
                                }
                                AddError(targetElement, message, 3, conditionalCheckElementValue, IdOf(xmlNodeList[j]), ValidationRule.Mandatory, expected, new string[0]);
                            }
                        }
                    } else if (firstCategory) {
                        AddError(targetElement, StringTable.Get(2103584603) + expected + StringTable.Get(2103596035), 3, string.Empty, string.Empty, ValidationRule.Mandatory, expected, new string[0]);
                    } else {
                        AddError(targetElement, StringTable.Get(2103452482), 3, string.Empty, string.Empty, ValidationRule.Mandatory, string.Empty, new string[0]);
                    }
                    break;
                }
                case 2: {
                    displayMessage = RelatedElement(ruleRow);
                    // && binds tighter than ||, so the rule is skipped when a consolidated
                    // report's related value equals the table string, or when the target occurs at
                    // all. Otherwise one error is added.
                    if (natureOfReport.ToLower() == consolidatedName && displayMessage == StringTable.Get(2103585070) || xmlNodeList.Count > 0) {
                        continue;
                    }
                    resultTable = AddError(targetElement, StringTable.Get(2103452598), 3, string.Empty, string.Empty, ValidationRule.MandatoryAtLeastOneElement, string.Empty, new string[0]);
                    break;
                }
                case 3: {
                    // Stays false unless some listed condition element is present while the
                    // target's first node has no children.
                    bool missing = false;
                    displayMessage = RelatedElement(ruleRow);
                    // The related column holds a comma-separated list of condition elements, used
                    // untrimmed as XPath paths.
                    string[] conditionElements = ValueConverter.ToText(displayMessage).Split(',');
                    // The target lookup does not depend on the condition element, so once any
                    // condition element is present the outcome is fixed. The loop breaks when the
                    // target has content and leaves missing true when it is empty; a target absent
                    // from the document leaves missing false.
                    for (int j = 0; j < conditionElements.Length; j++) {
                        xmlNodeList = FindNodes(ElementPath, conditionElements[j]);
                        if (xmlNodeList.Count > 0) {
                            chekNode = FindNodes(ElementPath, targetElement);
                            if (chekNode.Count > 0) {
                                if (chekNode[0].ChildNodes.Count == 0) {
                                    missing = true;
                                } else {
                                    missing = false;
                                    break;
                                }
                            }
                        }
                    }
                    // This case adds at most one error per rule.
                    if (missing) {
                        resultTable = AddError(targetElement, StringTable.Get(2103452655), 3, string.Empty, string.Empty, ValidationRule.MandatoryAtLeastOneElement, string.Empty, new string[0]);
                    }
                    break;
                }
                case 4: {
                    for (int j = 0; j < xmlNodeList.Count; j++) {
                        XmlNode node = xmlNodeList[j];
                        elementId = IdOf(node);
                        displayMessage = RelatedElement(ruleRow);
                        // A non-empty element name means the related element is a sibling in the
                        // same parent, found by a relative path; otherwise it is searched across
                        // the whole document in the node's context.
                        if (ValueConverter.ToText(elementName) != string.Empty) {
                            chekNode = node.ParentNode.SelectNodes(displayMessage, namespaceManager);
                        } else {
                            chekNode = FindNodes(ElementPath, displayMessage, ContextOf(node));
                        }
                        // Each target occurrence with no related value is reported with its own
                        // context.
                        if (chekNode.Count == 0) {
                            AddError(targetElement, StringTable.Get(2103685430) + displayMessage + StringTable.Get(2103452160) + ContextOf(node), 3, elementName.Replace(':', '_'), elementId, ValidationRule.MandatoryDependency, ContextOf(node), new string[0]);
                        }
                    }
                    break;
                }
                case 5: {
                    if (xmlNodeList.Count > 0) {
                        // Delegates the sign check; unlike case 13, its result is not used.
                        CheckSignedValues(targetElement, xmlNodeList, isTuple);
                    }
                    break;
                }
                case 6: {
                    for (int j = 0; j < xmlNodeList.Count; j++) {
                        XmlNode node = xmlNodeList[j];
                        elementId = IdOf(node);
                        DateTime date;
                        // Text that does not parse as a date is skipped; only dates later than the
                        // captured currentDate are reported.
                        if (DateTime.TryParse(node.InnerText, out date)) {
                            conditionalCheckElementValue = ParentNameOf(node, isTuple);
                            if (date > currentDate) {
                                AddError(targetElement, StringTable.Get(2103452268) + ContextOf(node), 16, conditionalCheckElementValue, elementId, ValidationRule.Validity_Against_SystemDate, ContextOf(node), new string[0]);
                            }
                        }
                    }
                    break;
                }
                case 7: {
                    if (xmlNodeList.Count > 0) {
                        // The format check is delegated to CheckPanNumbers.
                        CheckPanNumbers(targetElement, xmlNodeList, isTuple);
                    }
                    break;
                }
                case 8: {
                    if (xmlNodeList.Count <= 0) {
                        continue;
                    }
                    // The related element is searched with the tuple prefix in the occurrence's
                    // context, and only its first match is compared.
                    displayMessage = RelatedElement(ruleRow);
                    for (int j = 0; j < xmlNodeList.Count; j++) {
                        XmlNode node = xmlNodeList[j];
                        elementId = IdOf(node);
                        conditionalCheckElementValue = ParentNameOf(node, isTuple);
                        string value = ValueConverter.ToText(node.InnerText);
                        chekNode = FindNodes(TupleElementPath, displayMessage, ContextOf(node));
                        // The failure is exact, case-sensitive equality with the related value.
                        if (chekNode.Count > 0 && value == chekNode[0].InnerText) {
                            resultTable = AddError(targetElement, StringTable.Get(2103452339) + displayMessage + StringTable.Get(2103584854), 11, conditionalCheckElementValue, elementId, ValidationRule.DifferentFrom_TargetElement, ContextOf(chekNode[0]), new string[0]);
                        }
                    }
                    break;
                }
                case 9: {
                    for (int j = 0; j < xmlNodeList.Count; j++) {
                        XmlNode node = xmlNodeList[j];
                        conditionalCheckElementValue = ParentNameOf(node, isTuple);
                        // Upper-cased text is compared with the table value exactly as stored.
                        if (ValueConverter.ToText(node.InnerText).ToUpper() != StringTable.Get(2103586291)) {
                            AddError(targetElement, StringTable.Get(2103688591) + ContextOf(node) + StringTable.Get(2103596035), 3, conditionalCheckElementValue, IdOf(node), ValidationRule.IndianCurrencyCode, ContextOf(node), new string[0]);
                        }
                    }
                    break;
                }
                case 10: {
                    for (int j = 0; j < xmlNodeList.Count; j++) {
                        XmlNode node = xmlNodeList[j];
                        elementId = IdOf(node);
                        conditionalCheckElementValue = ParentNameOf(node, isTuple);
                        DateTime birthDate;
                        // Age uses the difference in years only. A birth date in late December of
                        // year Y, checked in January of year Y+18, gives 18 and passes although 18
                        // full years have not elapsed. Future dates and unparsable text are not
                        // reported here.
                        if (DateTime.TryParse(node.InnerText, out birthDate) && birthDate < currentDate && currentDate.Year - birthDate.Year < 18) {
                            AddError(targetElement, StringTable.Get(2103452386) + ContextOf(node) + StringTable.Get(2103596035), 19, conditionalCheckElementValue, elementId, ValidationRule.DateBelow18Year, ContextOf(node), new string[0]);
                        }
                    }
                    break;
                }
                case 11: {
                    if (xmlNodeList.Count <= 0) {
                        continue;
                    }
                    displayMessage = RelatedElement(ruleRow);
                    for (int j = 0; j < xmlNodeList.Count; j++) {
                        XmlNode node = xmlNodeList[j];
                        elementId = IdOf(node);
                        conditionalCheckElementValue = ParentNameOf(node, isTuple);
                        DateTime firstDate;
                        // Unparsable target dates are skipped. An error needs the related date to
                        // parse and to be strictly later than the target date.
                        if (DateTime.TryParse(node.InnerText, out firstDate)) {
                            // Unlike case 12, the related date comes from a document-wide,
                            // tuple-prefixed search in the same context.
                            chekNode = FindNodes(TupleElementPath, displayMessage, ContextOf(node));
                            DateTime secondDate;
                            if (chekNode.Count > 0 && DateTime.TryParse(chekNode[0].InnerText, out secondDate) && firstDate < secondDate) {
                                AddError(targetElement, string.Concat(new string[] { StringTable.Get(2103454999), displayMessage, StringTable.Get(2103455055), ContextOf(node), StringTable.Get(2103596035) }), 18, conditionalCheckElementValue, elementId, ValidationRule.ValidityOfDateAgainst_NonSameTupleElement, string.Empty, new string[0]);
                            }
                        }
                    }
                    break;
                }
                case 12: {
                    if (xmlNodeList.Count <= 0) {
                        continue;
                    }
                    displayMessage = RelatedElement(ruleRow);
                    for (int j = 0; j < xmlNodeList.Count; j++) {
                        XmlNode node = xmlNodeList[j];
                        elementId = IdOf(node);
                        conditionalCheckElementValue = ParentNameOf(node, isTuple);
                        DateTime firstDate;
                        if (DateTime.TryParse(node.InnerText, out firstDate)) {
                            // Here the related date is a sibling of the target within its parent.
                            chekNode = node.ParentNode.SelectNodes(displayMessage, namespaceManager);
                            DateTime secondDate;
                            if (chekNode.Count > 0 && DateTime.TryParse(chekNode[0].InnerText, out secondDate) && firstDate < secondDate) {
                                AddError(targetElement, string.Concat(new string[] { StringTable.Get(2103454999), displayMessage, StringTable.Get(2103455151), ContextOf(node), StringTable.Get(2103596035) }), 17, conditionalCheckElementValue, elementId, ValidationRule.ValidityOfDateAgainst_SameTupleElement, ContextOf(node), new string[0]);
                            }
                        }
                    }
                    break;
                }
                case 13: {
                    displayMessage = RelatedElement(ruleRow);
                    // The case needs a related element and at least one occurrence of the target.
                    if (ValueConverter.ToText(displayMessage) == string.Empty || xmlNodeList.Count <= 0) {
                        continue;
                    }
                    // The comparison runs only when CheckSignedValues returns true for the
                    // target's nodes.
                    if (!CheckSignedValues(targetElement, xmlNodeList, isTuple)) {
                        continue;
                    }
                    for (int j = 0; j < xmlNodeList.Count; j++) {
                        XmlNode node = xmlNodeList[j];
                        elementId = IdOf(node);
                        conditionalCheckElementValue = ParentNameOf(node, isTuple);
                        chekNode = FindNodes(ElementPath, displayMessage, ContextOf(node));
                        // Fails when the target value exceeds the related value in the same
                        // context; equal values pass.
                        if (chekNode.Count > 0 && ValueConverter.ToDecimal(node.InnerText) > ValueConverter.ToDecimal(chekNode[0].InnerText)) {
                            AddError(targetElement, string.Concat(new string[] { StringTable.Get(2103455122), displayMessage, StringTable.Get(2103455183), ContextOf(node), StringTable.Get(2103583258) }), 6, conditionalCheckElementValue, elementId, ValidationRule.NonNegativeAndLessThanElement, ContextOf(node), new string[0]);
                        }
                    }
                    break;
                }
                case 14: {
                    // Standalone reports are skipped. Each occurrence must use the expected
                    // context for its period sort; for example, a sort-1 element found under the
                    // current period label is reported.
                    if (natureOfReport.ToLower() == standaloneName || xmlNodeList.Count <= 0) {
                        continue;
                    }
                    for (int j = 0; j < xmlNodeList.Count; j++) {
                        elementId = IdOf(xmlNodeList[j]);
                        string nodeContext = ContextOf(xmlNodeList[j]);
                        if (nodeContext != context) {
                            AddError(targetElement, StringTable.Get(2103454762) + nodeContext + StringTable.Get(2103596035), 1, string.Empty, elementId, ValidationRule.NotInConsolidatedDocument, string.Empty, new string[0]);
                        }
                    }
                    break;
                }
                case 15: {
                    if (xmlNodeList.Count > 0) {
                        // Each value must lie between 0 and 100 inclusive.
                        CheckPercentages(targetElement, xmlNodeList, isTuple);
                    }
                    break;
                }
                case 16: {
                    displayMessage = RelatedElement(ruleRow);
                    // Here the loop runs over the related element's nodes, not the target's.
                    xmlNodeList = FindNodes(ElementPath, displayMessage);
                    for (int j = 0; j < xmlNodeList.Count; j++) {
                        XmlNode node = xmlNodeList[j];
                        elementId = IdOf(node);
                        // Only a positive related value requires the target in the same context;
                        // values of zero or below require nothing.
                        if (ValueConverter.ToDouble(node.InnerText) > 0d) {
                            chekNode = FindNodes(ElementPath, targetElement, ContextOf(node));
                            conditionalCheckElementValue = isTuple && chekNode.Count > 0 ? chekNode[0].ParentNode.Name.Replace(':', '_') : string.Empty;
                            if (chekNode.Count == 0) {
                                resultTable = AddError(targetElement, StringTable.Get(2103685691) + displayMessage + StringTable.Get(2103454833) + ContextOf(node), 7, conditionalCheckElementValue, string.Empty, ValidationRule.ElementMandatory_IfCorrespondingElementNotZero, ContextOf(node), new string[0]);
                            }
                        }
                    }
                    break;
                }
                case 17: {
                    displayMessage = RelatedElement(ruleRow);
                    // The target is looked up only in the expected context, and only its first
                    // value is tested.
                    xmlNodeList = FindNodes(ElementPath, targetElement, context);
                    chekNode = FindNodes(ElementPath, displayMessage);
                    // Nothing is required unless that value is positive.
                    if (xmlNodeList.Count <= 0 || !(ValueConverter.ToDouble(xmlNodeList[0].InnerText) > 0d)) {
                        continue;
                    }
                    conditionalCheckElementValue = ParentNameOf(xmlNodeList[0], isTuple);
                    // When the related element is absent altogether, the error is added and the
                    // rule ends here.
                    if (chekNode.Count == 0) {
                        AddError(targetElement, StringTable.Get(2103454899) + displayMessage + StringTable.Get(2103454915) + context, 8, conditionalCheckElementValue, string.Empty, ValidationRule.GreaterthanZeroCurrentPeriod_OneTupleShouldbePresent, context, new string[0]);
                        continue;
                    }
                    // Searches the related nodes' children for one carrying the current context or
                    // current period label; the first hit ends both loops.
                    bool found = false;
                    for (int t = 0; t < chekNode.Count; t++) {
                        for (int c = 0; c < chekNode[t].ChildNodes.Count; c++) {
                            string childContext = ContextOf(chekNode[t].ChildNodes[c]);
                            if (childContext == currentContextRule.GetLabel() || childContext == currentPeriodRule.GetLabel()) {
                                found = true;
                                break;
                            }
                        }
                        if (found) {
                            break;
                        }
                    }
                    if (!found) {
                        AddError(targetElement, string.Concat(new string[] { StringTable.Get(2103454899), displayMessage, StringTable.Get(2103454915), context, StringTable.Get(2103596035) }), 8, conditionalCheckElementValue, string.Empty, ValidationRule.GreaterthanZeroCurrentPeriod_OneTupleShouldbePresent, context, new string[0]);
                    }
                    break;
                }
                case 18: {
                    if (xmlNodeList.Count <= 0) {
                        continue;
                    }
                    displayMessage = RelatedElement(ruleRow);
                    for (int j = 0; j < xmlNodeList.Count; j++) {
                        XmlNode tuple = xmlNodeList[j];
                        // Empty tuples are not checked.
                        if (tuple.ChildNodes.Count == 0) {
                            continue;
                        }
                        string tupleContext = string.Empty;
                        // Lower-cased qualified names of the tuple's children, later compared with
                        // the lower-cased required names in ReportMissingTupleDetails.
                        string[] childNames = new string[tuple.ChildNodes.Count];
                        for (int c = 0; c < tuple.ChildNodes.Count; c++) {
                            XmlNode child = tuple.ChildNodes[c];
                            // Context and id end up taken from the last child, or from that
                            // child's first child when it is not text, so the report points at one
                            // member.
                            tupleContext = ContextOf(child);
                            elementId = IdOf(child);
                            childNames[c] = child.Name.ToLower();
                            if (child.ChildNodes.Count > 0 && child.ChildNodes[0].NodeType != XmlNodeType.Text) {
                                tupleContext = ContextOf(child.ChildNodes[0]);
                                elementId = IdOf(child.ChildNodes[0]);
                            }
                        }
                        // For one specific target, details are required once for each flag node
                        // whose value matches the table value, so several matching flags report
                        // the same tuple more than once.
                        if (targetElement == StringTable.Get(2103455520)) {
                            XmlNodeList flagNodes = FindNodes(ElementPath, targetElement + StringTable.Get(2103455510));
                            for (int f = 0; f < flagNodes.Count; f++) {
                                if (ValueConverter.ToText(flagNodes[f].InnerText).ToLower() == StringTable.Get(2103455569).ToLower()) {
                                    ReportMissingTupleDetails(targetElement, displayMessage, childNames, tupleContext, elementId);
                                }
                            }
                        } else {
                            ReportMissingTupleDetails(targetElement, displayMessage, childNames, tupleContext, elementId);
                        }
                    }
                    break;
                }
                case 19: {
                    if (xmlNodeList.Count <= 0) {
                        continue;
                    }
                    displayMessage = RelatedElement(ruleRow);
                    for (int j = 0; j < xmlNodeList.Count; j++) {
                        XmlNode node = xmlNodeList[j];
                        elementId = IdOf(node);
                        conditionalCheckElementValue = ParentNameOf(node, isTuple);
                        string nodeContext = ContextOf(node);
                        DateTime startDate;
                        DateTime endDate;
                        if (DateTime.TryParse(node.InnerText, out startDate)) {
                            chekNode = FindNodes(ElementPath, displayMessage, nodeContext);
                            if (chekNode.Count > 0) {
                                string relatedId = IdOf(chekNode[0]);
                                if (DateTime.TryParse(chekNode[0].InnerText, out endDate)) {
                                    // Inclusive month count that ignores days. A start in month 1
                                    // of year Y and an end in month 6 of year Y+1 give 12+5+1 =
                                    // 18, which passes; an end in month 7 gives 19 and is
                                    // reported. Abs makes the order of the two dates irrelevant.
                                    int months = Math.Abs(12 * (endDate.Year - startDate.Year) + endDate.Month - startDate.Month) + 1;
                                    if (months > 18) {
                                        resultTable = AddError(targetElement, StringTable.Get(2103455684) + displayMessage + StringTable.Get(2103455284) + nodeContext, 20, conditionalCheckElementValue, elementId, ValidationRule.DateDifference_NotBeGreaterThan18Months, nodeContext, new string[0]);
                                    }
                                } else {
                                    // An unparsable related date is reported against the related
                                    // element, using that element's id.
                                    resultTable = AddError(displayMessage, StringTable.Get(2103586461) + nodeContext, 20, string.Empty, relatedId, ValidationRule.ValidDate, nodeContext, new string[0]);
                                }
                            }
                        } else {
                            // An unparsable target date is reported against the target.
                            resultTable = AddError(targetElement, StringTable.Get(2103586461) + nodeContext, 20, conditionalCheckElementValue, elementId, ValidationRule.ValidDate, nodeContext, new string[0]);
                        }
                    }
                    break;
                }
                case 20: {
                    List<string> tupleValues = new List<string>();
                    if (xmlNodeList.Count <= 0) {
                        continue;
                    }
                    displayMessage = RelatedElement(ruleRow);
                    // Distinct first-child contexts of the target tuples, one slot per tuple; a
                    // context already seen leaves its slot unfilled.
                    string[] contexts = new string[xmlNodeList.Count];
                    for (int j = 0; j < xmlNodeList.Count; j++) {
                        string childContext = ContextOf(xmlNodeList[j].ChildNodes[0]);
                        if (Array.IndexOf<string>(contexts, childContext) == -1) {
                            contexts[j] = childContext;
                        }
                    }
                    for (int s = 0; s < contexts.Length; s++) {
                        tupleValues.Clear();
                        // Values of the related member under the target, gathered per context;
                        // CheckUniqueValues runs only when there are two or more.
                        chekNode = FindNodes(ElementPath, targetElement + StringTable.Get(2103576910) + displayMessage, contexts[s]);
                        for (int t = 0; t < chekNode.Count; t++) {
                            tupleValues.Add(ValueConverter.ToText(chekNode[t].InnerText));
                        }
                        if (tupleValues.Count > 1) {
                            CheckUniqueValues(displayMessage, targetElement, tupleValues, contexts[s]);
                        }
                    }
                    break;
                }
                case 21: {
                    if (xmlNodeList.Count <= 0) {
                        continue;
                    }
                    displayMessage = RelatedElement(ruleRow);
                    systemProposed = SecondRelatedElement(ruleRow);
                    for (int j = 0; j < xmlNodeList.Count; j++) {
                        XmlNode node = xmlNodeList[j];
                        elementId = IdOf(node);
                        conditionalCheckElementValue = ParentNameOf(node, isTuple);
                        string answer = node.InnerText;
                        // Only occurrences whose text equals the related column, ignoring case,
                        // trigger the check; a related value X matches text x.
                        if (answer.ToLower() != displayMessage.ToLower()) {
                            continue;
                        }
                        // When the second column holds a table-defined marker, the element name
                        // must exist somewhere in the document; otherwise the second column names
                        // an element required in the same context.
                        if (systemProposed == StringTable.Get(2103455344)) {
                            chekNode = FindNodes(ElementPath, elementName);
                        } else {
                            chekNode = FindNodes(TupleElementPath, systemProposed, ContextOf(node));
                        }
                        if (chekNode.Count == 0) {
                            resultTable = AddError(targetElement, string.Concat(new string[] { StringTable.Get(2103455358), answer, StringTable.Get(2103455327), systemProposed, StringTable.Get(2103455419), ContextOf(node), StringTable.Get(2103596035) }), 3, conditionalCheckElementValue, elementId, ValidationRule.MandatoryElement_If_YesNo_InTarget, ContextOf(node), new string[0]);
                        }
                    }
                    break;
                }
                case 22: {
                    if (xmlNodeList.Count <= 0) {
                        continue;
                    }
                    displayMessage = RelatedElement(ruleRow);
                    for (int j = 0; j < xmlNodeList.Count; j++) {
                        XmlNode node = xmlNodeList[j];
                        elementId = IdOf(node);
                        conditionalCheckElementValue = ParentNameOf(node, isTuple);
                        systemProposed = SecondRelatedElement(ruleRow);
                        // Without a second related column the related element is used alone; with
                        // one, the path is the second column, a table separator, then the related
                        // element.
                        string path = systemProposed != string.Empty ? systemProposed + StringTable.Get(2103576910) + displayMessage : displayMessage;
                        chekNode = FindNodes(ElementPath, path, ContextOf(node));
                        // The failure is equal text, ignoring case.
                        if (chekNode.Count > 0 && node.InnerText.ToLower() == chekNode[0].InnerText.ToLower()) {
                            resultTable = AddError(targetElement, string.Concat(new string[] { StringTable.Get(2103455391), displayMessage, StringTable.Get(2103455436), ContextOf(node), StringTable.Get(2103596035) }), 12, conditionalCheckElementValue, elementId, ValidationRule.DifferentCIN_FromElement, ContextOf(node), new string[0]);
                        }
                    }
                    break;
                }
                case 23: {
                    if (xmlNodeList.Count <= 0) {
                        continue;
                    }
                    displayMessage = RelatedElement(ruleRow);
                    systemProposed = SecondRelatedElement(ruleRow);
                    for (int j = 0; j < xmlNodeList.Count; j++) {
                        XmlNode node = xmlNodeList[j];
                        elementId = IdOf(node);
                        // Lower-cased node text is compared with the table value exactly as
                        // stored.
                        if (node.InnerText.ToLower() != StringTable.Get(2103585263)) {
                            continue;
                        }
                        conditionalCheckElementValue = ParentNameOf(node, isTuple);
                        string nodeContext = ContextOf(node);
                        // SelectRelated finds a sibling for tuple targets and does a same-context
                        // document search otherwise.
                        chekNode = SelectRelated(node, isTuple, displayMessage);
                        // For one table-defined target, either of the two related elements is
                        // enough. Other targets require the first related element and report its
                        // absence against that element.
                        if (targetElement == StringTable.Get(2103454007)) {
                            XmlNodeList otherNodes = SelectRelated(node, isTuple, systemProposed);
                            if (chekNode.Count == 0 && otherNodes.Count == 0) {
                                resultTable = AddError(targetElement, string.Concat(new string[] { StringTable.Get(2103686141), displayMessage, StringTable.Get(2103584878), systemProposed, StringTable.Get(2103455419), nodeContext, StringTable.Get(2103584854) }), 3, conditionalCheckElementValue, elementId, ValidationRule.Country_MandatoryElement, nodeContext, new string[0]);
                            }
                        } else if (chekNode.Count == 0) {
                            resultTable = AddError(displayMessage, string.Concat(new string[] { StringTable.Get(2103685691), targetElement, StringTable.Get(2103454065), nodeContext, StringTable.Get(2103584854) }), 3, string.Empty, string.Empty, ValidationRule.Country_MandatoryElement, nodeContext, new string[0]);
                        }
                    }
                    break;
                }
                case 24: {
                    for (int j = 0; j < xmlNodeList.Count; j++) {
                        XmlNode node = xmlNodeList[j];
                        elementId = IdOf(node);
                        // Any value other than the table value, ignoring case, is reported, with
                        // one error per occurrence.
                        if (node.InnerText.ToLower() != StringTable.Get(2103584998).ToLower()) {
                            resultTable = AddError(targetElement, StringTable.Get(2103584966) + ContextOf(node), 1, string.Empty, elementId, ValidationRule.Only_Commercial, ContextOf(node), new string[0]);
                        }
                    }
                    break;
                }
                case 25: {
                    decimal shareValue = 0m;
                    bool hasShares = false;
                    // Runs only for one nature value and one target, both defined in the table.
                    if (natureOfReport.ToLower() != StringTable.Get(2103585070) || ValueConverter.ToText(targetElement) != StringTable.Get(2103454129)) {
                        continue;
                    }
                    Dictionary<string, decimal> totals = new Dictionary<string, decimal>();
                    ArrayList shareElements = ConstantTable.GetShareholdingElements();
                    if (shareElements.Count <= 0) {
                        continue;
                    }
                    for (int s = 0; s < shareElements.Count; s++) {
                        // Each shareholding element listed by ConstantTable is searched across the
                        // whole document.
                        chekNode = xmlDocument.SelectNodes(StringTable.Get(ElementPath) + shareElements[s], namespaceManager);
                        for (int v = 0; v < chekNode.Count; v++) {
                            elementId = IdOf(chekNode[v]);
                            string shareContext = ContextOf(chekNode[v]);
                            // Zero values are reported and left out of the totals. Only values in
                            // the current context or current period are summed, with one total per
                            // context label.
                            if (ValueConverter.ToDecimal(chekNode[v].InnerText) == 0m) {
                                resultTable = AddError(ValueConverter.ToText(shareElements[s]), StringTable.Get(2103454108) + shareContext, 15, string.Empty, elementId, ValidationRule.NumericValue, shareContext, new string[0]);
                            } else if (shareContext == currentContextRule.GetLabel() || shareContext == currentPeriodRule.GetLabel()) {
                                if (!totals.ContainsKey(shareContext)) {
                                    totals[shareContext] = 0m;
                                }
                                // Text that decimal.TryParse accepts is added; text it rejects is
                                // reported instead.
                                if (decimal.TryParse(chekNode[v].InnerText, out shareValue)) {
                                    totals[shareContext] = totals[shareContext] + shareValue;
                                    hasShares = true;
                                } else {
                                    resultTable = AddError(ValueConverter.ToText(shareElements[s]), StringTable.Get(2103453747) + shareContext, 15, string.Empty, elementId, ValidationRule.NumericValue, shareContext, new string[0]);
                                }
                            }
                        }
                    }
                    // Each context's sum must be exactly 1, so 0.6 and 0.4 pass while 0.6 and 0.5
                    // are reported with the context label. When nothing was summed, one
                    // at-least-one error is raised instead.
                    if (hasShares) {
                        foreach (KeyValuePair<string, decimal> total in totals) {
                            if (total.Value != 1m) {
                                resultTable = AddError(targetElement, StringTable.Get(2103453809) + total.Key, 15, string.Empty, string.Empty, ValidationRule.Total_100_Percent, string.Empty, new string[0]);
                            }
                        }
                        continue;
                    }
                    resultTable = AddError(targetElement, StringTable.Get(2103453885), 15, string.Empty, string.Empty, ValidationRule.MandatoryAtLeastOneElement, string.Empty, new string[0]);
                    break;
                }
                case 26: {
                    for (int j = 0; j < xmlNodeList.Count; j++) {
                        XmlNode node = xmlNodeList[j];
                        elementId = IdOf(node);
                        conditionalCheckElementValue = ParentNameOf(node, isTuple);
                        // Only positive targets are checked. The target must equal the related
                        // value times the second related value, both siblings in the same parent;
                        // for example, 10 and 2.5 require 25. A missing factor skips the check.
                        if (ValueConverter.ToDecimal(node.InnerText) > 0m) {
                            string nodeContext = ContextOf(node);
                            displayMessage = RelatedElement(ruleRow);
                            systemProposed = SecondRelatedElement(ruleRow);
                            chekNode = node.ParentNode.SelectNodes(displayMessage, namespaceManager);
                            XmlNodeList factorNodes = node.ParentNode.SelectNodes(systemProposed, namespaceManager);
                            if (chekNode.Count > 0 && factorNodes.Count > 0 && ValueConverter.ToDecimal(chekNode[0].InnerText) * ValueConverter.ToDecimal(factorNodes[0].InnerText) != ValueConverter.ToDecimal(node.InnerText)) {
                                resultTable = AddError(targetElement, string.Concat(new string[] { StringTable.Get(2103453908), displayMessage, StringTable.Get(2103585656), systemProposed, StringTable.Get(2103585783), nodeContext, StringTable.Get(2103596035) }), 14, conditionalCheckElementValue, elementId, ValidationRule.Product, nodeContext, new string[0]);
                            }
                        }
                    }
                    break;
                }
                case 27: {
                    if (xmlNodeList.Count <= 0) {
                        continue;
                    }
                    displayMessage = RelatedElement(ruleRow);
                    // The related column must list at least three comma-separated date elements;
                    // with fewer, indexing dateElements throws.
                    string[] dateElements = displayMessage.Split(',');
                    for (int j = 0; j < xmlNodeList.Count; j++) {
                        XmlNode node = xmlNodeList[j];
                        elementId = IdOf(node);
                        conditionalCheckElementValue = ParentNameOf(node, isTuple);
                        string nodeContext = ContextOf(node);
                        string dates = null;
                        XmlNodeList firstDates = FindNodes(ElementPath, dateElements[0], nodeContext);
                        XmlNodeList secondDates = FindNodes(ElementPath, dateElements[1], nodeContext);
                        XmlNodeList thirdDates = FindNodes(ElementPath, dateElements[2], nodeContext);
                        // Only the first match of the second element is gathered, but every match
                        // of the first and third.
                        if (secondDates.Count > 0) {
                            dates = AppendDate(dates, secondDates[0]);
                        }
                        for (int d = 0; d < firstDates.Count; d++) {
                            dates = AppendDate(dates, firstDates[d]);
                        }
                        for (int d = 0; d < thirdDates.Count; d++) {
                            dates = AppendDate(dates, thirdDates[d]);
                        }
                        // When no date was gathered there is nothing to compare; otherwise the
                        // target date must not be earlier than the latest gathered date.
                        if (dates != null) {
                            DateTime latestDate = ParseLatestDate(dates);
                            DateTime nodeDate;
                            if (DateTime.TryParse(node.InnerText, out nodeDate) && nodeDate < latestDate) {
                                AddError(targetElement, string.Concat(new string[] { StringTable.Get(2103454476), dateElements[0], StringTable.Get(2103585409), dateElements[1], StringTable.Get(2103585409), dateElements[2], StringTable.Get(2103588743), nodeContext, StringTable.Get(2103596035) }), 18, conditionalCheckElementValue, elementId, ValidationRule.ValidateAgainset_MaxDate, nodeContext, new string[0]);
                            }
                        }
                    }
                    break;
                }
                case 28: {
                    if (xmlNodeList.Count <= 0) {
                        continue;
                    }
                    displayMessage = RelatedElement(ruleRow);
                    systemProposed = SecondRelatedElement(ruleRow);
                    // Cases 28 and 29 share CheckCategoryTotal and differ only in the table ids
                    // for the category value and the message parts.
                    CheckCategoryTotal(targetElement, elementName, xmlNodeList, isTuple, displayMessage, systemProposed, 2103454629, 2103454640, 2103454607, 2103454622);
                    break;
                }
                case 29: {
                    if (xmlNodeList.Count <= 0) {
                        continue;
                    }
                    displayMessage = RelatedElement(ruleRow);
                    systemProposed = SecondRelatedElement(ruleRow);
                    CheckCategoryTotal(targetElement, elementName, xmlNodeList, isTuple, displayMessage, systemProposed, 2103454297, 2103454376, 2103454346, 2103454358);
                    break;
                }
                case 30: {
                    string contextList = string.Empty;
                    displayMessage = RelatedElement(ruleRow);
                    systemProposed = SecondRelatedElement(ruleRow);
                    // The second column lists total elements in pairs. CheckGroupTotal reads
                    // indexes 0 to 5, so six entries are needed.
                    string[] totalElements = ValueConverter.ToText(systemProposed).Split(',');
                    if (xmlNodeList.Count <= 0) {
                        continue;
                    }
                    // Distinct contexts are gathered with a substring test on the joined list,
                    // then trimmed and split on commas.
                    for (int j = 0; j < xmlNodeList.Count; j++) {
                        string nodeContext = ContextOf(xmlNodeList[j]);
                        if (!contextList.Contains(nodeContext)) {
                            contextList = contextList + nodeContext + StringTable.Get(2103603319);
                        }
                    }
                    string[] contexts = contextList.Trim(',').Split(',');
                    for (int j = 0; j < contexts.Length; j++) {
                        chekNode = FindNodes(ElementPath, elementName + StringTable.Get(2103576910) + targetElement, contexts[j]);
                        decimal firstTotal = 0m;
                        decimal secondTotal = 0m;
                        decimal thirdTotal = 0m;
                        if (chekNode.Count <= 0) {
                            continue;
                        }
                        // Each member value goes into one of three totals according to the
                        // lower-cased category sibling in its tuple; members without a category
                        // sibling count nowhere.
                        for (int k = 0; k < chekNode.Count; k++) {
                            XmlNodeList categories = chekNode[k].ParentNode.SelectNodes(displayMessage, namespaceManager);
                            if (categories.Count > 0) {
                                string category = ValueConverter.ToText(categories[0].InnerText).ToLower();
                                if (category == StringTable.Get(2103454419)) {
                                    firstTotal += ValueConverter.ToDecimal(chekNode[k].InnerText);
                                }
                                if (category == StringTable.Get(2103457072)) {
                                    secondTotal += ValueConverter.ToDecimal(chekNode[k].InnerText);
                                }
                                if (category == StringTable.Get(2103457044)) {
                                    thirdTotal += ValueConverter.ToDecimal(chekNode[k].InnerText);
                                }
                            }
                        }
                        // Each positive total must equal the sum of its pair of total elements in
                        // the same context.
                        CheckGroupTotal(targetElement, elementName, contexts[j], firstTotal, totalElements, 0, 2103457197);
                        CheckGroupTotal(targetElement, elementName, contexts[j], secondTotal, totalElements, 2, 2103457222);
                        CheckGroupTotal(targetElement, elementName, contexts[j], thirdTotal, totalElements, 4, 2103456798);
                    }
                    break;
                }
                case 31: {
                    int mismatchCount = 0;
                    string mismatchContext = string.Empty;
                    displayMessage = RelatedElement(ruleRow);
                    systemProposed = SecondRelatedElement(ruleRow);
                    // The pairs at indexes 0/1, 2/3 and 4/5 are checked against three category
                    // values; mismatchCount and mismatchContext are shared by reference across the
                    // three calls.
                    string[] pairElements = ValueConverter.ToText(systemProposed).Split(',');
                    CheckCategoryPresence(targetElement, elementName, pairElements, 0, 2103454419, ref mismatchCount, ref mismatchContext);
                    CheckCategoryPresence(targetElement, elementName, pairElements, 2, 2103457072, ref mismatchCount, ref mismatchContext);
                    CheckCategoryPresence(targetElement, elementName, pairElements, 4, 2103457044, ref mismatchCount, ref mismatchContext);
                    break;
                }
                case 32: {
                    // Only first-category schedules not skipped by instance type take part;
                    // cash-flow skipping is not applied here.
                    if (!firstCategory || IsScheduleSkipped(formula, true, false)) {
                        continue;
                    }
                    displayMessage = RelatedElement(ruleRow);
                    XmlNodeList totalNodes = FindNodes(ElementPath, displayMessage);
                    // The comparison runs in both directions. If the target exists, each
                    // occurrence needs an equal total in its context; otherwise each total needs
                    // an equal target in its context. Missing counterparts are reported as well.
                    if (xmlNodeList.Count > 0) {
                        for (int j = 0; j < xmlNodeList.Count; j++) {
                            XmlNode node = xmlNodeList[j];
                            string nodeContext = ContextOf(node);
                            XmlNodeList matches = FindNodes(ElementPath, displayMessage, nodeContext);
                            string message = StringTable.Get(2103457685) + targetElement + StringTable.Get(2103585783) + nodeContext;
                            if (matches.Count > 0) {
                                elementId = IdOf(matches[0]);
                                if (ValueConverter.ToDecimal(node.InnerText) != ValueConverter.ToDecimal(matches[0].InnerText)) {
                                    AddError(displayMessage, message, 18, string.Empty, elementId, ValidationRule.CompareTotalOfElements, nodeContext, new string[0]);
                                }
                            } else {
                                AddError(displayMessage, message, 18, string.Empty, string.Empty, ValidationRule.CompareTotalOfElements, nodeContext, new string[0]);
                            }
                        }
                    } else {
                        for (int j = 0; j < totalNodes.Count; j++) {
                            XmlNode totalNode = totalNodes[j];
                            string nodeContext = ContextOf(totalNode);
                            XmlNodeList matches = FindNodes(ElementPath, targetElement, nodeContext);
                            string message = StringTable.Get(2103457755) + displayMessage + StringTable.Get(2103588743) + nodeContext;
                            if (matches.Count > 0) {
                                elementId = IdOf(matches[0]);
                                if (ValueConverter.ToDecimal(totalNode.InnerText) != ValueConverter.ToDecimal(matches[0].InnerText)) {
                                    AddError(targetElement, message, 18, string.Empty, elementId, ValidationRule.CompareTotalOfElements, nodeContext, new string[0]);
                                }
                            } else {
                                AddError(targetElement, message, 18, string.Empty, string.Empty, ValidationRule.CompareTotalOfElements, nodeContext, new string[0]);
                            }
                        }
                    }
                    break;
                }
                case 33: {
                    displayMessage = RelatedElement(ruleRow);
                    systemProposed = SecondRelatedElement(ruleRow);
                    // Applies only when the category parses to 1.
                    if (ValueConverter.ToInt(reportCategory) != 1) {
                        continue;
                    }
                    if (xmlNodeList.Count > 0) {
                        for (int j = 0; j < xmlNodeList.Count; j++) {
                            XmlNode node = xmlNodeList[j];
                            decimal total = ValueConverter.ToDecimal(node.InnerText);
                            // Only positive totals must equal the sum of the two parts in the same
                            // context; a total of 70 needs parts adding to 70. A missing part is
                            // reported instead.
                            if (total <= 0m) {
                                continue;
                            }
                            elementId = IdOf(node);
                            string nodeContext = ContextOf(node);
                            chekNode = FindNodes(ElementPath, displayMessage, nodeContext);
                            XmlNodeList secondNodes = FindNodes(ElementPath, systemProposed, nodeContext);
                            if (chekNode.Count > 0 && secondNodes.Count > 0) {
                                if (ValueConverter.ToDecimal(chekNode[0].InnerText) + ValueConverter.ToDecimal(secondNodes[0].InnerText) != total) {
                                    AddError(targetElement, string.Concat(new string[] { StringTable.Get(2103457304), displayMessage, StringTable.Get(2103457115), systemProposed, StringTable.Get(2103588743), nodeContext }), 18, string.Empty, elementId, ValidationRule.Summation, nodeContext, new string[0]);
                                }
                            } else {
                                AddError(targetElement, string.Concat(new string[] { StringTable.Get(2103457363), displayMessage, StringTable.Get(2103457115), systemProposed, StringTable.Get(2103457430), nodeContext }), 18, string.Empty, elementId, ValidationRule.NonNegativeAndLessThanElement, nodeContext, new string[0]);
                            }
                        }
                    } else {
                        // With no total present, positive parts are reported: the first related
                        // element is checked when it exists, otherwise the second.
                        chekNode = FindNodes(ElementPath, displayMessage);
                        if (chekNode.Count > 0) {
                            ReportPartWithoutTotal(displayMessage, targetElement, systemProposed, chekNode);
                        } else {
                            ReportPartWithoutTotal(systemProposed, targetElement, displayMessage, FindNodes(ElementPath, systemProposed));
                        }
                    }
                    break;
                }
                default:
                    continue;
            }
        }

        // Schedule pass. Each selected schedule row whose schedule suits the report category is
        // checked per occurrence of its element. IsValueExpected decides whether the value is
        // allowed, given whether its context equals the expected one.
        DataRow[] scheduleRows = dtTransformedElements.Select(StringTable.Get(2103575294));
        for (int r = 0; r < scheduleRows.Length; r++) {
            DataRow scheduleRow = scheduleRows[r];
            string schedule = ValueConverter.ToText(scheduleRow[StringTable.Get(2103597177)]);
            if (!IsApplicable(dataComponent, schedule)) {
                continue;
            }
            string rowElement = ValueConverter.ToText(scheduleRow[StringTable.Get(2103577870)]);
            bool rowIsTuple = IsTupleRow(scheduleRow);
            // Row keys use '_', so every underscore is turned back into ':' for the lookup.
            xmlNodeList = FindNodes(rowIsTuple ? TupleElementPath : ElementPath, rowElement.Replace('_', ':'));
            for (int n = 0; n < xmlNodeList.Count; n++) {
                sort = PeriodSortOf(scheduleRow);
                context = ExpectedContext(sort);
                tupleParent = ParentNameOf(xmlNodeList[n], rowIsTuple);
                string valueContext = ContextOf(xmlNodeList[n]);
                elementId = IdOf(xmlNodeList[n]);
                // Allowed values are skipped. Others are reported once per element, message and
                // parent, with wording chosen by the nature of report; any other nature reports
                // nothing.
                if (dataComponent.IsValueExpected(rowElement, schedule, valueContext == context)) {
                    continue;
                }
                if (natureOfReport.ToLower() == consolidatedName) {
                    ReportOnce(rowElement, StringTable.Get(2103577877) + valueContext + StringTable.Get(2103596035), elementId, ValidationRule.NotInConsolidatedDocument, valueContext);
                } else if (natureOfReport.ToLower() == standaloneName) {
                    ReportOnce(rowElement, StringTable.Get(2103578095) + valueContext + StringTable.Get(2103596035), elementId, ValidationRule.NotInPreviousYear, valueContext);
                }
            }
        }

        // Prior-period pass, run only when a prior period context exists. For each eligible
        // element, a current value without its prior counterpart, or a prior value without its
        // current one, is reported.
        if (priorPeriodRule != null) {
            DataRow[] previousRows = dtTransformedElements.Select(StringTable.Get(2103578072));
            for (int w = 0; w < previousRows.Length; w++) {
                DataRow previousRow = previousRows[w];
                string rowElement = ValueConverter.ToText(previousRow[StringTable.Get(2103577870)]);
                string schedule = ValueConverter.ToText(previousRow[StringTable.Get(2103597177)]);
                // Skips rows with no element, rows for which IsValueExpected with false returns
                // false, and elements listed lower-cased in PriorYearExemptElements.
                if (rowElement == string.Empty || !dataComponent.IsValueExpected(rowElement, schedule, false) || ConstantTable.PriorYearExemptElements.IndexOf(rowElement.ToLower()) != -1) {
                    continue;
                }
                if (!IsApplicable(dataComponent, schedule)) {
                    continue;
                }
                // Two table-named schedules are excluded from this pass.
                if (schedule.ToLower() == StringTable.Get(2103617040).ToLower() || schedule.ToLower() == StringTable.Get(2103670756).ToLower()) {
                    continue;
                }
                // Searched with the tuple prefix, regardless of the row's tuple flag.
                XmlNodeList valueNodes = FindNodes(TupleElementPath, rowElement.Replace('_', ':'));
                if (valueNodes.Count == 0) {
                    continue;
                }
                bool rowIsTuple = IsTupleRow(previousRow);
                bool hasCurrentPeriod = false;
                bool hasCurrentInstant = false;
                bool hasPriorPeriod = false;
                bool hasPriorInstant = false;
                // The flags record which of the four context labels occur; elementId and
                // tupleParent end up taken from the last node.
                for (int v = 0; v < valueNodes.Count; v++) {
                    tupleParent = ParentNameOf(valueNodes[v], rowIsTuple);
                    string valueContext = ContextOf(valueNodes[v]);
                    elementId = IdOf(valueNodes[v]);
                    if (valueContext == currentPeriodRule.GetLabel()) {
                        hasCurrentPeriod = true;
                    }
                    if (valueContext == currentContextRule.GetLabel()) {
                        hasCurrentInstant = true;
                    }
                    if (valueContext == priorPeriodRule.GetLabel()) {
                        hasPriorPeriod = true;
                    }
                    if (valueContext == priorContextRule.GetLabel()) {
                        hasPriorInstant = true;
                    }
                }
                // A current period value with no prior period value reports the prior period label
                // as missing, and the reverse reports the current label. The same pairing is
                // applied to the two context rules.
                if (hasCurrentPeriod && !hasPriorPeriod) {
                    ReportMissingPeriod(rowElement, 2103577616, priorPeriodRule.GetLabel(), elementId);
                }
                if (!hasCurrentPeriod && hasPriorPeriod) {
                    ReportMissingPeriod(rowElement, 2103577765, currentPeriodRule.GetLabel(), elementId);
                }
                if (hasCurrentInstant && !hasPriorInstant) {
                    ReportMissingPeriod(rowElement, 2103577616, priorContextRule.GetLabel(), elementId);
                }
                if (!hasCurrentInstant && hasPriorInstant) {
                    ReportMissingPeriod(rowElement, 2103577765, currentContextRule.GetLabel(), elementId);
                }
            }
        }

        // Formula pass. For each total row in scope, every reported total is recomputed from its
        // weighted parts in the same context.
        if (dtFuturDatedElements.Rows.Count > 0) {
            dtFuturDatedElements.DefaultView.RowFilter = StringTable.Get(2103577850);
            // ToTable copies the filtered rows, so re-filtering the same DefaultView for parts
            // below does not disturb this outer loop.
            DataTable formulaTable = dtFuturDatedElements.DefaultView.ToTable();
            for (int f = 0; f < formulaTable.Rows.Count; f++) {
                DataRow formulaRow = formulaTable.Rows[f];
                int formulaId = ValueConverter.ToInt(formulaRow[StringTable.Get(2103601290)]);
                string schedule = ValueConverter.ToText(formulaRow[StringTable.Get(2103597177)]);
                // Cash-flow exclusions are checked first, then the instance-type exclusions for
                // whichever category the schedule and the report share.
                if (IsCashFlowSkipped(schedule)) {
                    continue;
                }
                if (dataComponent.IsFirstCategorySchedule(schedule) && ValueConverter.ToInt(reportCategory) == 0) {
                    if (IsScheduleSkipped(schedule, true, false)) {
                        continue;
                    }
                } else if (dataComponent.IsSecondCategorySchedule(schedule) && ValueConverter.ToInt(reportCategory) == 1) {
                    if (IsScheduleSkipped(schedule, false, false)) {
                        continue;
                    }
                }
                string totalElement = ValueConverter.ToText(formulaRow[StringTable.Get(2103601203)]);
                xmlNodeList = FindNodes(ElementPath, totalElement.Replace('_', ':'));
                for (int t = 0; t < xmlNodeList.Count; t++) {
                    XmlNode totalNode = xmlNodeList[t];
                    elementId = IdOf(totalNode);
                    decimal calculated = 0m;
                    decimal reported = ValueConverter.ToDecimal(totalNode.InnerText);
                    context = ContextOf(totalNode);
                    DataView parts = dtFuturDatedElements.DefaultView;
                    // Parts of this formula; the filter text ends with the numeric formula id.
                    parts.RowFilter = StringTable.Get(2103578621) + formulaId;
                    string partNames = string.Empty;
                    if (parts.Count <= 0) {
                        continue;
                    }
                    int missingParts = 0;
                    for (int partIndex = 0; partIndex < parts.Count; partIndex++) {
                        string partElement = ValueConverter.ToText(parts[partIndex][StringTable.Get(2103601203)]);
                        partNames = partNames + partElement + StringTable.Get(2103590934);
                        // Parts are looked up in the total's context, using a different separator
                        // id from the usual context lookup.
                        chekNode = FindNodes(ElementPath, partElement.Replace('_', ':'), 2103578576, context);
                        if (chekNode.Count == 0) {
                            missingParts++;
                        } else {
                            for (int c = 0; c < chekNode.Count; c++) {
                                // Each part value is multiplied by its row's weight column, so
                                // parts of 100 with weight 1 and 30 with weight -1 give 70.
                                calculated += ValueConverter.ToDecimal(chekNode[c].InnerText) * ValueConverter.ToDecimal(parts[partIndex][StringTable.Get(2103578152)]);
                            }
                        }
                    }
                    // When no part is present, only a non-zero reported total is an error;
                    // otherwise the weighted sum must equal the total exactly.
                    if (missingParts == parts.Count) {
                        if (reported != 0m) {
                            resultTable = AddError(totalElement, string.Concat(new string[] { StringTable.Get(2103578171), totalElement, StringTable.Get(2103578131), context, StringTable.Get(2103578229), partNames.Trim(), StringTable.Get(2103578279) }), 25, string.Empty, elementId, ValidationRule.Summation, context, new string[0]);
                        }
                    } else if (calculated != reported) {
                        resultTable = AddError(totalElement, StringTable.Get(2103578242) + context + StringTable.Get(2103596035), 25, string.Empty, elementId, ValidationRule.Summation, context, new string[0]);
                    }
                }
            }
        }

        // Numbers the rows 1, 2, 3 in sort order. The assignments go through the sorted view into
        // resultTable's rows, and the returned table is a sorted copy.
        DataView dataView1 = resultTable.DefaultView;
        dataView1.Sort = StringTable.Get(2103593253);
        for (int i = 0; i < dataView1.Count; i++) {
            dataView1[i][StringTable.Get(2103594645)] = i + 1;
        }
        DataTable resultsTable = dataView1.ToTable();
        return resultsTable;
    }

    /// <summary>
    /// Maps a rule-type text to its position in ruleNameIds, and that position is the switch case
    /// number, so reordering the array changes which case each rule runs. The dictionary is built
    /// on the first call; Add throws if two ids resolve to the same text.
    /// </summary>
    private static int GetRuleIndex(string ruleType) {
        if (ruleType == null) {
            return -1;
        }
        if (ruleIndexes == null) {
            int[] ruleNameIds = {
                2103597126, 2103597297, 2103451676, 2103451767, 2103597262, 2103597922, 2103597936, 2103597910,
                2103597993, 2103597967, 2103597980, 2103451721, 2103598070, 2103597601, 2103669924, 2103597573,
                2103597591, 2103451829, 2103451890, 2103597642, 2103597748, 2103597719, 2103597822, 2103597791,
                2103584056, 2103451855, 2103584018, 2103584028, 2103451869, 2103452466, 2103452427, 2103452444,
                2103584125, 2103452524
            };
            Dictionary<string, int> indexes = new Dictionary<string, int>(ruleNameIds.Length);
            for (int i = 0; i < ruleNameIds.Length; i++) {
                indexes.Add(StringTable.Get(ruleNameIds[i]), i);
            }
            ruleIndexes = indexes;
        }
        int ruleIndex;
        return ruleIndexes.TryGetValue(ruleType, out ruleIndex) ? ruleIndex : -1;
    }

    /// <summary>
    /// True when the schedule is first-category and the category parses to 0, or second-category
    /// and it parses to 1. Any other category value makes every schedule inapplicable.
    /// </summary>
    private bool IsApplicable(ReportDataComponent dataComponent, string schedule) {
        return dataComponent.IsFirstCategorySchedule(schedule) && ValueConverter.ToInt(reportCategory) == 0
            || dataComponent.IsSecondCategorySchedule(schedule) && ValueConverter.ToInt(reportCategory) == 1;
    }

    /// <summary>
    /// Case-insensitive. With firstCategory it tests two schedules against firstInstanceType,
    /// otherwise two against secondInstanceType; a matching schedule name returns that comparison
    /// directly, without the cash-flow test. Other schedules are skipped only when checkCashFlow is
    /// set and IsCashFlowSkipped agrees.
    /// </summary>
    private bool IsScheduleSkipped(string schedule, bool firstCategory, bool checkCashFlow) {
        string name = schedule.ToLower();
        if (firstCategory) {
            if (name == StringTable.Get(2103618658).ToLower()) {
                return firstInstanceType.ToLower() == StringTable.Get(2103618690).ToLower();
            }
            if (name == StringTable.Get(2103618811).ToLower()) {
                return firstInstanceType.ToLower() == StringTable.Get(2103619328).ToLower();
            }
        } else {
            if (name == StringTable.Get(2103619455).ToLower()) {
                return secondInstanceType.ToLower() == StringTable.Get(2103619472).ToLower();
            }
            if (name == StringTable.Get(2103619558).ToLower()) {
                return secondInstanceType.ToLower() == StringTable.Get(2103619127).ToLower();
            }
        }
        return checkCashFlow && IsCashFlowSkipped(schedule);
    }

    /// <summary>
    /// Two schedule names, each skipped when cashFlowType matches its paired table value, ignoring
    /// case; every other schedule is kept.
    /// </summary>
    private bool IsCashFlowSkipped(string schedule) {
        string name = schedule.ToLower();
        if (name == StringTable.Get(2103619132).ToLower()) {
            return cashFlowType.ToLower() == StringTable.Get(2103578438).ToLower();
        }
        return name == StringTable.Get(2103619257).ToLower() && cashFlowType.ToLower() == StringTable.Get(2103578603).ToLower();
    }

    /// <summary>
    /// Reads the tuple flag column that element rows and schedule rows both carry.
    /// </summary>
    private static bool IsTupleRow(DataRow row) {
        return ValueConverter.ToBool(row[StringTable.Get(2103593644)]);
    }

    /// <summary>
    /// Returns 1 when the period column equals the table value case-insensitively, otherwise 2;
    /// ExpectedContext turns the number into a context label.
    /// </summary>
    private static int PeriodSortOf(DataRow row) {
        return ValueConverter.ToText(row[StringTable.Get(2103598487)]).ToLower() == StringTable.Get(2103593711) ? 1 : 2;
    }

    /// <summary>
    /// Needs currentContextRule and currentPeriodRule to be set; HasMissingHeader ensures both
    /// before the rule loop starts.
    /// </summary>
    private string ExpectedContext(int sort) {
        return ValueConverter.ToText(sort == 1 ? currentContextRule.GetLabel() : currentPeriodRule.GetLabel());
    }

    /// <summary>
    /// First related-element column of a rule row. Depending on the case it holds a path, a
    /// comma-separated list or a value to compare.
    /// </summary>
    private static string RelatedElement(DataRow row) {
        return ValueConverter.ToText(row[StringTable.Get(2103583984)]);
    }

    /// <summary>
    /// Second related-element column, read by the cases that need a second operand.
    /// </summary>
    private static string SecondRelatedElement(DataRow row) {
        return ValueConverter.ToText(row[StringTable.Get(2103583946)]);
    }

    /// <summary>
    /// The parent's qualified name with ':' replaced by '_', so a parent p:Group gives p_Group;
    /// empty for non-tuple nodes.
    /// </summary>
    private static string ParentNameOf(XmlNode node, bool isTuple) {
        return isTuple ? node.ParentNode.Name.Replace(':', '_') : string.Empty;
    }

    /// <summary>
    /// Context reference attribute of a node, read through the inherited GetAttributeValue.
    /// </summary>
    private string ContextOf(XmlNode node) {
        return GetAttributeValue(node, StringTable.Get(2103593612));
    }

    /// <summary>
    /// Id attribute of a node, passed to AddError so an error points at a specific fact.
    /// </summary>
    private string IdOf(XmlNode node) {
        return GetAttributeValue(node, StringTable.Get(2103602831));
    }

    /// <summary>
    /// Document-wide XPath made of the table prefix followed by the element path.
    /// </summary>
    private XmlNodeList FindNodes(int prefixId, string path) {
        return xmlDocument.SelectNodes(StringTable.Get(prefixId) + path, namespaceManager);
    }

    /// <summary>
    /// The same lookup restricted to one context, using the default separator id.
    /// </summary>
    private XmlNodeList FindNodes(int prefixId, string path, string contextRef) {
        return FindNodes(prefixId, path, 2103582724, contextRef);
    }

    /// <summary>
    /// Concatenates prefix, path, separator, context and closing text; the context value is
    /// inserted into the expression as given.
    /// </summary>
    private XmlNodeList FindNodes(int prefixId, string path, int separatorId, string contextRef) {
        return xmlDocument.SelectNodes(string.Concat(StringTable.Get(prefixId), path, StringTable.Get(separatorId), contextRef, StringTable.Get(2103595973)), namespaceManager);
    }

    /// <summary>
    /// Tuple nodes look for the element among their siblings; other nodes search the document with
    /// the tuple prefix in the node's context.
    /// </summary>
    private XmlNodeList SelectRelated(XmlNode node, bool isTuple, string element) {
        if (isTuple) {
            return node.ParentNode.SelectNodes(element, namespaceManager);
        }
        return FindNodes(TupleElementPath, element, ContextOf(node));
    }

    /// <summary>
    /// Appends one formatted date and a separator. A null starting string concatenates as empty, so
    /// the first call can pass null.
    /// </summary>
    private static string AppendDate(string dates, XmlNode node) {
        return dates + ValueConverter.ToDate(node.InnerText).ToString(StringTable.Get(2103598782)) + StringTable.Get(2103603319);
    }

    /// <summary>
    /// Adds the nodes' decimal values to the running total passed in, so callers can chain two
    /// lists.
    /// </summary>
    private static decimal SumValues(XmlNodeList nodes, decimal total) {
        for (int i = 0; i < nodes.Count; i++) {
            total += ValueConverter.ToDecimal(nodes[i].InnerText);
        }
        return total;
    }

    /// <summary>
    /// Required names are compared lower-cased with the present child names. Each missing name is
    /// appended with a separator, and one error lists them all, with the id prefixed by a table
    /// string.
    /// </summary>
    private void ReportMissingTupleDetails(string targetElement, string requiredDetails, string[] presentDetails, string detailContext, string elementId) {
        string[] required = requiredDetails.Split(',');
        missingDetails = string.Empty;
        for (int i = 0; i < required.Length; i++) {
            if (Array.IndexOf<string>(presentDetails, required[i].ToLower()) == -1) {
                missingDetails = missingDetails + ValueConverter.ToText(required[i]) + StringTable.Get(2103590934);
            }
        }
        if (missingDetails.Trim() != string.Empty) {
            resultTable = AddError(targetElement, StringTable.Get(2103455656) + detailContext + StringTable.Get(2103455742) + missingDetails.Trim(), 9, string.Empty, StringTable.Get(2103622418) + elementId, ValidationRule.AllDetailsOfTuple, string.Empty, new string[0]);
        }
    }

    /// <summary>
    /// For each target occurrence, sums the same-context members under elementName whose category
    /// sibling matches categoryValueId. Members of 40 and 60 in the category give 100, so a target
    /// of 90 is reported with both figures. A zero sum is not compared; with no members, a positive
    /// target is reported as a missing dependency.
    /// </summary>
    private void CheckCategoryTotal(string targetElement, string elementName, XmlNodeList nodes, bool isTuple, string memberElement, string categoryElement, int categoryValueId, int messageId, int actualId, int expectedId) {
        for (int i = 0; i < nodes.Count; i++) {
            XmlNode node = nodes[i];
            string elementId = IdOf(node);
            string parentName = ParentNameOf(node, isTuple);
            string nodeContext = ContextOf(node);
            XmlNodeList members = FindNodes(ElementPath, elementName + StringTable.Get(2103576910) + memberElement, nodeContext);
            if (members.Count > 0) {
                decimal total = 0m;
                for (int m = 0; m < members.Count; m++) {
                    XmlNodeList categories = members[m].ParentNode.SelectNodes(categoryElement, namespaceManager);
                    if (categories.Count > 0 && ValueConverter.ToText(categories[0].InnerText).ToLower() == StringTable.Get(categoryValueId)) {
                        total += ValueConverter.ToDecimal(members[m].InnerText);
                    }
                }
                if (total > 0m && ValueConverter.ToDecimal(node.InnerText) != total) {
                    AddError(targetElement, string.Concat(new object[] { StringTable.Get(messageId), targetElement, StringTable.Get(actualId), ValueConverter.ToDecimal(node.InnerText), StringTable.Get(expectedId), total, StringTable.Get(2103454679), elementName, StringTable.Get(2103454245), nodeContext, StringTable.Get(2103596035) }), 18, parentName, elementId, ValidationRule.Summation, nodeContext, new string[0]);
                }
            } else if (ValueConverter.ToDecimal(node.InnerText) > 0m) {
                AddError(targetElement, string.Concat(new string[] { StringTable.Get(2103454640), targetElement, StringTable.Get(2103454268), memberElement, StringTable.Get(2103454323), nodeContext, StringTable.Get(2103596035) }), 18, parentName, elementId, ValidationRule.MandatoryDependency, nodeContext, new string[0]);
            }
        }
    }

    /// <summary>
    /// Skips totals of zero or below. Otherwise the total must equal the summed values of the two
    /// total elements at firstIndex and firstIndex+1 in this context; values of 30 and 20 require a
    /// total of 50.
    /// </summary>
    private void CheckGroupTotal(string targetElement, string elementName, string contextRef, decimal total, string[] totalElements, int firstIndex, int messageId) {
        if (total <= 0m) {
            return;
        }
        decimal expected = SumValues(FindNodes(ElementPath, totalElements[firstIndex], contextRef), 0m);
        expected = SumValues(FindNodes(ElementPath, totalElements[firstIndex + 1], contextRef), expected);
        if (total != expected) {
            AddError(targetElement, string.Concat(new string[] { StringTable.Get(2103457147), totalElements[firstIndex], StringTable.Get(2103457115), totalElements[firstIndex + 1], StringTable.Get(messageId), elementName, StringTable.Get(2103588743), contextRef, StringTable.Get(2103596035) }), 18, elementName.Replace(':', '_'), string.Empty, ValidationRule.Summation, string.Empty, new string[0]);
        }
    }

    /// <summary>
    /// Uses nodes of the first pair element, falling back to the second; when neither exists the
    /// call ends. For each node, elementName tuples in its context are scanned and category values
    /// other than categoryValueId are counted, with the counters reset for each node that has
    /// tuples. A node with no tuples but a positive value is reported.
    /// </summary>
    private void CheckCategoryPresence(string targetElement, string elementName, string[] pairElements, int firstIndex, int categoryValueId, ref int mismatchCount, ref string mismatchContext) {
        XmlNodeList nodes = FindNodes(ElementPath, pairElements[firstIndex]);
        if (nodes.Count == 0) {
            nodes = FindNodes(ElementPath, pairElements[firstIndex + 1]);
            if (nodes.Count == 0) {
                return;
            }
        }
        XmlNodeList tuples = null;
        for (int i = 0; i < nodes.Count; i++) {
            tuples = FindNodes(ElementPath, elementName, 2103456945, ContextOf(nodes[i]));
            if (tuples.Count > 0) {
                mismatchCount = 0;
                mismatchContext = string.Empty;
                for (int t = 0; t < tuples.Count; t++) {
                    XmlNodeList categories = tuples[t].ParentNode.SelectNodes(targetElement, namespaceManager);
                    if (categories.Count > 0) {
                        for (int c = 0; c < categories.Count; c++) {
                            if (categories[c].InnerText.ToLower() != StringTable.Get(categoryValueId)) {
                                mismatchCount++;
                                mismatchContext = ContextOf(categories[c]);
                            }
                        }
                    }
                }
            } else if (ValueConverter.ToDecimal(nodes[i].InnerText) > 0m) {
                AddError(targetElement, string.Concat(new string[] { StringTable.Get(2103456995), pairElements[firstIndex], StringTable.Get(2103457011), pairElements[firstIndex + 1], StringTable.Get(2103456966), targetElement, StringTable.Get(2103457582), ContextOf(nodes[i]), StringTable.Get(2103598472) }), 18, elementName.Replace(':', '_'), string.Empty, ValidationRule.MandatoryDependency, string.Empty, new string[0]);
            }
        }
        // tuples holds the last node's lookup, so the comparison uses that node's tuple count. The
        // mismatch count counts category values, not tuples.
        if (tuples.Count == mismatchCount && mismatchCount != 0) {
            string message = string.Concat(new string[] { StringTable.Get(2103457563), pairElements[firstIndex], StringTable.Get(2103584878), pairElements[firstIndex + 1], StringTable.Get(2103457636), targetElement, StringTable.Get(2103457614), mismatchContext, StringTable.Get(2103596035) });
            // Prevents repeats across the three calls and across rules; the filter matches
            // element, message and parent name, each escaped.
            DataRow[] reported = resultTable.Select(string.Concat(new string[] { StringTable.Get(2103583329), SqlEscaper.Escape(targetElement.Replace(':', '_')), StringTable.Get(2103588664), SqlEscaper.Escape(message), StringTable.Get(2103457717), SqlEscaper.Escape(elementName.Replace(':', '_')), StringTable.Get(2103599786) }));
            if (reported.Length == 0) {
                AddError(targetElement, message, 18, elementName.Replace(':', '_'), string.Empty, ValidationRule.MandatoryDependency, string.Empty, new string[0]);
            }
        }
    }

    /// <summary>
    /// Reports each positive part whose total element is absent.
    /// </summary>
    private void ReportPartWithoutTotal(string partElement, string totalElement, string otherPart, XmlNodeList parts) {
        for (int i = 0; i < parts.Count; i++) {
            string elementId = IdOf(parts[i]);
            if (ValueConverter.ToDecimal(parts[i].InnerText) > 0m) {
                AddError(partElement, string.Concat(new string[] { StringTable.Get(2103457474), totalElement, StringTable.Get(2103456042), otherPart, StringTable.Get(2103456052), ContextOf(parts[i]), StringTable.Get(2103596035) }), 18, string.Empty, elementId, ValidationRule.NonNegativeAndLessThanElement, ContextOf(parts[i]), new string[0]);
            }
        }
    }

    /// <summary>
    /// Adds the error only if no row with the same element, message and current tupleParent exists,
    /// so repeated occurrences collapse into one.
    /// </summary>
    private void ReportOnce(string element, string message, string elementId, ValidationRule rule, string contextRef) {
        DataRow[] reported = resultTable.Select(string.Concat(new string[] { StringTable.Get(2103577948), SqlEscaper.Escape(element), StringTable.Get(2103578039), SqlEscaper.Escape(message), StringTable.Get(2103577997), SqlEscaper.Escape(tupleParent), StringTable.Get(2103599985) }));
        if (reported.Length == 0) {
            AddError(element, message, 2, tupleParent, elementId, rule, contextRef, new string[0]);
        }
    }

    /// <summary>
    /// Matches on element and message only. The message embeds the missing context, so each element
    /// gets at most one report per missing label.
    /// </summary>
    private void ReportMissingPeriod(string element, int messageId, string missingContext, string elementId) {
        string message = StringTable.Get(messageId) + missingContext + StringTable.Get(2103596035);
        DataRow[] reported = resultTable.Select(string.Concat(new string[] { StringTable.Get(2103577948), SqlEscaper.Escape(element), StringTable.Get(2103588664), SqlEscaper.Escape(message), StringTable.Get(2103599985) }));
        if (reported.Length == 0) {
            AddError(element, message, 2, tupleParent, elementId, ValidationRule.NotInPreviousYear, missingContext, new string[0]);
        }
    }

    /// <summary>
    /// Orders two strings by characters 6 to 9, then 3 to 4, then 0 to 1, comparing fixed fields
    /// from most to least significant; this string.Compare overload is culture-sensitive.
    /// </summary>
    private int CompareDates(string p1, string p2) {
        int retValue = string.Compare(p1, 6, p2, 6, 4);
        if (retValue == 0) {
            retValue = string.Compare(p1, 3, p2, 3, 2);
        }
        if (retValue == 0) {
            retValue = string.Compare(p1, 0, p2, 0, 2);
        }
        return retValue;
    }

    /// <summary>
    /// Trims trailing commas from a joined list, splits it and tracks the earliest and latest
    /// entries with CompareDates, starting from two table strings. Only the latest is parsed with
    /// the table format and returned; if no entry compares later than the starting string, that
    /// string itself is parsed.
    /// </summary>
    public DateTime ParseLatestDate(object arrAge) {
        string ageO = ValueConverter.ToText(arrAge);
        string firstAge;
        string lasttAge;
        char[] charsToTrim = { ',' };
        string[] ageText = ageO.Trim(charsToTrim).Split(',');
        firstAge = StringTable.Get(2103577436);
        lasttAge = StringTable.Get(2103577523);
        foreach (string strText in ageText) {
            if (CompareDates(strText, firstAge) < 0) {
                firstAge = strText;
            }
            if (CompareDates(strText, lasttAge) > 0) {
                lasttAge = strText;
            }
        }
        DateTime lastDate = DateTime.ParseExact(lasttAge, StringTable.Get(2103598782), null);
        return lastDate;
    }

    /// <summary>
    /// Each node's text must match the table regular expression. A mismatch reports the value and
    /// its context, with the parent name when withParent is set.
    /// </summary>
    private void CheckPanNumbers(string filedName, XmlNodeList xmlNdList, bool withParent) {
        string parentName = string.Empty;
        string strColPattern = StringTable.Get(2103676867);
        for (int arrColP = 0; arrColP < xmlNdList.Count; arrColP++) {
            currentElementId = GetAttributeValue(xmlNdList[arrColP], StringTable.Get(2103602831));
            if (withParent) {
                parentName = xmlNdList[arrColP].ParentNode.Name.Replace(':', '_');
            } else {
                parentName = string.Empty;
            }
            if (!Regex.IsMatch(ValueConverter.ToText(xmlNdList[arrColP].InnerText), strColPattern)) {
                AddError(filedName, StringTable.Get(2103676448) + xmlNdList[arrColP].InnerText + StringTable.Get(2103676460) + GetAttributeValue(xmlNdList[arrColP], StringTable.Get(2103593612)) + StringTable.Get(2103596035), 13, parentName, currentElementId, ValidationRule.ValidPANNumber, GetAttributeValue(xmlNdList[arrColP], StringTable.Get(2103593612)), new string[0]);
            }
        }
    }

    /// <summary>
    /// Values above 100 or below 0 are reported, so 0 and 100 pass. As a side effect the method
    /// overwrites the shared tupleParent field.
    /// </summary>
    private void CheckPercentages(string eleName, XmlNodeList xmlNdList, bool withParent) {
        string tagging = string.Empty;
        for (int arrC = 0; arrC < xmlNdList.Count; arrC++) {
            currentElementId = GetAttributeValue(xmlNdList[arrC], StringTable.Get(2103602831));
            tagging = GetAttributeValue(xmlNdList[arrC], StringTable.Get(2103593612));
            if (withParent) {
                tupleParent = xmlNdList[arrC].ParentNode.Name.Replace(':', '_');
            } else {
                tupleParent = string.Empty;
            }
            if (ValueConverter.ToDouble(xmlNdList[arrC].InnerText) > 100 || ValueConverter.ToDouble(xmlNdList[arrC].InnerText) < 0) {
                AddError(eleName, StringTable.Get(2103676495) + tagging, 5, tupleParent, currentElementId, ValidationRule.Percent, tagging, new string[0]);
            }
        }
    }

    /// <summary>
    /// Pairwise scan in which every position whose value also occurs elsewhere is reported, so [A,
    /// B, A] gives two errors, both naming A.
    /// </summary>
    private void CheckUniqueValues(string arrFile, string cellName, List<string> numberArrays, string colNum) {
        bool arrBool = false;
        string resultArrs = string.Empty;
        if (numberArrays.Count > 1) {
            for (int num2Likes = 0; num2Likes < numberArrays.Count; num2Likes++) {
                arrBool = false;
                for (int Likes = 0; Likes < numberArrays.Count; Likes++) {
                    if (num2Likes != Likes && numberArrays[num2Likes] == numberArrays[Likes]) {
                        arrBool = true;
                        resultArrs = numberArrays[num2Likes];
                        break;
                    }
                }
                if (arrBool) {
                    resultTable = AddError(arrFile, StringTable.Get(2103676554) + resultArrs + StringTable.Get(2103456028) + cellName + StringTable.Get(2103456120) + colNum + StringTable.Get(2103596035), 10, cellName.Replace(':', '_'), string.Empty, ValidationRule.ElementUnique_InTuples, colNum, new string[0]);
                }
            }
        }
    }

    /// <summary>
    /// Returns true after adding one error when the header lacks a current period context, report
    /// category, instance type, cash-flow type or nature of report. Otherwise it sets those fields
    /// and dataSource.Mode and returns false.
    /// </summary>
    private bool HasMissingHeader() {
        XmlNodeList categoryNodes;
        XmlNodeList typeNodes;
        string key = string.Empty;
        ScheduleEntry entry = new ScheduleEntry();
        // Without a current context rule, an instant entry is built from periodEnd and stored in
        // rules under its own label. The label joins table text, the previous year and periodEnd's
        // year, so a year N yields a label built from N-1 and N.
        if (this.currentContextRule == null) {
            key = string.Empty;
            entry.SetKind(ReportFactory.PeriodType.Instant);
            entry.SetEndedAt(ValueConverter.ToDate(this.periodEnd));
            string startYear = ValueConverter.ToText(this.periodEnd.Year - 1);
            entry.SetLabel(StringTable.Get(2103577243) + startYear + StringTable.Get(2103577318) + ValueConverter.ToText(this.periodEnd.Year));
            key = StringTable.Get(2103577243) + startYear + StringTable.Get(2103577318) + ValueConverter.ToText(this.periodEnd.Year);
            rules[key] = entry;
            this.currentContextRule = entry;
        }
        // The prior context entry is built the same way from priorPeriodEnd, but only when a prior
        // period rule exists.
        if (this.priorPeriodRule != null && this.priorContextRule == null) {
            key = string.Empty;
            entry = new ScheduleEntry();
            entry.SetKind(ReportFactory.PeriodType.Instant);
            entry.SetEndedAt(ValueConverter.ToDate(this.priorPeriodEnd));
            string priorStartYear = ValueConverter.ToText(priorPeriodEnd.Year - 1);
            entry.SetLabel(StringTable.Get(2103577243) + priorStartYear + StringTable.Get(2103577318) + ValueConverter.ToText(priorPeriodEnd.Year));
            key = StringTable.Get(2103577243) + priorStartYear + StringTable.Get(2103577318) + ValueConverter.ToText(this.priorPeriodEnd.Year);
            rules[key] = entry;
            this.priorContextRule = entry;
        }
        // With no current period context, the error states the expected period span and validation
        // stops.
        if (this.currentPeriodRule == null) {
            string title = StringTable.Get(2103577330);
            string[] details = {
                StringTable.Get(2103577290), periodStart.ToString(StringTable.Get(2103598782)), StringTable.Get(2103598733), periodEnd.ToString(StringTable.Get(2103598782)), StringTable.Get(2103596035)
            };
            AddError(title, string.Concat(details), 0, string.Empty, string.Empty, ValidationRule.NoContextFound, string.Empty, new string[0]);
            return true;
        }
        categoryNodes = xmlDocument.SelectNodes(StringTable.Get(2103579956) + currentPeriodRule.GetLabel() + StringTable.Get(2103595973), namespaceManager);
        // A missing or empty category node stops validation.
        if (categoryNodes.Count == 0 || !categoryNodes[0].HasChildNodes) {
            AddError(StringTable.Get(2103580014), StringTable.Get(2103579974), 0, string.Empty, string.Empty, ValidationRule.ContentOfReport, string.Empty, new string[0]);
            return true;
        }
        // The first child's Value is the text content when that child is a text node.
        this.reportCategory = categoryNodes[0].ChildNodes[0].Value;
        // One table value selects the first-category branch, which also requires the instance type
        // and the cash-flow type; any other value takes the second-category branch, which needs
        // only its instance type.
        if (this.reportCategory == StringTable.Get(2103671251)) {
            this.reportCategory = StringTable.Get(2103587081);
            typeNodes = xmlDocument.SelectNodes(StringTable.Get(2103456090) + currentPeriodRule.GetLabel() + StringTable.Get(2103595973), namespaceManager);
            if (typeNodes.Count == 0) {
                AddError(StringTable.Get(2103456145), StringTable.Get(2103456237), 0, string.Empty, string.Empty, ValidationRule.TypeOfInstanceDocument, string.Empty, new string[0]);
                return true;
            }
            firstInstanceType = typeNodes[0].InnerText;
            categoryNodes = xmlDocument.SelectNodes(StringTable.Get(2103580131) + currentPeriodRule.GetLabel() + StringTable.Get(2103595973), namespaceManager);
            if (categoryNodes.Count == 0) {
                AddError(StringTable.Get(2103455790), StringTable.Get(2103455757), 0, string.Empty, string.Empty, ValidationRule.TypeOfCashFlowStatement, string.Empty, new string[0]);
                return true;
            }
            this.cashFlowType = categoryNodes[0].InnerText;
        } else {
            this.reportCategory = StringTable.Get(2103624105);
            typeNodes = xmlDocument.SelectNodes(StringTable.Get(2103455825) + currentPeriodRule.GetLabel() + StringTable.Get(2103595973), namespaceManager);
            if (typeNodes.Count == 0) {
                AddError(StringTable.Get(2103455885), StringTable.Get(2103455983), 0, string.Empty, string.Empty, ValidationRule.TypeOfInstanceDocument, string.Empty, new string[0]);
                return true;
            }
            this.secondInstanceType = typeNodes[0].InnerText;
        }
        categoryNodes = xmlDocument.SelectNodes(StringTable.Get(2103580125) + currentPeriodRule.GetLabel() + StringTable.Get(2103595973), namespaceManager);
        if (categoryNodes.Count == 0) {
            AddError(StringTable.Get(2103579754), StringTable.Get(2103579715), 0, string.Empty, string.Empty, ValidationRule.NatureOfReport, string.Empty, new string[0]);
            return true;
        }
        // The nature text sets dataSource.Mode: Standalone on a case-insensitive match with the
        // standalone name, Consolidated otherwise.
        this.natureOfReport = categoryNodes[0].ChildNodes[0].Value;
        if (this.natureOfReport.ToLower() == ValueConverter.ToText(ReportFactory.BuildMode.Standalone).ToLower()) {
            this.dataSource.Mode = ReportFactory.BuildMode.Standalone;
        } else {
            this.dataSource.Mode = ReportFactory.BuildMode.Consolidated;
        }
        return false;
    }
}
