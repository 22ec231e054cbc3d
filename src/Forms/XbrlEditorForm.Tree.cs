/*
 * Builds the form's element tree from a definitions DataTable, flattens it into ItemTable, and
 * handles several window, panel and closing events. BuildTree adds the root rows, skipping some
 * according to OptionsTable settings, and AddChildNodes recurses into the children keyed by
 * ElementId, recording header nodes in conceptNodes. The link keys from linkTargets are then
 * placed against those concept nodes, with every ancestor key placed before its descendants.
 * RebuildFlatTable walks the finished tree depth-first through AddNodeRecursive and AddNodeRow,
 * numbers rows from 1, and builds sorted DataViews over ItemTable. ResolveRowLinks fills each
 * row's per-period columns from exportRows or from defaults and records every period cell in
 * fieldValues.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using Telerik.WinControls.Layouts;
using System.Drawing;
using FarPoint.Win.Spread.CellType;
using Telerik.WinControls.UI.Docking;
using Telerik.WinControls.UI.Data;
using Telerik.WinControls.Data;
using System.Diagnostics;
using System.Media;
using System.Runtime.InteropServices;

public sealed partial class XbrlEditorForm : Telerik.WinControls.UI.RadForm {
    private void OnScreenTipNeeded(object sender, ScreenTipNeededEventArgs e) {
        // The tip appears after 100 ms. A new screen tip element is built on every request and
        // given only a caption; its main text is left empty.
        e.Delay = 100;
        Telerik.WinControls.UI.RadOffice2007ScreenTipElement screenTip = new Telerik.WinControls.UI.RadOffice2007ScreenTipElement();
        screenTip.CaptionLabel.Margin = new System.Windows.Forms.Padding(3);
        screenTip.MainTextLabel.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
        screenTip.MainTextLabel.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
        screenTip.MainTextLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
        string caption = "Insert value and abstract into Fact View " + Environment.NewLine + "and report it as dimensional item" + Environment.NewLine + "Shorcut: Ctrl+F7" + Environment.NewLine + "(no error checking!)";
        screenTip.CaptionLabel.Text = caption;
        screenTip.MainTextLabel.Text = string.Empty;
        screenTip.EnableCustomSize = false;
        e.Item.ScreenTip = screenTip;
    }
    /// <summary>
    /// Patches up to six definition rows, each found through FindFirstRow with a fixed key. It
    /// writes column "7", column "11" and one more column to each. A key with no matching row is
    /// skipped, so a definitions table that lacks these rows is left unchanged.
    /// </summary>
    private void SetupRowDefaults() {
        DataTable definitions = DocumentRepository.GetDefinitionIndex();
        DataRow row = FindFirstRow(definitions, "44F3C827-D482-418f-9045-E01F797AB78B");
        if (row != null) {
            row["7"] = "Implyed";
            row["11"] = "D";
            row[StringTable.ku(2103602768)] = "Implyed";
        }
        row = FindFirstRow(definitions, "88B45F81-C350-44B3-B021-90FE6E54ADBC");
        if (row != null) {
            row["7"] = "Implyed";
            row["11"] = "C";
            row[StringTable.ku(2103602768)] = "D";
        }
        row = FindFirstRow(definitions, "D21B024E-D867-4673-A07D-926E7B2C3402");
        if (row != null) {
            row["7"] = "Implyed";
            row["11"] = "B";
            row[StringTable.ku(2103602768)] = "D";
        }
        row = FindFirstRow(definitions, "FF7C5E13-100E-41D8-ADAE-B95F6FE3BA63");
        if (row != null) {
            row["7"] = "Implyed";
            row["11"] = "Setting";
            row[StringTable.ku(2103602768)] = "D";
        }
        row = FindFirstRow(definitions, "D34EC677-23E6-49A3-8FBC-05C15B84B3A6");
        if (row != null) {
            row["7"] = "Implyed";
            row["11"] = "Chart C";
            row[StringTable.ku(2103602768)] = "D";
        }
        row = FindFirstRow(definitions, "AF7792F5-D182-4BC9-B96D-464953856096");
        if (row != null) {
            row["7"] = "Implyed";
            row["11"] = "Threshold";
            row[StringTable.ku(2103602768)] = "D";
        }
    }
    /// <summary>
    /// Makes the bottom area follow the spreadsheet's visibility. When the spreadsheet is visible,
    /// this expands the split panel, shows and selects the details page and calls RefreshFieldInfo.
    /// Otherwise it collapses the panel, hides the details page and returns to the data page.
    /// </summary>
    private void ToggleSidePanel() {
        if (this.spreadSheet.Visible) {
            this.bottomSplitPanel.Collapsed = false;
            this.detailsPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            // The review page is hidden only while isLoaded is false. Once the form is loaded, its
            // visibility is left as it was.
            if (!this.isLoaded) {
                this.reviewPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            }
            this.pageView.SelectedPage = this.detailsPage;
            this.RefreshFieldInfo();
        } else {
            this.bottomSplitPanel.Collapsed = true;
            this.detailsPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            this.pageView.SelectedPage = this.dataPage;
        }
    }
    private void OnFormResized(object sender, EventArgs e) {
        // When Top falls below -500 it is reset to 0; for example, Top = -800 becomes 0, while Top
        // = -400 is left alone.
        if (this.Top < -500) {
            this.Top = 0;
        }
        if (this.WindowState == FormWindowState.Minimized) {
            this.Focus();
        }
    }
    /// <summary>
    /// Runs before the form closes. It releases treeBuilder, asks whether to save unsaved Fact
    /// Table edits, then closes the helper forms.
    /// </summary>
    private void OnFormClosing(object sender, FormClosingEventArgs e) {
        e.Cancel = false;
        // treeBuilder is disposed and cleared before the save prompt, so it is released even when
        // the close is then cancelled. Any exception thrown by Dispose is ignored.
        if (this.treeBuilder != null) {
            try {
                this.treeBuilder.Dispose();
            } catch {
            }
            this.treeBuilder = null;
        }
        // Yes saves through TryRecalculate(true) and cancels the close if that call returns false.
        // Cancel aborts the close. No falls through and closes without saving.
        if ((this.IsEditing)) {
            DialogResult answer = Notifier.AskYesNoCancel("The Fact Table has changed, but has not been saved." + Environment.NewLine + "Do you want to save these changes?");
            if (answer == DialogResult.Yes) {
                if (!this.TryRecalculate(true)) {
                    e.Cancel = true;
                    return;
                }
            } else if (answer == DialogResult.Cancel) {
                e.Cancel = true;
                return;
            }
        }
        // Walks OpenForms from the end because Close removes a form from the collection, which
        // would shift the indices of forms not yet visited in a forward loop. Only forms of the
        // five listed types are closed.
        for (int formIndex = System.Windows.Forms.Application.OpenForms.Count - 1; formIndex >= 0; formIndex--) {
            if (System.Windows.Forms.Application.OpenForms[formIndex] is ColumnEditorForm) {
                System.Windows.Forms.Application.OpenForms[formIndex].Close();
            } else if (System.Windows.Forms.Application.OpenForms[formIndex] is RowEditForm) {
                System.Windows.Forms.Application.OpenForms[formIndex].Close();
            } else if (System.Windows.Forms.Application.OpenForms[formIndex] is RecordTreeForm) {
                System.Windows.Forms.Application.OpenForms[formIndex].Close();
            } else if (System.Windows.Forms.Application.OpenForms[formIndex] is HelpForm) {
                System.Windows.Forms.Application.OpenForms[formIndex].Close();
            } else if (System.Windows.Forms.Application.OpenForms[formIndex] is GridReportForm) {
                System.Windows.Forms.Application.OpenForms[formIndex].Close();
            }
        }
    }
    private void OnContextMenuDisplaying(object sender, Telerik.WinControls.UI.Docking.ContextMenuDisplayingEventArgs e) {
        // Cancelling every request means no docking context menu is shown through this event.
        e.Cancel = true;
    }
    private void HideZoomBar(object sender, System.EventArgs e) {
        // These three handlers each hide one control; nothing in them makes the control visible
        // again.
        this.zoomTrackBar.Visible = false;
    }
    private void HideRightPanel(object sender, System.EventArgs e) {
        this.rightPanel.Visible = false;
    }
    private void HideLeftPanel(object sender, EventArgs e) {
        this.checkPanel.Visible = false;
    }
    /// <summary>
    /// Fills treeView from the definition rows in two stages. First it adds the filtered roots with
    /// their subtrees. Then it places every link key in labelNodes, and finally it rebuilds the
    /// flat table and selects the first root.
    /// </summary>
    private void BuildTree(DataTable items) {
        // Only the first OptionsTable row is read. An empty OptionsTable throws here, before any
        // node is added.
        DataRow options = OptionsTable.Rows[0];
        // Root rows are those with a null or empty ParentId. A root for certain schedules is
        // skipped when an option column holds a matching value, compared case-insensitively. For
        // example, a "BorrowerMember" root is skipped when option "64" is "benvolio" in any letter
        // case.
        foreach (DataRow item in items.Select("ParentId IS NULL OR ParentId = ''")) {
            string memberName = ValueConverter.bpf(item["Schedule"]);
            if (memberName.ToLower() == "LenderMember".ToLower()) {
                if (ValueConverter.bpf(options["64"]).ToLower() == "Administrative".ToLower()) {
                    continue;
                }
            } else if (memberName.ToLower() == "BorrowerMember".ToLower()) {
                if (ValueConverter.bpf(options["64"]).ToLower() == "benvolio".ToLower()) {
                    continue;
                }
            } else if (memberName.ToLower() == "GuarantorGroupOfLoansMember".ToLower()) {
                if (ValueConverter.bpf(options["32"]).ToLower() == "maincollateral".ToLower()) {
                    continue;
                }
            } else if (memberName.ToLower() == "CollateralGroupOfLoansMember".ToLower()) {
                if (ValueConverter.bpf(options["32"]).ToLower() == "isreliablecollateral".ToLower()) {
                    continue;
                }
            } else if (memberName.ToLower() == "ChangeInLoansWriteoffRecoveries2OperatingActivitiesMember".ToLower() || memberName.ToLower() == "ProvisionForLoanAndLeaseLossesDoubtful2IncomeStatementMember".ToLower()) {
                if (ValueConverter.bpf(options["30"]).ToLower() == "IncreaseDecreaseOfProvisionForLoanLeaseAndOtherLosses".ToLower()) {
                    continue;
                }
                if (ValueConverter.bpf(options["30"]).ToLower() == "ReceivablesNetFromLoansToFinancialInstitutions".ToLower()) {
                    continue;
                }
            } else if (memberName.ToLower() == "LoansWriteoffRecoveries2OperatingActivitiesMember".ToLower() || memberName.ToLower() == "LoanLossProvision2IncomeStatementMember".ToLower()) {
                if (ValueConverter.bpf(options["30"]).ToLower() == "LoansWriteoffRecoveries2OperatingActivitiesMember".ToLower()) {
                    continue;
                }
                if (ValueConverter.bpf(options["30"]).ToLower() == "ReceivablesNetFromLoansToFinancialInstitutions".ToLower()) {
                    continue;
                }
            } else if (memberName.ToLower() == "IndividualLoanLossesOnLoansAndLeasesReceivableMember".ToLower()) {
                if (ValueConverter.bpf(options["30"]).ToLower() == "IncreaseDecreaseOfProvisionForLoanLeaseAndOtherLosses".ToLower()) {
                    continue;
                }
                if (ValueConverter.bpf(options["30"]).ToLower() == "ReceivablesNetFromLoansToFinancialInstitutions".ToLower()) {
                    continue;
                }
            } else if (memberName.ToLower() == "netchangeinbalanceswithbanks2changeinnetloans-Member".ToLower() && (ValueConverter.bpf(options["30"]).ToLower() == "LoansWriteoffRecoveries2OperatingActivitiesMember".ToLower() || ValueConverter.bpf(options["30"]).ToLower() == "ReceivablesNetFromLoansToFinancialInstitutions".ToLower())) {
                continue;
            }
            RadTreeNode treeNode = new RadTreeNode(ValueConverter.bpf(item[StringTable.ku(2103602881)]));
            // Roots never read the ordering table, so their two flags and usage count stay 0 in
            // the packed name.
            int primaryFlag = 0;
            int secondaryFlag = 0;
            int usageCount = 0;
            if ((ValueConverter.boy(item["IsAbstract"]))) {
                treeNode.ForeColor = System.Drawing.Color.FromArgb(55, 55, 55);
            }
            // The node Name packs the row's fields joined by "】】" in a fixed order that
            // AddChildNodes repeats for child nodes. GetNodeFieldId and the other GetNode helpers
            // are handed this string.
            treeNode.Name = ValueConverter.bpf(item["ElementId"]) + "】】" + ValueConverter.bpf(item[StringTable.ku(2103601172)]) + "】】" + ValueConverter.bpf(item["Schedule"]) + "】】" + ValueConverter.bpf(item[StringTable.ku(2103631515)]) + "】】" + ValueConverter.bpf(item[StringTable.ku(2103592428)]) + "】】" + ValueConverter.bpc(item[StringTable.ku(2103617949)]) + "】】" + ValueConverter.bpc(item["IsAbstract"]) + "】】" + ValueConverter.bpc(item["IsHeader"]) + "】】" + primaryFlag + "】】" + secondaryFlag + "】】" + usageCount + StringTable.ku(2103618027) + ValueConverter.bpf(item[StringTable.ku(2103593603)]) + "】】" + ValueConverter.bpf(item["Applicability"]);
            treeNode.ImageIndex = 3;
            // Children are attached before the root is kept or dropped, because the test below
            // depends on the child count.
            this.AddChildNodes(treeNode, items, ValueConverter.bpf(item["ElementId"]), string.Empty);
            // An abstract root with no children is discarded, while non-abstract roots are always
            // added. currentPageIndex counts every node added, both the roots here and the
            // children in AddChildNodes.
            if (!(ValueConverter.boy(item["IsAbstract"])) || (treeNode.Nodes.Count > 0)) {
                this.currentPageIndex++;
                treeView.Nodes.Add(treeNode);
            }
        }
        items.EndLoadData();
        bool settled = false;
        int passCount = 0;
        // orderTable sets the order in which link keys are placed. It sorts by sortValue, taken
        // from the last dot segment of each key, then by originalLidx, which holds the key length,
        // so that among equal sort values shorter keys come first.
        DataTable orderTable = new DataTable();
        orderTable.Columns.Add("id");
        orderTable.Columns.Add("sortValue", typeof(int));
        orderTable.Columns.Add("originalLidx", typeof(int));
        // Each key's sort text is cut after its last "." and before its first ":", and underscores
        // are removed. For example, "a.b.1_2:c" becomes "1_2:c", then "1_2", then "12". That text
        // is passed through ValueConverter.bpc into the int sortValue column.
        foreach (string key in linkTargets.Keys) {
            string sortText = key;
            if ((sortText.Contains("."))) {
                sortText = sortText.Substring((sortText.LastIndexOf(".")) + 1);
            }
            if ((sortText.Contains(":"))) {
                sortText = sortText.Substring(0, (sortText.IndexOf(":")));
            }
            sortText = sortText.Replace("_", string.Empty).Trim();
            orderTable.Rows.Add(key, ValueConverter.bpc(sortText), key.Length);
        }
        // Sorting the view and copying it to a new table fixes the row order that the placement
        // loop below walks.
        orderTable.DefaultView.Sort = "sortValue,originalLidx asc";
        orderTable = orderTable.DefaultView.ToTable();
        // Sweeps repeat until a sweep defers nothing. passCount grows by one for each deferred
        // key, not for each sweep, so the loop also ends once 750 deferrals have accumulated, and
        // any key still unplaced is then absent from labelNodes.
        while ((!settled && (passCount < 750))) {
            settled = true;
            for (int index = 0; (index < orderTable.Rows.Count); index++) {
                string linkKey = ValueConverter.bpf(orderTable.Rows[index]["id"]);
                // linkTargets maps each link key to a conceptNodes key of the form "Schedule -
                // ElementId", which AddChildNodes registers for header nodes. Keys whose target
                // has no concept node, and keys already in labelNodes, are passed over.
                if (this.conceptNodes.ContainsKey(this.linkTargets[linkKey])) {
                    RadTreeNode conceptNode = this.conceptNodes[this.linkTargets[linkKey]];
                    if (((conceptNode != null) && (!(this.labelNodes.ContainsKey(linkKey))))) {
                        string parentKey = linkKey;
                        bool pending = false;
                        // A key is deferred while any of its ancestor prefixes is unplaced. For
                        // "xbrl.A:1.B:2", the prefix "xbrl.A:1" has the last segment "A", so it
                        // must already be in labelNodes. The prefix "xbrl" is exempt, as is any
                        // prefix whose last segment is empty.
                        while (parentKey.Contains(".")) {
                            parentKey = parentKey.Substring(0, (parentKey.LastIndexOf(".")));
                            string segment = parentKey;
                            if ((segment.Contains("."))) {
                                segment = segment.Substring((segment.LastIndexOf(".")) + 1);
                            }
                            if ((segment.Contains(":"))) {
                                segment = segment.Substring(0, (segment.IndexOf(":")));
                            }
                            if (((segment != "xbrl") && ((segment != string.Empty) && (!(this.labelNodes.ContainsKey(parentKey)))))) {
                                settled = false;
                                pending = true;
                                passCount++;
                                break;
                            }
                        }
                        if ((!(pending))) {
                            // When the key's direct parent prefix is already placed, the concept
                            // node is swapped for the parent's child whose Tag equals the parent's
                            // Tag plus "." plus the concept's field id. The sibling search below
                            // then starts from that child.
                            RadTreeNode parentNode = null;
                            if ((linkKey.Contains("."))) {
                                string parentPath = linkKey.Substring(0, (linkKey.LastIndexOf(".")));
                                if (labelNodes.ContainsKey(parentPath)) {
                                    parentNode = labelNodes[parentPath];
                                }
                            }
                            if ((parentNode != null)) {
                                for (int childIndex = 0; (childIndex < parentNode.Nodes.Count); childIndex++) {
                                    if ((ValueConverter.bpf(parentNode.Nodes[childIndex].Tag) == (ValueConverter.bpf(parentNode.Tag) + "." + this.GetNodeFieldId(conceptNode.Name)))) {
                                        conceptNode = parentNode.Nodes[childIndex];
                                        break;
                                    }
                                }
                            }
                            // SelectedNode is set from FindLastSiblingNode before AddLinkNode
                            // runs. The new node is stored under the full link key, so later keys
                            // can find it as their parent prefix.
                            SelectedNode = FindLastSiblingNode(conceptNode, ExtractNodeValue(linkKey, this.GetNodeFieldId(conceptNode.Name)));
                            labelNodes[linkKey] = AddLinkNode(linkKey, parentNode);
                        }
                    }
                }
            }
        }
        this.RebuildFlatTable();
        if ((treeView.Nodes.Count > 0)) {
            treeView.Nodes[0].Selected = true;
        }
    }
    /// <summary>
    /// Adds under parentNode one child for each row that DefaultView.FindRows matches with
    /// parentKey, building each child's subtree before attaching it. FindRows throws unless
    /// source.DefaultView has a Sort on the column holding parent keys, and BuildTree does not set
    /// that Sort itself. parentPath is the dotted path of header ancestors.
    /// </summary>
    public void AddChildNodes(Telerik.WinControls.UI.RadTreeNode parentNode, DataTable source, string parentKey, string parentPath) {
        DataRowView[] matches = source.DefaultView.FindRows((object)parentKey);
        // seenDomains is local to this call. A repeated domain dimension or domain item ElementId
        // is therefore skipped only among children of the same parent, and other row kinds are
        // never deduplicated.
        Dictionary<string, bool> seenDomains = new Dictionary<string, bool>();
        for (int matchIndex = 0; matchIndex < matches.Length; matchIndex++) {
            DataRowView row = matches[matchIndex];
            this.expandedNodes.ContainsKey(row["ElementId"].ToString());
            if ((ValueConverter.bpf(row[StringTable.ku(2103592428)]).ToLower() == "domaintypedimension") || (ValueConverter.bpf(row[StringTable.ku(2103593603)]).ToLower() == "domainitem")) {
                if (seenDomains.ContainsKey(row["ElementId"].ToString())) {
                    continue;
                }
                seenDomains[row["ElementId"].ToString()] = true;
            }
            this.expandedNodes[row["ElementId"].ToString()] = true;
            Telerik.WinControls.UI.RadTreeNode childNode = new Telerik.WinControls.UI.RadTreeNode(ValueConverter.bpf(row[StringTable.ku(2103602881)]));
            if ((ValueConverter.boy(row["IsAbstract"]))) {
                childNode.ForeColor = System.Drawing.Color.FromArgb(55, 55, 55);
            }
            int primaryFlag = 0;
            int secondaryFlag = 0;
            int usageCount = 0;
            // Only concrete rows, neither abstract nor header, read the ordering table. Rows.Find
            // needs a primary key on that table, and a missing ordering row leaves all three
            // values at 0.
            if ((!(ValueConverter.boy(row["IsAbstract"])) && !(ValueConverter.boy(row["IsHeader"])))) {
                DataRow orderRow = this.DocumentRepository.GetOrdering().Rows.Find(ValueConverter.bpc(row[StringTable.ku(2103617949)]));
                if ((orderRow != null)) {
                    primaryFlag = ValueConverter.bpc(orderRow["IsGroup"]);
                    secondaryFlag = ValueConverter.bpc(orderRow["IsList"]);
                    usageCount = ValueConverter.bpc(orderRow["LinkId"]);
                }
            }
            childNode.Name = ValueConverter.bpf(row["ElementId"]) + "】】" + ValueConverter.bpf(row[StringTable.ku(2103601172)]) + "】】" + ValueConverter.bpf(row["Schedule"]) + "】】" + ValueConverter.bpf(row[StringTable.ku(2103631515)]) + "】】" + ValueConverter.bpf(row[StringTable.ku(2103592428)]) + "】】" + ValueConverter.bpc(row[StringTable.ku(2103617949)]) + "】】" + ValueConverter.bpc(row["IsAbstract"]) + "】】" + ValueConverter.bpc(row["IsHeader"]) + "】】" + primaryFlag + "】】" + secondaryFlag + "】】" + usageCount + "】】" + ValueConverter.bpf(row["MemberIds"]) + "】】" + ValueConverter.bpf(row[StringTable.ku(2103593603)]) + "】】" + ValueConverter.bpf(row["Applicability"]);
            // The icon comes from the first matching rule: domain dimension 12, domain item 10,
            // hypercube 9, abstract 3, both flags 7, primary flag only 2, header 4, usage count
            // above 0 gives 6, and anything else 5.
            if ((ValueConverter.bpf(row[StringTable.ku(2103592428)]).ToLower() == "domaintypedimension")) {
                childNode.ImageIndex = 12;
            } else if ((ValueConverter.bpf(row[StringTable.ku(2103593603)]).ToLower() == "domainitem")) {
                childNode.ImageIndex = 10;
            } else if ((ValueConverter.bpf(row[StringTable.ku(2103593603)]).ToLower() == "hypercube")) {
                childNode.ImageIndex = 9;
            } else if ((ValueConverter.boy(row["IsAbstract"]))) {
                childNode.ImageIndex = 3;
            } else if ((ValueConverter.boy(primaryFlag) && ValueConverter.boy(secondaryFlag))) {
                childNode.ImageIndex = 7;
            } else if ((ValueConverter.boy(primaryFlag))) {
                childNode.ImageIndex = 2;
            } else if ((ValueConverter.boy(row["IsHeader"]))) {
                childNode.ImageIndex = 4;
            } else if ((usageCount > 0)) {
                childNode.ImageIndex = 6;
            } else {
                childNode.ImageIndex = 5;
            }
            // Only header rows extend the path. With parentPath "" and ElementId "E1" the path
            // becomes ".E1", and any '>' at either end is trimmed. Header nodes are also
            // registered in conceptNodes under "Schedule - ElementId", replacing an earlier node
            // with the same key.
            string childPath = parentPath;
            if ((ValueConverter.boy(row["IsHeader"]))) {
                childPath = childPath + "." + ValueConverter.bpf(row["ElementId"]);
                childPath = childPath.Trim('>');
                this.conceptNodes[ValueConverter.bpf(row["Schedule"]) + " - " + ValueConverter.bpf(row["ElementId"])] = childNode;
            }
            childNode.Tag = childPath;
            // The child's own path is passed down, so non-header descendants inherit the nearest
            // header path as their Tag.
            this.AddChildNodes(childNode, source, ValueConverter.bpf(row["ElementId"]), childPath);
            parentNode.Nodes.Add(childNode);
            this.currentPageIndex++;
        }
    }
    /// <summary>
    /// Starting at startNode, walks forward over following siblings with the same field id while
    /// each node's value, read from its Tag, is not greater than value. It returns the first node
    /// whose value is greater, or the last sibling in that run. Siblings valued 1, 2 and 5 return
    /// the node valued 5 for value "3", and also for "9", since that node is the last one.
    /// </summary>
    public RadTreeNode FindLastSiblingNode(Telerik.WinControls.UI.RadTreeNode startNode, string value) {
        string fieldId = this.GetNodeFieldId(startNode.Name);
        int current = 1;
        int target = ValueConverter.bpc(value.Replace("_", string.Empty).Trim());
        Telerik.WinControls.UI.RadTreeNode node = startNode;
        while (true) {
            current = ValueConverter.bpc(this.ExtractNodeValue(ValueConverter.bpf(node.Tag), fieldId).Replace("_", string.Empty).Trim());
            if ((current > target)) {
                break;
            }
            if ((node.NextNode == null)) {
                break;
            }
            if (!((this.GetNodeFieldId(node.NextNode.Name) == fieldId))) {
                break;
            }
            node = node.NextNode;
        }
        return node;
    }
    /// <summary>
    /// Refills ItemTable from the tree, depth-first, and rebuilds four sorted views over it.
    /// rowCounter is reset so ids restart at 1. BeginLoadData and EndLoadData suspend
    /// notifications, index maintenance and constraint checks during the bulk load.
    /// </summary>
    private void RebuildFlatTable() {
        System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
        stopwatch.Start();
        ItemTable.BeginLoadData();
        this.rowCounter = 0;
        for (int nodeIndex = 0; nodeIndex < treeView.Nodes.Count; nodeIndex++) {
            // Each root passes -1 as its parent id, so root rows get no parent value. Each root
            // also passes its own dimension as rootDimension for its whole subtree.
            this.AddNodeRecursive(treeView.Nodes[nodeIndex], -1, this.GetNodeDimension(treeView.Nodes[nodeIndex].Name), this.ItemTable, true);
        }
        stopwatch.Stop();
        this.ItemTable.EndLoadData();
        // The four views are replaced on every call. LeftViewByKeyA sorts by LinkId and the others
        // by columns named through StringTable.
        this.LeftViewByKeyA = new System.Data.DataView(this.ItemTable);
        this.LeftViewByKeyA.Sort = "LinkId";
        this.LeftViewByKeyB = new System.Data.DataView(this.ItemTable);
        this.LeftViewByKeyB.Sort = StringTable.ku(2103631611);
        this.LeftViewByKeyC = new System.Data.DataView(this.ItemTable);
        this.LeftViewByKeyC.Sort = StringTable.ku(2103601290);
        this.byOrderView = new System.Data.DataView(this.ItemTable);
        this.byOrderView.Sort = StringTable.ku(2103602752);
    }
    private void AddNodeRecursive(Telerik.WinControls.UI.RadTreeNode node, int parentId, string rootDimension, DataTable table, bool lookupExisting) {
        // nodeKeyMap groups node paths by display text. A second node with the same text appends
        // ",<path>" to the first path, for example "p1" becomes "p1,p2" for two "Cash" nodes.
        if ((this.nodeKeyMap.ContainsKey(node.Text))) {
            this.nodeKeyMap[node.Text] = this.nodeKeyMap[node.Text] + "," + this.BuildNodePath(node);
        } else {
            this.nodeKeyMap[node.Text] = this.BuildNodePath(node);
        }
        // Ids are assigned in pre-order. A root gets 1, its first child 2, that child's child 3,
        // and the root's second child 4 with parent 1. currentId is read right after this node's
        // increment, before the children advance rowCounter.
        this.AddNodeRow(node, (this.rowCounter = this.rowCounter + 1), parentId, rootDimension, table, lookupExisting);
        int currentId = this.rowCounter;
        for (int childIndex = 0; (childIndex < node.Nodes.Count); childIndex++) {
            this.AddNodeRecursive(node.Nodes[childIndex], currentId, rootDimension, table, lookupExisting);
        }
    }
    /// <summary>
    /// Fills a new row from the node's packed Name, Tag, Level and Index, and adds ordering data
    /// for concrete rows. It resolves the per-period columns and only then adds the row to the
    /// table, so the row is complete before it joins.
    /// </summary>
    private void AddNodeRow(Telerik.WinControls.UI.RadTreeNode node, int id, int parentId, string rootDimension, DataTable table, bool lookupExisting) {
        DataRow row = table.NewRow();
        row["id"] = id;
        // Roots pass -1, and any parentId of zero or below leaves the parent column unset.
        if ((parentId > 0)) {
            row[StringTable.ku(2103602768)] = parentId;
        }
        row[StringTable.ku(2103602881)] = node.Text;
        row["Code"] = this.GetNodeFieldId(node.Name);
        row[StringTable.ku(2103602752)] = rootDimension;
        row["Sequence"] = this.GetNodeSequence(node.Name);
        row[StringTable.ku(2103601172)] = this.GetNodeContext(node.Name);
        row[StringTable.ku(2103631499)] = this.GetNodeDimension(node.Name);
        row["IsAbstract"] = this.GetNodeVersion(node.Name);
        row["IsHeader"] = this.GetNodeOrder(node.Name);
        row[StringTable.ku(2103631515)] = this.GetNodeUnitId(node.Name);
        row["MemberIds"] = this.GetNodeLabel(node.Name);
        row[StringTable.ku(2103600086)] = ValueConverter.bpf(node.Tag);
        row[StringTable.ku(2103592428)] = this.GetNodePart(node.Name);
        row[StringTable.ku(2103593603)] = this.GetNodeNote(node.Name);
        row["Applicability"] = this.GetNodeTitle(node.Name);
        row[StringTable.ku(2103602842)] = node.Level;
        row[StringTable.ku(2103601532)] = node.Index;
        row[StringTable.ku(2103599849)] = this.BuildNodePath(node);
        // For concrete rows, the ordering row is found by the node's sequence. Two of the copied
        // columns get the node's Tag path appended to the ordering value.
        if (!(ValueConverter.boy(row["IsAbstract"])) && !(ValueConverter.boy(row["IsHeader"]))) {
            DataRow orderRow = DocumentRepository.GetOrdering().Rows.Find(ValueConverter.bpc(this.GetNodeSequence(node.Name)));
            if ((orderRow != null)) {
                row[StringTable.ku(2103631599)] = orderRow[StringTable.ku(2103631599)];
                row[StringTable.ku(2103601290)] = ValueConverter.bpf(orderRow[StringTable.ku(2103601290)]) + ValueConverter.bpf(row[StringTable.ku(2103600086)]);
                row[StringTable.ku(2103631611)] = orderRow[StringTable.ku(2103631611)] + ValueConverter.bpf(row[StringTable.ku(2103600086)]);
                row[StringTable.ku(2103578152)] = orderRow[StringTable.ku(2103578152)];
                row["IsGroup"] = ValueConverter.bpc(orderRow["IsGroup"]);
                row["IsList"] = ValueConverter.bpc(orderRow["IsList"]);
                row[StringTable.ku(2103601302)] = orderRow[StringTable.ku(2103601302)];
                row[StringTable.ku(2103631579)] = ValueConverter.bpc(orderRow[StringTable.ku(2103631579)]);
            }
        }
        this.ResolveRowLinks(row, lookupExisting);
        table.Rows.Add(row);
    }
    /// <summary>
    /// For each ColumnDefinitions row, its ColumnKey is used as a period suffix; period "P1" gives
    /// "Value_P1", "Has_P1" and so on. The method either copies a matching fact from exportRows or
    /// initialises the cells, then applies the link rule and records the cell in fieldValues.
    /// </summary>
    private void ResolveRowLinks(DataRow row, bool lookupExisting) {
        // Abstract and header rows return here when ValueConverter.box holds for MemberIds and the
        // StringTable-named column is not "hypercube". Otherwise they get period columns just like
        // concrete rows.
        if ((ValueConverter.boy(row["IsAbstract"]) || ValueConverter.boy(row["IsHeader"]))) {
            if ((ValueConverter.box(row["MemberIds"]) && (ValueConverter.bpf(row[StringTable.ku(2103603620)]).ToLower() != "hypercube"))) {
                return;
            }
        }
        for (int columnIndex = 0; (columnIndex < this.ColumnDefinitions.Rows.Count); columnIndex++) {
            DataRow columnRow = this.ColumnDefinitions.Rows[columnIndex];
            string period = ValueConverter.bpf(columnRow["ColumnKey"]);
            DataRow existingFact = null;
            // With lookupExisting false no search is made, so every period takes the new-fact
            // branch. The filter matches Code, Context, Axis, Unit, further row fields and the
            // period. Each value is passed through SqlEscaper.Escape and placed between single
            // quotes, and only the first match is used.
            if ((lookupExisting)) {
                existingFact = this.FindFirstRow(this.exportRows, ("[Code]='" + SqlEscaper.Escape(ValueConverter.bpf(row["Code"])) + "' and " + "[Context]='" + SqlEscaper.Escape(ValueConverter.bpf(row[StringTable.ku(2103601172)])) + "' and " + "[Axis]='" + SqlEscaper.Escape(ValueConverter.bpf(row[StringTable.ku(2103631499)])) + "' and " + "[Unit]='" + SqlEscaper.Escape(ValueConverter.bpf(row[StringTable.ku(2103631515)])) + StringTable.ku(2103617731) + SqlEscaper.Escape(ValueConverter.bpf(row[StringTable.ku(2103600086)])) + StringTable.ku(2103601252) + SqlEscaper.Escape(period) + "'"));
            }
            if (!(ReferenceEquals(existingFact, null))) {
                row["Note_" + period] = existingFact["FactId"];
                row["CellKey_" + period] = existingFact["CellRef"];
                row["CellRow_" + period] = existingFact["RowIndex"];
                row["CellColumn_" + period] = existingFact["ColIndex"];
                // When box holds for MemberIds, the fact value goes to Text_ for flag kinds and to
                // Value_ otherwise, or Value_ is cleared when box holds for the fact value. Has_
                // is then set and two fact columns are copied. When box does not hold, only
                // numeric types fill those two columns, and only where ValueConverter.bow holds
                // for them.
                if ((ValueConverter.box(row["MemberIds"]))) {
                    if (ValueConverter.box(existingFact["Value"])) {
                        row["Value_" + period] = System.DBNull.Value;
                    } else if (ReportBuilder.IsFlagKind(ValueConverter.bpf(row[StringTable.ku(2103592428)]))) {
                        row["Text_" + period] = existingFact["Value"];
                    } else {
                        row["Value_" + period] = existingFact["Value"];
                    }
                    row["Has_" + period] = true;
                    row[StringTable.ku(2103637477)] = existingFact[StringTable.ku(2103637477)];
                    row[StringTable.ku(2103635461)] = existingFact[StringTable.ku(2103635461)];
                } else {
                    string typeName = ValueConverter.bpf(row[StringTable.ku(2103618343)]);
                    if ((ReportBuilder.IsNumericTypeName(typeName))) {
                        if ((ValueConverter.bow(row[StringTable.ku(2103637477)]))) {
                            row[StringTable.ku(2103637477)] = this.DocumentRepository.MapTypeName(typeName, this.reportName);
                        }
                        if ((ValueConverter.bow(row[StringTable.ku(2103635461)]))) {
                            row[StringTable.ku(2103635461)] = this.DocumentRepository.AdjustLength(typeName, this.decimalPlaces);
                        }
                    }
                }
            } else {
                // New cells get a fresh GUID as Note_, which keeps their fieldValues keys
                // distinct. Has_ starts false and Value_ starts empty.
                row["Note_" + period] = Guid.NewGuid().ToString();
                row["Has_" + period] = false;
                row["Value_" + period] = System.DBNull.Value;
                string typeName = ValueConverter.bpf(row[StringTable.ku(2103618343)]);
                if ((ReportBuilder.IsNumericTypeName(typeName))) {
                    if ((ValueConverter.bow(row[StringTable.ku(2103637477)]))) {
                        row[StringTable.ku(2103637477)] = this.DocumentRepository.MapTypeName(typeName, this.reportName);
                    }
                    if ((ValueConverter.bow(row[StringTable.ku(2103635461)]))) {
                        row[StringTable.ku(2103635461)] = this.DocumentRepository.AdjustLength(typeName, this.decimalPlaces);
                    }
                }
                // Only row 0 of ReportInfoTable and of OptionsTable is used, so an empty table
                // throws here. Has_ is set when ValueConverter.bow does not hold for Value_ after
                // the optional OnRowProcessed call.
                DataRow reportInfo = this.ReportInfoTable.Rows[0];
                DataRow options = this.OptionsTable.Rows[0];
                if ((ValueConverter.box(row["MemberIds"]))) {
                    this.DocumentRepository.OnRowProcessed(row, reportInfo, options, period, ValueConverter.bpl(columnRow["StartDate"]), ValueConverter.bpl(columnRow["EndDate"]), this.DetailLevel);
                }
                if ((!(ValueConverter.bow(row["Value_" + period])))) {
                    row["Has_" + period] = true;
                }
            }
            // Linked_ is the negation of ShouldIncludeItem, whose last argument is whether this
            // period equals languageCode. It runs after both branches, so a linked cell loses any
            // copied or computed value and its Has_ flag, even when the value came from
            // exportRows.
            row["Linked_" + period] = !(this.DocumentRepository.ShouldIncludeItem(ValueConverter.bpf(row["Code"]), ValueConverter.bpf(row[StringTable.ku(2103602752)]), period == this.languageCode));
            if ((ValueConverter.boy(row["Linked_" + period]))) {
                row["Value_" + period] = System.DBNull.Value;
                row["Text_" + period] = System.DBNull.Value;
                row["Has_" + period] = false;
            }
            // The node at the row's stored path is styled only for cells that still hold a value
            // after the link rule.
            if ((ValueConverter.boy(row["Has_" + period]))) {
                this.SetNodeStyleByName(ValueConverter.bpf(row[StringTable.ku(2103599849)]), true);
            }
            // fieldValues maps the Note_ value to the row id, period and label. For a found fact
            // the key is its FactId, so rows sharing one FactId leave only the last entry.
            this.fieldValues[ValueConverter.bpf(row["Note_" + period])] = new string[] { ValueConverter.bpc(row["id"]).ToString(), period, ValueConverter.bpf(row[StringTable.ku(2103602881)]) };
        }
    }
}
