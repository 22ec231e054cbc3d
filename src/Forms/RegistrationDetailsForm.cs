/*
 * Shows a dialog that fills company and mailing address boxes from an XML document, checks the
 * required entries, and on OK sends every field value to a web endpoint after passing it through
 * the encryption routine of an external registration class. The constructor builds the controls
 * and then calls DisplayDetails, so the XML values replace the designer defaults. cbIsHTML is
 * checked by default and disables the mailing group. Its state is stored inverted in the XML and
 * is sent inverted as well. After the upload, the form closes and passes a name, an address string
 * and the trimmed txtCik text to the owning RegistrationReportForm's SubmitAndPrint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.Xml;

public sealed class RegistrationDetailsForm : Telerik.WinControls.UI.RadForm
{
    /// <summary>
    /// Owner that receives the final result in BtnOk_Click. It is set once in the constructor and
    /// is not checked for null before use.
    /// </summary>
    private RegistrationReportForm _mobjMain;
    private System.ComponentModel.IContainer components;
    private Telerik.WinControls.UI.RadPanel pnlCompany;
    private Telerik.WinControls.UI.RadGroupBox grpCompany;
    private Telerik.WinControls.UI.RadLabel lblCompanyDetail5;
    private Telerik.WinControls.UI.RadLabel lblCompanyDetail6;
    private Telerik.WinControls.UI.RadLabel lblContactNumber3;
    private Telerik.WinControls.UI.RadLabel lblContactNumber2;
    private Telerik.WinControls.UI.RadLabel lblContactNumber1;
    private Telerik.WinControls.UI.RadLabel lblCompanyDetail3;
    private Telerik.WinControls.UI.RadLabel lblState;
    private Telerik.WinControls.UI.RadLabel lblPostalCode;
    private Telerik.WinControls.UI.RadLabel lblCity;
    private Telerik.WinControls.UI.RadLabel lblCompanyDetail1;
    private Telerik.WinControls.UI.RadLabel lblAddress1;
    private Telerik.WinControls.UI.RadTextBox raCompanyCommonName;
    private Telerik.WinControls.UI.RadLabel lblCompanyName;
    private Telerik.WinControls.UI.RadTextBox txtCik;
    private Telerik.WinControls.UI.RadTextBox txtContactNumber3;
    private Telerik.WinControls.UI.RadTextBox txtCompanyDetail5;
    private Telerik.WinControls.UI.RadTextBox txtCompanyDetail6;
    private Telerik.WinControls.UI.RadTextBox txtContactNumber1;
    private Telerik.WinControls.UI.RadTextBox txtPostalCode;
    private Telerik.WinControls.UI.RadTextBox txtCompanyDetail3;
    private Telerik.WinControls.UI.RadTextBox txtContactNumber2;
    private Telerik.WinControls.UI.RadTextBox txtState;
    private Telerik.WinControls.UI.RadTextBox txtCompanyDetail1;
    private Telerik.WinControls.UI.RadTextBox txtAddress1;
    private Telerik.WinControls.UI.RadTextBox txtCity;
    private Telerik.WinControls.UI.RadLabel lblCik;
    private Telerik.WinControls.UI.RadLabel lblNote;
    private System.Windows.Forms.Label lblCompanyTitle;
    private Telerik.WinControls.UI.RadTextBox txtCompanyDetail2;
    private Telerik.WinControls.UI.RadLabel lblCompanyDetail2;
    private Telerik.WinControls.UI.RadTextBox txtAddress5;
    private Telerik.WinControls.UI.RadLabel lblAddress5;
    private Telerik.WinControls.UI.RadTextBox txtAddress4;
    private Telerik.WinControls.UI.RadLabel lblAddress4;
    private Telerik.WinControls.UI.RadTextBox txtAddress3;
    private Telerik.WinControls.UI.RadLabel lblAddress3;
    private Telerik.WinControls.UI.RadTextBox txtAddress2;
    private Telerik.WinControls.UI.RadLabel lblAddress2;
    private Telerik.WinControls.UI.RadTextBox txtCompanyDetail7;
    private Telerik.WinControls.UI.RadLabel lblCompanyDetail7;
    private Telerik.WinControls.UI.RadTextBox txtCompanyDetail4;
    private Telerik.WinControls.UI.RadLabel lblCompanyDetail4;
    private Telerik.WinControls.UI.RadTextBox txtCompanyDetail8;
    private Telerik.WinControls.UI.RadLabel lblCompanyDetail8;
    private Telerik.WinControls.UI.RadTextBox txtMailingAddress5;
    private Telerik.WinControls.UI.RadPanel pnlMailing;
    private System.Windows.Forms.CheckBox cbIsHTML;
    private System.Windows.Forms.Label lblMailingTitle;
    private Telerik.WinControls.UI.RadPanel pnlButtons;
    private Telerik.WinControls.UI.RadButton btnCancel;
    private Telerik.WinControls.UI.RadButton btnOk;
    private Telerik.WinControls.UI.RadGroupBox grpMailing;
    private Telerik.WinControls.UI.RadLabel lblMailingAddress5;
    private Telerik.WinControls.UI.RadTextBox txtMailingAddress4;
    private Telerik.WinControls.UI.RadLabel lblMailingAddress4;
    private Telerik.WinControls.UI.RadTextBox txtMailingAddress3;
    private Telerik.WinControls.UI.RadLabel lblMailingAddress3;
    private Telerik.WinControls.UI.RadTextBox txtMailingAddress2;
    private Telerik.WinControls.UI.RadLabel lblMailingAddress2;
    private Telerik.WinControls.UI.RadTextBox txtMailingPostalCode;
    private Telerik.WinControls.UI.RadTextBox txtMailingState;
    private Telerik.WinControls.UI.RadTextBox txtMailingAddress1;
    private Telerik.WinControls.UI.RadTextBox txtMailingCity;
    private Telerik.WinControls.UI.RadLabel lblMailingNote;
    private Telerik.WinControls.UI.RadLabel lblMailingState;
    private Telerik.WinControls.UI.RadLabel lblMailingPostalCode;
    private Telerik.WinControls.UI.RadLabel lblMailingCity;
    private Telerik.WinControls.UI.RadLabel lblMailingAddress1;
    private Telerik.WinControls.UI.RadTextBox txtMailingName;
    private Telerik.WinControls.UI.RadLabel lblMailingName;
    private Telerik.WinControls.UI.RadPanel pnlCompanyFooter;
    /// <summary>
    /// One WebClient per form instance, created when the field is initialised and used for the
    /// upload on each OK click.
    /// </summary>
    private WebClient objWebClient = new WebClient();
    /// <summary>
    /// InitializeComponent must run before DisplayDetails, because the text boxes are null until it
    /// creates them.
    /// </summary>
    public RegistrationDetailsForm(XmlDocument pdoc, RegistrationReportForm pobjMain)
    {
        InitializeComponent();
        _mobjMain = pobjMain;
        DisplayDetails(pdoc);
    }
    private void DisplayDetails(XmlDocument pdoc)
    {
        // With a null document the designer defaults stay: empty boxes, cbIsHTML checked and the
        // mailing group disabled.
        if (pdoc == null) return;
        // Each box takes the text of the first element with the given tag name anywhere in the
        // document. A missing tag yields an empty string.
        this.raCompanyCommonName.Text = GetXmlElementText(pdoc, StringTable.ku(2103677776));
        this.txtCompanyDetail1.Text = GetXmlElementText(pdoc, StringTable.ku(2103677862));
        this.txtCompanyDetail2.Text = GetXmlElementText(pdoc, StringTable.ku(2103677881));
        this.txtAddress1.Text = GetXmlElementText(pdoc, StringTable.ku(2103677836));
        this.txtAddress2.Text = GetXmlElementText(pdoc, StringTable.ku(2103677853));
        this.txtAddress3.Text = GetXmlElementText(pdoc, StringTable.ku(2103677934));
        this.txtAddress4.Text = GetXmlElementText(pdoc, StringTable.ku(2103677951));
        this.txtAddress5.Text = GetXmlElementText(pdoc, StringTable.ku(2103677896));
        this.txtCity.Text = GetXmlElementText(pdoc, StringTable.ku(2103606487));
        this.txtState.Text = GetXmlElementText(pdoc, StringTable.ku(2103606492));
        this.txtPostalCode.Text = GetXmlElementText(pdoc, StringTable.ku(2103677913));
        this.txtCompanyDetail3.Text = GetXmlElementText(pdoc, StringTable.ku(2103677483));
        this.txtContactNumber2.Text = GetXmlElementText(pdoc, StringTable.ku(2103607100));
        this.txtContactNumber1.Text = GetXmlElementText(pdoc, StringTable.ku(2103607055));
        this.txtCompanyDetail4.Text = GetXmlElementText(pdoc, StringTable.ku(2103677493));
        this.txtContactNumber3.Text = GetXmlElementText(pdoc, StringTable.ku(2103677440));
        this.txtCompanyDetail5.Text = GetXmlElementText(pdoc, StringTable.ku(2103607136));
        this.txtCompanyDetail6.Text = GetXmlElementText(pdoc, StringTable.ku(2103677459));
        this.txtCompanyDetail7.Text = GetXmlElementText(pdoc, StringTable.ku(2103677468));
        this.txtCompanyDetail8.Text = GetXmlElementText(pdoc, StringTable.ku(2103677549));
        this.txtCik.Text = GetXmlElementText(pdoc, StringTable.ku(2103677567));
        this.txtMailingName.Text = GetXmlElementText(pdoc, StringTable.ku(2103677515));
        this.txtMailingAddress1.Text = GetXmlElementText(pdoc, StringTable.ku(2103677529));
        this.txtMailingAddress2.Text = GetXmlElementText(pdoc, StringTable.ku(2103677615));
        this.txtMailingAddress3.Text = GetXmlElementText(pdoc, StringTable.ku(2103677629));
        this.txtMailingAddress4.Text = GetXmlElementText(pdoc, StringTable.ku(2103677587));
        this.txtMailingAddress5.Text = GetXmlElementText(pdoc, StringTable.ku(2103677665));
        this.txtMailingCity.Text = GetXmlElementText(pdoc, StringTable.ku(2103677687));
        this.txtMailingState.Text = GetXmlElementText(pdoc, StringTable.ku(2103677637));
        this.txtMailingPostalCode.Text = GetXmlElementText(pdoc, StringTable.ku(2103677658));
        // The XML value is negated before it sets Checked, and BtnOk_Click negates it again when
        // sending, so the stored meaning round-trips. If Checked actually changes,
        // cbIsHTML_CheckedChanged fires and updates grpMailing.Enabled, because that handler is
        // already wired by InitializeComponent.
        this.cbIsHTML.Checked = !ValueConverter.boy(GetXmlElementText(pdoc, StringTable.ku(2103680301)));
    }
    /// <summary>
    /// GetElementsByTagName searches the whole document in document order, so only the first match
    /// counts. InnerText joins the text of all its descendants. pdoc must not be null.
    /// </summary>
    public string GetXmlElementText(XmlDocument pdoc, string pstrNodeName)
    {
        XmlNodeList oNodeList = pdoc.GetElementsByTagName(pstrNodeName);
        if (oNodeList.Count > 0)
            return oNodeList[0].InnerText;
        return string.Empty;
    }
    /// <summary>
    /// Collects one message per failed rule rather than stopping at the first, so the user sees
    /// every problem at once. Trim makes whitespace-only entries count as empty.
    /// </summary>
    private bool fValidate()
    {
        string oErrMsg = string.Empty;
        if (this.raCompanyCommonName.Text.Trim() == string.Empty) oErrMsg += StringTable.ku(2103605620);
        if (this.txtCompanyDetail1.Text.Trim() == string.Empty) oErrMsg += StringTable.ku(2103605592);
        if (this.txtAddress1.Text.Trim() == string.Empty) oErrMsg += StringTable.ku(2103605634);
        if (this.txtCity.Text.Trim() == string.Empty) oErrMsg += StringTable.ku(2103605731);
        if (this.txtState.Text.Trim() == string.Empty) oErrMsg += StringTable.ku(2103605759);
        if (this.txtPostalCode.Text.Trim() == string.Empty) oErrMsg += StringTable.ku(2103605722);
        // The three contact numbers are required as a group: the rule fails only when all three
        // are blank.
        if (this.txtContactNumber2.Text.Trim() == string.Empty && this.txtContactNumber1.Text.Trim() == string.Empty && this.txtContactNumber3.Text.Trim() == string.Empty) oErrMsg += StringTable.ku(2103605306);

        if (oErrMsg != string.Empty)
        {
            // Shows one warning made of a fixed heading followed by all accumulated messages.
            Notifier.ShowWarning(StringTable.ku(2103606035) + oErrMsg);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Subscribed in InitializeComponent but takes no action, so closing is never cancelled here.
    /// </summary>
    private void RegistrationDetailsForm_FormClosing(object sender, FormClosingEventArgs e)
    {
    }

    /// <summary>
    /// Order matters: validation first, then the empty-CIK confirmation, then the blocking network
    /// call, so nothing is sent for invalid input.
    /// </summary>
    private void BtnOk_Click(object sender, EventArgs e)
    {
        if (!fValidate()) return;
        // Only an explicit No answer aborts. Any other result continues without a CIK.
        if (this.txtCik.Text.Trim() == string.Empty)
            if (Notifier.AskQuestion(StringTable.ku(2103680256)) == System.Windows.Forms.DialogResult.No)
                return;
        // The wait cursor is reset only on the WebException path. On success the form closes
        // instead.
        Cursor = Cursors.WaitCursor;
        PrjSensysIXBRLRegDLL.ClsSensysRegClass objReg = new PrjSensysIXBRLRegDLL.ClsSensysRegClass();
        // Each segment is a fixed prefix followed by the raw, untrimmed text of one control.
        // Reordering segments or changing a prefix changes the payload the endpoint receives.
        string strData = StringTable.ku(2103636907) + AppSettingsStore.GetEditionName() + StringTable.ku(2103636916) + AppSettingsStore.SearchText;
        strData += StringTable.ku(2103680323) + this.raCompanyCommonName.Text;
        strData += StringTable.ku(2103680443) + this.txtCompanyDetail1.Text;
        strData += StringTable.ku(2103680396) + this.txtCompanyDetail2.Text;
        strData += StringTable.ku(2103680485) + this.txtAddress1.Text;
        strData += StringTable.ku(2103680500) + this.txtAddress2.Text;
        strData += StringTable.ku(2103680459) + this.txtAddress3.Text;
        strData += StringTable.ku(2103680474) + this.txtAddress4.Text;
        strData += StringTable.ku(2103680041) + this.txtAddress5.Text;
        strData += StringTable.ku(2103680056) + this.txtCity.Text;
        strData += StringTable.ku(2103680011) + this.txtState.Text;
        strData += StringTable.ku(2103680021) + this.txtPostalCode.Text;
        strData += StringTable.ku(2103680101) + this.txtCompanyDetail3.Text;
        strData += StringTable.ku(2103680117) + this.txtContactNumber2.Text;
        strData += StringTable.ku(2103680070) + this.txtContactNumber1.Text;
        strData += StringTable.ku(2103680087) + this.txtCompanyDetail4.Text;
        strData += StringTable.ku(2103680160) + this.txtContactNumber3.Text;
        strData += StringTable.ku(2103680177) + this.txtCompanyDetail5.Text;
        strData += StringTable.ku(2103680189) + this.txtCompanyDetail6.Text;
        strData += StringTable.ku(2103680140) + this.txtCompanyDetail7.Text;
        strData += StringTable.ku(2103680227) + this.txtCompanyDetail8.Text;
        strData += StringTable.ku(2103680243) + this.txtCik.Text;
        strData += StringTable.ku(2103680253) + this.txtMailingName.Text;
        strData += StringTable.ku(2103680209) + this.txtMailingAddress1.Text;
        strData += StringTable.ku(2103680805) + this.txtMailingAddress2.Text;
        strData += StringTable.ku(2103680825) + this.txtMailingAddress3.Text;
        strData += StringTable.ku(2103680781) + this.txtMailingAddress4.Text;
        strData += StringTable.ku(2103680865) + this.txtMailingAddress5.Text;
        strData += StringTable.ku(2103680885) + this.txtMailingCity.Text;
        strData += StringTable.ku(2103680841) + this.txtMailingState.Text;
        strData += StringTable.ku(2103680860) + this.txtMailingPostalCode.Text;
        // The flag is sent negated relative to the checkbox, matching the negation applied at
        // load.
        strData += StringTable.ku(2103680949) + ValueConverter.bpc(!this.cbIsHTML.Checked);


        // Seven characters: carriage return (13), tab (9), then code points 255 down to 251. The
        // same value is passed by ref to both the encrypt and the decrypt call.
        string strDelim = Convert.ToChar(13).ToString() + Convert.ToChar(09).ToString() + Convert.ToChar(255).ToString() + Convert.ToChar(254).ToString() + Convert.ToChar(253).ToString() + Convert.ToChar(252).ToString() + Convert.ToChar(251).ToString();
        string strResult;
        try
        {
            // The URI wraps AppSettingsStore.RegistrySubKey between two fixed pieces. UploadString
            // blocks the UI thread until a reply arrives. Only WebException is caught here, so any
            // other exception propagates to the caller.
            strResult = objWebClient.UploadString(new Uri(StringTable.ku(2103607023) + AppSettingsStore.RegistrySubKey + StringTable.ku(2103636949)), StringTable.ku(2103591324), ValueConverter.bpf(objReg.NetDataEncrypt1(ref strData, ref strDelim)));
        }
        catch (WebException ex)
        {
            Cursor = Cursors.Default;
            Notifier.ShowWarning(ex.Message);
            return;
        }
        // The reply goes through the decryption routine with the same delimiter used for the
        // request.
        strResult = ValueConverter.bpf(objReg.NetDataDecrypt1(ref strResult, ref strDelim));
        string strFrom = string.Empty;
        string strTo = string.Empty;
        // The mailing fields are used only when the box is unchecked and the mailing name is
        // non-empty without trimming. For example, if the box is unchecked but the name is blank,
        // the company name and address are used instead.
        if (!this.cbIsHTML.Checked && this.txtMailingName.Text != string.Empty)
        {
            strFrom = this.txtMailingName.Text;
            strTo = this.txtMailingAddress1.Text + StringTable.ku(2103603319) + this.txtMailingAddress2.Text + StringTable.ku(2103603319) + this.txtMailingAddress3.Text + StringTable.ku(2103603319) + this.txtMailingAddress4.Text + StringTable.ku(2103603319) + this.txtMailingAddress5.Text + StringTable.ku(2103603319) + this.txtMailingCity.Text + StringTable.ku(2103603319) + this.txtMailingPostalCode.Text + StringTable.ku(2103603319) + this.txtMailingState.Text;

        }
        else
        {
            strFrom = this.raCompanyCommonName.Text;
            strTo = this.txtAddress1.Text + StringTable.ku(2103603319) + this.txtAddress2.Text + StringTable.ku(2103603319) + this.txtAddress3.Text + StringTable.ku(2103603319) + this.txtAddress4.Text + StringTable.ku(2103603319) + this.txtAddress5.Text + StringTable.ku(2103603319) + this.txtCity.Text + StringTable.ku(2103603319) + this.txtPostalCode.Text + StringTable.ku(2103603319) + this.txtState.Text;
        }

        // Only commas and spaces at either end are removed. Inner repeats are handled by the loop
        // below.
        strTo = strTo.Trim(new char[] { ',', ' ' });
        while (strTo.Contains(StringTable.ku(2103618150))) strTo = strTo.Replace(StringTable.ku(2103618150), StringTable.ku(2103603319));
        // The dialog is closed before the owner's SubmitAndPrint runs. The CIK is passed trimmed
        // here, whereas the payload carried it untrimmed.
        Close();
        _mobjMain.SubmitAndPrint(strFrom, strTo, this.txtCik.Text.Trim());
    }

    /// <summary>
    /// A checked box disables the whole mailing group. Its boxes keep their text, and that text is
    /// still sent in the payload.
    /// </summary>
    private void cbIsHTML_CheckedChanged(object sender, EventArgs e)
    {
        this.grpMailing.Enabled = !this.cbIsHTML.Checked;
    }
    private void BtnCancel_Click(object sender, EventArgs e)
    {
        // Closes without sending anything and without calling back into _mobjMain.
        this.Close();
    }

    /// <summary>
    /// Disposes the designer components container before the base form disposes the controls it
    /// owns.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out a company panel on the left and a mailing panel to its right with OK and Cancel
    /// docked at its bottom. Every text box has TabStop set to false, and both title labels are
    /// hidden. grpMailing starts disabled while cbIsHTML starts checked, matching the rule that a
    /// checked box disables the group. The CheckedChanged, Click and FormClosing handlers are wired
    /// here.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationDetailsForm));
        this.pnlCompany = new Telerik.WinControls.UI.RadPanel();
        this.lblCompanyTitle = new System.Windows.Forms.Label();
        this.pnlCompanyFooter = new Telerik.WinControls.UI.RadPanel();
        this.grpCompany = new Telerik.WinControls.UI.RadGroupBox();
        this.txtCompanyDetail8 = new Telerik.WinControls.UI.RadTextBox();
        this.lblCompanyDetail8 = new Telerik.WinControls.UI.RadLabel();
        this.txtCompanyDetail7 = new Telerik.WinControls.UI.RadTextBox();
        this.lblCompanyDetail7 = new Telerik.WinControls.UI.RadLabel();
        this.txtCompanyDetail4 = new Telerik.WinControls.UI.RadTextBox();
        this.lblCompanyDetail4 = new Telerik.WinControls.UI.RadLabel();
        this.txtAddress5 = new Telerik.WinControls.UI.RadTextBox();
        this.lblAddress5 = new Telerik.WinControls.UI.RadLabel();
        this.txtAddress4 = new Telerik.WinControls.UI.RadTextBox();
        this.lblAddress4 = new Telerik.WinControls.UI.RadLabel();
        this.txtAddress3 = new Telerik.WinControls.UI.RadTextBox();
        this.lblAddress3 = new Telerik.WinControls.UI.RadLabel();
        this.txtAddress2 = new Telerik.WinControls.UI.RadTextBox();
        this.lblAddress2 = new Telerik.WinControls.UI.RadLabel();
        this.txtCompanyDetail2 = new Telerik.WinControls.UI.RadTextBox();
        this.lblCompanyDetail2 = new Telerik.WinControls.UI.RadLabel();
        this.txtCik = new Telerik.WinControls.UI.RadTextBox();
        this.txtContactNumber3 = new Telerik.WinControls.UI.RadTextBox();
        this.txtCompanyDetail5 = new Telerik.WinControls.UI.RadTextBox();
        this.txtCompanyDetail6 = new Telerik.WinControls.UI.RadTextBox();
        this.txtContactNumber1 = new Telerik.WinControls.UI.RadTextBox();
        this.txtPostalCode = new Telerik.WinControls.UI.RadTextBox();
        this.txtCompanyDetail3 = new Telerik.WinControls.UI.RadTextBox();
        this.txtContactNumber2 = new Telerik.WinControls.UI.RadTextBox();
        this.txtState = new Telerik.WinControls.UI.RadTextBox();
        this.txtCompanyDetail1 = new Telerik.WinControls.UI.RadTextBox();
        this.txtAddress1 = new Telerik.WinControls.UI.RadTextBox();
        this.txtCity = new Telerik.WinControls.UI.RadTextBox();
        this.lblCik = new Telerik.WinControls.UI.RadLabel();
        this.lblNote = new Telerik.WinControls.UI.RadLabel();
        this.lblCompanyDetail5 = new Telerik.WinControls.UI.RadLabel();
        this.lblCompanyDetail6 = new Telerik.WinControls.UI.RadLabel();
        this.lblContactNumber3 = new Telerik.WinControls.UI.RadLabel();
        this.lblContactNumber2 = new Telerik.WinControls.UI.RadLabel();
        this.lblContactNumber1 = new Telerik.WinControls.UI.RadLabel();
        this.lblCompanyDetail3 = new Telerik.WinControls.UI.RadLabel();
        this.lblState = new Telerik.WinControls.UI.RadLabel();
        this.lblPostalCode = new Telerik.WinControls.UI.RadLabel();
        this.lblCity = new Telerik.WinControls.UI.RadLabel();
        this.lblCompanyDetail1 = new Telerik.WinControls.UI.RadLabel();
        this.lblAddress1 = new Telerik.WinControls.UI.RadLabel();
        this.raCompanyCommonName = new Telerik.WinControls.UI.RadTextBox();
        this.lblCompanyName = new Telerik.WinControls.UI.RadLabel();
        this.pnlMailing = new Telerik.WinControls.UI.RadPanel();
        this.cbIsHTML = new System.Windows.Forms.CheckBox();
        this.lblMailingTitle = new System.Windows.Forms.Label();
        this.pnlButtons = new Telerik.WinControls.UI.RadPanel();
        this.btnCancel = new Telerik.WinControls.UI.RadButton();
        this.btnOk = new Telerik.WinControls.UI.RadButton();
        this.grpMailing = new Telerik.WinControls.UI.RadGroupBox();
        this.txtMailingAddress5 = new Telerik.WinControls.UI.RadTextBox();
        this.lblMailingAddress5 = new Telerik.WinControls.UI.RadLabel();
        this.txtMailingAddress4 = new Telerik.WinControls.UI.RadTextBox();
        this.lblMailingAddress4 = new Telerik.WinControls.UI.RadLabel();
        this.txtMailingAddress3 = new Telerik.WinControls.UI.RadTextBox();
        this.lblMailingAddress3 = new Telerik.WinControls.UI.RadLabel();
        this.txtMailingAddress2 = new Telerik.WinControls.UI.RadTextBox();
        this.lblMailingAddress2 = new Telerik.WinControls.UI.RadLabel();
        this.txtMailingPostalCode = new Telerik.WinControls.UI.RadTextBox();
        this.txtMailingState = new Telerik.WinControls.UI.RadTextBox();
        this.txtMailingAddress1 = new Telerik.WinControls.UI.RadTextBox();
        this.txtMailingCity = new Telerik.WinControls.UI.RadTextBox();
        this.lblMailingNote = new Telerik.WinControls.UI.RadLabel();
        this.lblMailingState = new Telerik.WinControls.UI.RadLabel();
        this.lblMailingPostalCode = new Telerik.WinControls.UI.RadLabel();
        this.lblMailingCity = new Telerik.WinControls.UI.RadLabel();
        this.lblMailingAddress1 = new Telerik.WinControls.UI.RadLabel();
        this.txtMailingName = new Telerik.WinControls.UI.RadTextBox();
        this.lblMailingName = new Telerik.WinControls.UI.RadLabel();
        ((System.ComponentModel.ISupportInitialize)(this.pnlCompany)).BeginInit();
        this.pnlCompany.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pnlCompanyFooter)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.grpCompany)).BeginInit();
        this.grpCompany.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.txtCompanyDetail8)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblCompanyDetail8)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtCompanyDetail7)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblCompanyDetail7)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtCompanyDetail4)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblCompanyDetail4)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtAddress5)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblAddress5)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtAddress4)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblAddress4)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtAddress3)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblAddress3)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtAddress2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblAddress2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtCompanyDetail2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblCompanyDetail2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtCik)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtContactNumber3)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtCompanyDetail5)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtCompanyDetail6)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtContactNumber1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtPostalCode)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtCompanyDetail3)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtContactNumber2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtState)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtCompanyDetail1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtAddress1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtCity)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblCik)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblNote)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblCompanyDetail5)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblCompanyDetail6)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblContactNumber3)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblContactNumber2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblContactNumber1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblCompanyDetail3)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblState)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblPostalCode)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblCity)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblCompanyDetail1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblAddress1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.raCompanyCommonName)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblCompanyName)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pnlMailing)).BeginInit();
        this.pnlMailing.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pnlButtons)).BeginInit();
        this.pnlButtons.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnOk)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.grpMailing)).BeginInit();
        this.grpMailing.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.txtMailingAddress5)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblMailingAddress5)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtMailingAddress4)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblMailingAddress4)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtMailingAddress3)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblMailingAddress3)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtMailingAddress2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblMailingAddress2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtMailingPostalCode)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtMailingState)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtMailingAddress1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtMailingCity)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblMailingNote)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblMailingState)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblMailingPostalCode)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblMailingCity)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblMailingAddress1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtMailingName)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblMailingName)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        // 
        // pnlCompany
        // 
        this.pnlCompany.Controls.Add(this.lblCompanyTitle);
        this.pnlCompany.Controls.Add(this.pnlCompanyFooter);
        this.pnlCompany.Controls.Add(this.grpCompany);
        this.pnlCompany.Location = new System.Drawing.Point(0, 0);
        this.pnlCompany.Name = StringTable.ku(2103600136);
        this.pnlCompany.Size = new System.Drawing.Size(448, 560);
        this.pnlCompany.TabIndex = 0;
        // 
        // lblCompanyTitle
        // 
        this.lblCompanyTitle.AutoSize = true;
        this.lblCompanyTitle.Font = new System.Drawing.Font(StringTable.ku(2103603341), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblCompanyTitle.Location = new System.Drawing.Point(10, 7);
        this.lblCompanyTitle.Name = StringTable.ku(2103680910);
        this.lblCompanyTitle.Size = new System.Drawing.Size(160, 13);
        this.lblCompanyTitle.TabIndex = 7;
        this.lblCompanyTitle.Text = StringTable.ku(2103680920);
        this.lblCompanyTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.lblCompanyTitle.Visible = false;
        // 
        // pnlCompanyFooter
        // 
        this.pnlCompanyFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.pnlCompanyFooter.Location = new System.Drawing.Point(0, 525);
        this.pnlCompanyFooter.Name = StringTable.ku(2103600221);
        this.pnlCompanyFooter.Size = new System.Drawing.Size(448, 35);
        this.pnlCompanyFooter.TabIndex = 4;
        // 
        // grpCompany
        // 
        this.grpCompany.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.grpCompany.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.grpCompany.Controls.Add(this.lblNote);
        this.grpCompany.Controls.Add(this.txtCompanyDetail8);
        this.grpCompany.Controls.Add(this.lblCompanyDetail8);
        this.grpCompany.Controls.Add(this.txtCompanyDetail7);
        this.grpCompany.Controls.Add(this.lblCompanyDetail7);
        this.grpCompany.Controls.Add(this.txtCompanyDetail4);
        this.grpCompany.Controls.Add(this.lblCompanyDetail4);
        this.grpCompany.Controls.Add(this.txtAddress5);
        this.grpCompany.Controls.Add(this.lblAddress5);
        this.grpCompany.Controls.Add(this.txtAddress4);
        this.grpCompany.Controls.Add(this.lblAddress4);
        this.grpCompany.Controls.Add(this.txtAddress3);
        this.grpCompany.Controls.Add(this.lblAddress3);
        this.grpCompany.Controls.Add(this.txtAddress2);
        this.grpCompany.Controls.Add(this.lblAddress2);
        this.grpCompany.Controls.Add(this.txtCompanyDetail2);
        this.grpCompany.Controls.Add(this.lblCompanyDetail2);
        this.grpCompany.Controls.Add(this.txtCik);
        this.grpCompany.Controls.Add(this.txtContactNumber3);
        this.grpCompany.Controls.Add(this.txtCompanyDetail5);
        this.grpCompany.Controls.Add(this.txtCompanyDetail6);
        this.grpCompany.Controls.Add(this.txtContactNumber1);
        this.grpCompany.Controls.Add(this.txtPostalCode);
        this.grpCompany.Controls.Add(this.txtCompanyDetail3);
        this.grpCompany.Controls.Add(this.txtContactNumber2);
        this.grpCompany.Controls.Add(this.txtState);
        this.grpCompany.Controls.Add(this.txtCompanyDetail1);
        this.grpCompany.Controls.Add(this.txtAddress1);
        this.grpCompany.Controls.Add(this.txtCity);
        this.grpCompany.Controls.Add(this.lblCik);
        this.grpCompany.Controls.Add(this.lblCompanyDetail5);
        this.grpCompany.Controls.Add(this.lblCompanyDetail6);
        this.grpCompany.Controls.Add(this.lblContactNumber3);
        this.grpCompany.Controls.Add(this.lblContactNumber2);
        this.grpCompany.Controls.Add(this.lblContactNumber1);
        this.grpCompany.Controls.Add(this.lblCompanyDetail3);
        this.grpCompany.Controls.Add(this.lblState);
        this.grpCompany.Controls.Add(this.lblPostalCode);
        this.grpCompany.Controls.Add(this.lblCity);
        this.grpCompany.Controls.Add(this.lblCompanyDetail1);
        this.grpCompany.Controls.Add(this.lblAddress1);
        this.grpCompany.Controls.Add(this.raCompanyCommonName);
        this.grpCompany.Controls.Add(this.lblCompanyName);
        this.grpCompany.FooterImageIndex = -1;
        this.grpCompany.FooterImageKey = string.Empty;
        this.grpCompany.HeaderImageIndex = -1;
        this.grpCompany.HeaderImageKey = string.Empty;
        this.grpCompany.HeaderMargin = new System.Windows.Forms.Padding(0);
        this.grpCompany.HeaderText = StringTable.ku(2103604005);
        this.grpCompany.Location = new System.Drawing.Point(3, 28);
        this.grpCompany.Name = StringTable.ku(2103603970);
        this.grpCompany.Padding = new System.Windows.Forms.Padding(2, 18, 2, 2);
        this.grpCompany.RootElement.Padding = new System.Windows.Forms.Padding(2, 18, 2, 2);
        this.grpCompany.Size = new System.Drawing.Size(442, 495);
        this.grpCompany.TabIndex = 2;
        this.grpCompany.Text = StringTable.ku(2103604005);
        // 
        // txtCompanyDetail8
        // 
        this.txtCompanyDetail8.Location = new System.Drawing.Point(136, 417);
        this.txtCompanyDetail8.Name = StringTable.ku(2103681021);
        this.txtCompanyDetail8.Size = new System.Drawing.Size(299, 20);
        this.txtCompanyDetail8.TabIndex = 28;
        this.txtCompanyDetail8.TabStop = false;
        // 
        // lblCompanyDetail8
        // 
        this.lblCompanyDetail8.Location = new System.Drawing.Point(9, 419);
        this.lblCompanyDetail8.Name = StringTable.ku(2103680972);
        this.lblCompanyDetail8.Size = new System.Drawing.Size(104, 18);
        this.lblCompanyDetail8.TabIndex = 27;
        this.lblCompanyDetail8.Text = StringTable.ku(2103680547);
        // 
        // txtCompanyDetail7
        // 
        this.txtCompanyDetail7.Location = new System.Drawing.Point(136, 391);
        this.txtCompanyDetail7.Name = StringTable.ku(2103680571);
        this.txtCompanyDetail7.Size = new System.Drawing.Size(299, 20);
        this.txtCompanyDetail7.TabIndex = 26;
        this.txtCompanyDetail7.TabStop = false;
        // 
        // lblCompanyDetail7
        // 
        this.lblCompanyDetail7.Location = new System.Drawing.Point(9, 393);
        this.lblCompanyDetail7.Name = StringTable.ku(2103680523);
        this.lblCompanyDetail7.Size = new System.Drawing.Size(51, 18);
        this.lblCompanyDetail7.TabIndex = 25;
        this.lblCompanyDetail7.Text = StringTable.ku(2103680538);
        // 
        // txtCompanyDetail4
        // 
        this.txtCompanyDetail4.Location = new System.Drawing.Point(313, 313);
        this.txtCompanyDetail4.Name = StringTable.ku(2103680617);
        this.txtCompanyDetail4.Size = new System.Drawing.Size(123, 20);
        this.txtCompanyDetail4.TabIndex = 10;
        this.txtCompanyDetail4.TabStop = false;
        // 
        // lblCompanyDetail4
        // 
        this.lblCompanyDetail4.Location = new System.Drawing.Point(257, 315);
        this.lblCompanyDetail4.Name = StringTable.ku(2103680633);
        this.lblCompanyDetail4.Size = new System.Drawing.Size(53, 18);
        this.lblCompanyDetail4.TabIndex = 9;
        this.lblCompanyDetail4.Text = StringTable.ku(2103680584);
        // 
        // txtAddress5
        // 
        this.txtAddress5.Location = new System.Drawing.Point(137, 208);
        this.txtAddress5.Name = StringTable.ku(2103680600);
        this.txtAddress5.Size = new System.Drawing.Size(299, 20);
        this.txtAddress5.TabIndex = 24;
        this.txtAddress5.TabStop = false;
        // 
        // lblAddress5
        // 
        this.lblAddress5.Location = new System.Drawing.Point(10, 210);
        this.lblAddress5.Name = StringTable.ku(2103680686);
        this.lblAddress5.Size = new System.Drawing.Size(61, 18);
        this.lblAddress5.TabIndex = 23;
        this.lblAddress5.Text = StringTable.ku(2103680701);
        // 
        // txtAddress4
        // 
        this.txtAddress4.Location = new System.Drawing.Point(136, 182);
        this.txtAddress4.Name = StringTable.ku(2103680659);
        this.txtAddress4.Size = new System.Drawing.Size(299, 20);
        this.txtAddress4.TabIndex = 22;
        this.txtAddress4.TabStop = false;
        // 
        // lblAddress4
        // 
        this.lblAddress4.Location = new System.Drawing.Point(9, 184);
        this.lblAddress4.Name = StringTable.ku(2103680737);
        this.lblAddress4.Size = new System.Drawing.Size(61, 18);
        this.lblAddress4.TabIndex = 21;
        this.lblAddress4.Text = StringTable.ku(2103680752);
        // 
        // txtAddress3
        // 
        this.txtAddress3.Location = new System.Drawing.Point(136, 156);
        this.txtAddress3.Name = StringTable.ku(2103680710);
        this.txtAddress3.Size = new System.Drawing.Size(299, 20);
        this.txtAddress3.TabIndex = 20;
        this.txtAddress3.TabStop = false;
        // 
        // lblAddress3
        // 
        this.lblAddress3.Location = new System.Drawing.Point(9, 158);
        this.lblAddress3.Name = StringTable.ku(2103606347);
        this.lblAddress3.Size = new System.Drawing.Size(61, 18);
        this.lblAddress3.TabIndex = 19;
        this.lblAddress3.Text = StringTable.ku(2103680724);
        // 
        // txtAddress2
        // 
        this.txtAddress2.Location = new System.Drawing.Point(136, 130);
        this.txtAddress2.Name = StringTable.ku(2103679274);
        this.txtAddress2.Size = new System.Drawing.Size(299, 20);
        this.txtAddress2.TabIndex = 18;
        this.txtAddress2.TabStop = false;
        // 
        // lblAddress2
        // 
        this.lblAddress2.Location = new System.Drawing.Point(9, 132);
        this.lblAddress2.Name = StringTable.ku(2103606301);
        this.lblAddress2.Size = new System.Drawing.Size(61, 18);
        this.lblAddress2.TabIndex = 17;
        this.lblAddress2.Text = StringTable.ku(2103679288);
        // 
        // txtCompanyDetail2
        // 
        this.txtCompanyDetail2.Location = new System.Drawing.Point(136, 78);
        this.txtCompanyDetail2.Name = StringTable.ku(2103679246);
        this.txtCompanyDetail2.Size = new System.Drawing.Size(299, 20);
        this.txtCompanyDetail2.TabIndex = 15;
        this.txtCompanyDetail2.TabStop = false;
        // 
        // lblCompanyDetail2
        // 
        this.lblCompanyDetail2.Location = new System.Drawing.Point(9, 80);
        this.lblCompanyDetail2.Name = StringTable.ku(2103606335);
        this.lblCompanyDetail2.Size = new System.Drawing.Size(97, 18);
        this.lblCompanyDetail2.TabIndex = 16;
        this.lblCompanyDetail2.Text = StringTable.ku(2103679261);
        // 
        // txtCik
        // 
        this.txtCik.Location = new System.Drawing.Point(136, 443);
        this.txtCik.Name = StringTable.ku(2103679348);
        this.txtCik.Size = new System.Drawing.Size(123, 20);
        this.txtCik.TabIndex = 12;
        this.txtCik.TabStop = false;
        // 
        // txtContactNumber3
        // 
        this.txtContactNumber3.Location = new System.Drawing.Point(136, 339);
        this.txtContactNumber3.Name = StringTable.ku(2103604087);
        this.txtContactNumber3.Size = new System.Drawing.Size(115, 20);
        this.txtContactNumber3.TabIndex = 9;
        this.txtContactNumber3.TabStop = false;
        // 
        // txtCompanyDetail5
        // 
        this.txtCompanyDetail5.Location = new System.Drawing.Point(313, 339);
        this.txtCompanyDetail5.Name = StringTable.ku(2103604039);
        this.txtCompanyDetail5.Size = new System.Drawing.Size(123, 20);
        this.txtCompanyDetail5.TabIndex = 10;
        this.txtCompanyDetail5.TabStop = false;
        // 
        // txtCompanyDetail6
        // 
        this.txtCompanyDetail6.Location = new System.Drawing.Point(136, 365);
        this.txtCompanyDetail6.Name = StringTable.ku(2103679301);
        this.txtCompanyDetail6.Size = new System.Drawing.Size(299, 20);
        this.txtCompanyDetail6.TabIndex = 11;
        this.txtCompanyDetail6.TabStop = false;
        // 
        // txtContactNumber1
        // 
        this.txtContactNumber1.Location = new System.Drawing.Point(313, 287);
        this.txtContactNumber1.Name = StringTable.ku(2103604131);
        this.txtContactNumber1.Size = new System.Drawing.Size(123, 20);
        this.txtContactNumber1.TabIndex = 8;
        this.txtContactNumber1.TabStop = false;
        // 
        // txtPostalCode
        // 
        this.txtPostalCode.Location = new System.Drawing.Point(136, 261);
        this.txtPostalCode.Name = StringTable.ku(2103604147);
        this.txtPostalCode.Size = new System.Drawing.Size(115, 20);
        this.txtPostalCode.TabIndex = 5;
        this.txtPostalCode.TabStop = false;
        // 
        // txtCompanyDetail3
        // 
        this.txtCompanyDetail3.Location = new System.Drawing.Point(136, 287);
        this.txtCompanyDetail3.Name = StringTable.ku(2103604098);
        this.txtCompanyDetail3.Size = new System.Drawing.Size(115, 20);
        this.txtCompanyDetail3.TabIndex = 6;
        this.txtCompanyDetail3.TabStop = false;
        // 
        // txtContactNumber2
        // 
        this.txtContactNumber2.Location = new System.Drawing.Point(136, 313);
        this.txtContactNumber2.Name = StringTable.ku(2103604109);
        this.txtContactNumber2.Size = new System.Drawing.Size(115, 20);
        this.txtContactNumber2.TabIndex = 7;
        this.txtContactNumber2.TabStop = false;
        // 
        // txtState
        // 
        this.txtState.Location = new System.Drawing.Point(313, 234);
        this.txtState.Name = StringTable.ku(2103604125);
        this.txtState.Size = new System.Drawing.Size(123, 20);
        this.txtState.TabIndex = 4;
        this.txtState.TabStop = false;
        // 
        // txtCompanyDetail1
        // 
        this.txtCompanyDetail1.Location = new System.Drawing.Point(136, 52);
        this.txtCompanyDetail1.Name = StringTable.ku(2103604206);
        this.txtCompanyDetail1.Size = new System.Drawing.Size(299, 20);
        this.txtCompanyDetail1.TabIndex = 1;
        this.txtCompanyDetail1.TabStop = false;
        // 
        // txtAddress1
        // 
        this.txtAddress1.Location = new System.Drawing.Point(136, 104);
        this.txtAddress1.Name = StringTable.ku(2103679317);
        this.txtAddress1.Size = new System.Drawing.Size(299, 20);
        this.txtAddress1.TabIndex = 2;
        this.txtAddress1.TabStop = false;
        // 
        // txtCity
        // 
        this.txtCity.Location = new System.Drawing.Point(136, 234);
        this.txtCity.Name = StringTable.ku(2103604173);
        this.txtCity.Size = new System.Drawing.Size(115, 20);
        this.txtCity.TabIndex = 3;
        this.txtCity.TabStop = false;
        // 
        // lblCik
        // 
        this.lblCik.Font = new System.Drawing.Font(StringTable.ku(2103602644), 8.25F, System.Drawing.FontStyle.Bold);
        this.lblCik.Location = new System.Drawing.Point(9, 445);
        this.lblCik.Name = StringTable.ku(2103604191);
        this.lblCik.Size = new System.Drawing.Size(49, 18);
        this.lblCik.TabIndex = 14;
        this.lblCik.Text = StringTable.ku(2103679403);
        // 
        // lblNote
        // 
        this.lblNote.ForeColor = System.Drawing.Color.Red;
        this.lblNote.Location = new System.Drawing.Point(10, 469);
        this.lblNote.Name = StringTable.ku(2103603719);
        this.lblNote.RootElement.ForeColor = System.Drawing.Color.Red;
        this.lblNote.Size = new System.Drawing.Size(340, 18);
        this.lblNote.TabIndex = 13;
        this.lblNote.Text = StringTable.ku(2103679412);
        // 
        // lblCompanyDetail5
        // 
        this.lblCompanyDetail5.Location = new System.Drawing.Point(257, 341);
        this.lblCompanyDetail5.Name = StringTable.ku(2103603817);
        this.lblCompanyDetail5.Size = new System.Drawing.Size(28, 18);
        this.lblCompanyDetail5.TabIndex = 12;
        this.lblCompanyDetail5.Text = StringTable.ku(2103603832);
        // 
        // lblCompanyDetail6
        // 
        this.lblCompanyDetail6.Location = new System.Drawing.Point(9, 367);
        this.lblCompanyDetail6.Name = StringTable.ku(2103603780);
        this.lblCompanyDetail6.Size = new System.Drawing.Size(51, 18);
        this.lblCompanyDetail6.TabIndex = 11;
        this.lblCompanyDetail6.Text = StringTable.ku(2103679426);
        // 
        // lblContactNumber3
        // 
        this.lblContactNumber3.Location = new System.Drawing.Point(9, 341);
        this.lblContactNumber3.Name = StringTable.ku(2103603877);
        this.lblContactNumber3.Size = new System.Drawing.Size(47, 18);
        this.lblContactNumber3.TabIndex = 10;
        this.lblContactNumber3.Text = StringTable.ku(2103603892);
        // 
        // lblContactNumber2
        // 
        this.lblContactNumber2.Location = new System.Drawing.Point(9, 315);
        this.lblContactNumber2.Name = StringTable.ku(2103603845);
        this.lblContactNumber2.Size = new System.Drawing.Size(53, 18);
        this.lblContactNumber2.TabIndex = 9;
        this.lblContactNumber2.Text = StringTable.ku(2103603861);
        // 
        // lblContactNumber1
        // 
        this.lblContactNumber1.Location = new System.Drawing.Point(257, 289);
        this.lblContactNumber1.Name = StringTable.ku(2103603941);
        this.lblContactNumber1.Size = new System.Drawing.Size(53, 18);
        this.lblContactNumber1.TabIndex = 8;
        this.lblContactNumber1.Text = StringTable.ku(2103603957);
        // 
        // lblCompanyDetail3
        // 
        this.lblCompanyDetail3.Location = new System.Drawing.Point(10, 289);
        this.lblCompanyDetail3.Name = StringTable.ku(2103603909);
        this.lblCompanyDetail3.Size = new System.Drawing.Size(61, 18);
        this.lblCompanyDetail3.TabIndex = 7;
        this.lblCompanyDetail3.Text = StringTable.ku(2103603925);
        // 
        // lblState
        // 
        this.lblState.Location = new System.Drawing.Point(257, 236);
        this.lblState.Name = StringTable.ku(2103601967);
        this.lblState.Size = new System.Drawing.Size(37, 18);
        this.lblState.TabIndex = 6;
        this.lblState.Text = StringTable.ku(2103606564);
        // 
        // lblPostalCode
        // 
        this.lblPostalCode.Location = new System.Drawing.Point(9, 263);
        this.lblPostalCode.Name = StringTable.ku(2103606582);
        this.lblPostalCode.Size = new System.Drawing.Size(46, 18);
        this.lblPostalCode.TabIndex = 5;
        this.lblPostalCode.Text = StringTable.ku(2103606534);
        // 
        // lblCity
        // 
        this.lblCity.Location = new System.Drawing.Point(9, 236);
        this.lblCity.Name = StringTable.ku(2103606544);
        this.lblCity.Size = new System.Drawing.Size(31, 18);
        this.lblCity.TabIndex = 4;
        this.lblCity.Text = StringTable.ku(2103606624);
        // 
        // lblCompanyDetail1
        // 
        this.lblCompanyDetail1.Location = new System.Drawing.Point(9, 54);
        this.lblCompanyDetail1.Name = StringTable.ku(2103602032);
        this.lblCompanyDetail1.Size = new System.Drawing.Size(97, 18);
        this.lblCompanyDetail1.TabIndex = 3;
        this.lblCompanyDetail1.Text = StringTable.ku(2103679441);
        // 
        // lblAddress1
        // 
        this.lblAddress1.Location = new System.Drawing.Point(9, 106);
        this.lblAddress1.Name = StringTable.ku(2103600956);
        this.lblAddress1.Size = new System.Drawing.Size(61, 18);
        this.lblAddress1.TabIndex = 2;
        this.lblAddress1.Text = StringTable.ku(2103679016);
        // 
        // raCompanyCommonName
        // 
        this.raCompanyCommonName.Location = new System.Drawing.Point(136, 26);
        this.raCompanyCommonName.Name = StringTable.ku(2103606612);
        this.raCompanyCommonName.Size = new System.Drawing.Size(299, 20);
        this.raCompanyCommonName.TabIndex = 0;
        this.raCompanyCommonName.TabStop = false;
        // 
        // lblCompanyName
        // 
        this.lblCompanyName.Location = new System.Drawing.Point(9, 28);
        this.lblCompanyName.Name = StringTable.ku(2103600923);
        this.lblCompanyName.Size = new System.Drawing.Size(92, 18);
        this.lblCompanyName.TabIndex = 0;
        this.lblCompanyName.Text = StringTable.ku(2103606699);
        // 
        // pnlMailing
        // 
        this.pnlMailing.Controls.Add(this.cbIsHTML);
        this.pnlMailing.Controls.Add(this.lblMailingTitle);
        this.pnlMailing.Controls.Add(this.pnlButtons);
        this.pnlMailing.Controls.Add(this.grpMailing);
        this.pnlMailing.Location = new System.Drawing.Point(454, 0);
        this.pnlMailing.Name = StringTable.ku(2103626466);
        this.pnlMailing.Size = new System.Drawing.Size(468, 560);
        this.pnlMailing.TabIndex = 1;
        // 
        // cbIsHTML
        // 
        this.cbIsHTML.AutoSize = true;
        this.cbIsHTML.Checked = true;
        this.cbIsHTML.CheckState = System.Windows.Forms.CheckState.Checked;
        this.cbIsHTML.Location = new System.Drawing.Point(13, 32);
        this.cbIsHTML.Name = StringTable.ku(2103679038);
        this.cbIsHTML.Size = new System.Drawing.Size(273, 17);
        this.cbIsHTML.TabIndex = 8;
        this.cbIsHTML.Text = StringTable.ku(2103678993);
        this.cbIsHTML.UseVisualStyleBackColor = true;
        this.cbIsHTML.CheckedChanged += new System.EventHandler(this.cbIsHTML_CheckedChanged);
        // 
        // lblMailingTitle
        // 
        this.lblMailingTitle.AutoSize = true;
        this.lblMailingTitle.Font = new System.Drawing.Font(StringTable.ku(2103603341), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblMailingTitle.Location = new System.Drawing.Point(10, 12);
        this.lblMailingTitle.Name = StringTable.ku(2103638988);
        this.lblMailingTitle.Size = new System.Drawing.Size(84, 13);
        this.lblMailingTitle.TabIndex = 7;
        this.lblMailingTitle.Text = StringTable.ku(2103679051);
        this.lblMailingTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.lblMailingTitle.Visible = false;
        // 
        // pnlButtons
        // 
        this.pnlButtons.Controls.Add(this.btnCancel);
        this.pnlButtons.Controls.Add(this.btnOk);
        this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.pnlButtons.Location = new System.Drawing.Point(0, 525);
        this.pnlButtons.Name = StringTable.ku(2103624538);
        this.pnlButtons.Size = new System.Drawing.Size(468, 35);
        this.pnlButtons.TabIndex = 4;
        // 
        // btnCancel
        // 
        this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnCancel.Location = new System.Drawing.Point(392, 6);
        this.btnCancel.Name = StringTable.ku(2103601697);
        this.btnCancel.Size = new System.Drawing.Size(69, 24);
        this.btnCancel.TabIndex = 1;
        this.btnCancel.Text = StringTable.ku(2103601713);
        this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
        // 
        // btnOk
        // 
        this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnOk.Location = new System.Drawing.Point(317, 6);
        this.btnOk.Name = StringTable.ku(2103679069);
        this.btnOk.Size = new System.Drawing.Size(69, 24);
        this.btnOk.TabIndex = 0;
        this.btnOk.Text = StringTable.ku(2103592127);
        this.btnOk.Click += new System.EventHandler(this.BtnOk_Click);
        // 
        // grpMailing
        // 
        this.grpMailing.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.grpMailing.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.grpMailing.Controls.Add(this.txtMailingAddress5);
        this.grpMailing.Controls.Add(this.lblMailingAddress5);
        this.grpMailing.Controls.Add(this.txtMailingAddress4);
        this.grpMailing.Controls.Add(this.lblMailingAddress4);
        this.grpMailing.Controls.Add(this.txtMailingAddress3);
        this.grpMailing.Controls.Add(this.lblMailingAddress3);
        this.grpMailing.Controls.Add(this.txtMailingAddress2);
        this.grpMailing.Controls.Add(this.lblMailingAddress2);
        this.grpMailing.Controls.Add(this.txtMailingPostalCode);
        this.grpMailing.Controls.Add(this.txtMailingState);
        this.grpMailing.Controls.Add(this.txtMailingAddress1);
        this.grpMailing.Controls.Add(this.txtMailingCity);
        this.grpMailing.Controls.Add(this.lblMailingNote);
        this.grpMailing.Controls.Add(this.lblMailingState);
        this.grpMailing.Controls.Add(this.lblMailingPostalCode);
        this.grpMailing.Controls.Add(this.lblMailingCity);
        this.grpMailing.Controls.Add(this.lblMailingAddress1);
        this.grpMailing.Controls.Add(this.txtMailingName);
        this.grpMailing.Controls.Add(this.lblMailingName);
        this.grpMailing.Enabled = false;
        this.grpMailing.FooterImageIndex = -1;
        this.grpMailing.FooterImageKey = string.Empty;
        this.grpMailing.HeaderImageIndex = -1;
        this.grpMailing.HeaderImageKey = string.Empty;
        this.grpMailing.HeaderMargin = new System.Windows.Forms.Padding(0);
        this.grpMailing.HeaderText = StringTable.ku(2103679149);
        this.grpMailing.Location = new System.Drawing.Point(6, 52);
        this.grpMailing.Name = StringTable.ku(2103679114);
        this.grpMailing.Padding = new System.Windows.Forms.Padding(2, 18, 2, 2);
        this.grpMailing.RootElement.Padding = new System.Windows.Forms.Padding(2, 18, 2, 2);
        this.grpMailing.Size = new System.Drawing.Size(455, 471);
        this.grpMailing.TabIndex = 2;
        this.grpMailing.Text = StringTable.ku(2103679149);
        // 
        // txtMailingAddress5
        // 
        this.txtMailingAddress5.Location = new System.Drawing.Point(137, 156);
        this.txtMailingAddress5.Name = StringTable.ku(2103679129);
        this.txtMailingAddress5.Size = new System.Drawing.Size(299, 20);
        this.txtMailingAddress5.TabIndex = 24;
        this.txtMailingAddress5.TabStop = false;
        // 
        // lblMailingAddress5
        // 
        this.lblMailingAddress5.Location = new System.Drawing.Point(10, 158);
        this.lblMailingAddress5.Name = StringTable.ku(2103679223);
        this.lblMailingAddress5.Size = new System.Drawing.Size(61, 18);
        this.lblMailingAddress5.TabIndex = 23;
        this.lblMailingAddress5.Text = StringTable.ku(2103680701);
        // 
        // txtMailingAddress4
        // 
        this.txtMailingAddress4.Location = new System.Drawing.Point(136, 130);
        this.txtMailingAddress4.Name = StringTable.ku(2103679174);
        this.txtMailingAddress4.Size = new System.Drawing.Size(299, 20);
        this.txtMailingAddress4.TabIndex = 22;
        this.txtMailingAddress4.TabStop = false;
        // 
        // lblMailingAddress4
        // 
        this.lblMailingAddress4.Location = new System.Drawing.Point(9, 132);
        this.lblMailingAddress4.Name = StringTable.ku(2103679196);
        this.lblMailingAddress4.Size = new System.Drawing.Size(61, 18);
        this.lblMailingAddress4.TabIndex = 21;
        this.lblMailingAddress4.Text = StringTable.ku(2103680752);
        // 
        // txtMailingAddress3
        // 
        this.txtMailingAddress3.Location = new System.Drawing.Point(136, 104);
        this.txtMailingAddress3.Name = StringTable.ku(2103679795);
        this.txtMailingAddress3.Size = new System.Drawing.Size(299, 20);
        this.txtMailingAddress3.TabIndex = 20;
        this.txtMailingAddress3.TabStop = false;
        // 
        // lblMailingAddress3
        // 
        this.lblMailingAddress3.Location = new System.Drawing.Point(9, 106);
        this.lblMailingAddress3.Name = StringTable.ku(2103679753);
        this.lblMailingAddress3.Size = new System.Drawing.Size(61, 18);
        this.lblMailingAddress3.TabIndex = 19;
        this.lblMailingAddress3.Text = StringTable.ku(2103680724);
        // 
        // txtMailingAddress2
        // 
        this.txtMailingAddress2.Location = new System.Drawing.Point(136, 78);
        this.txtMailingAddress2.Name = StringTable.ku(2103679768);
        this.txtMailingAddress2.Size = new System.Drawing.Size(299, 20);
        this.txtMailingAddress2.TabIndex = 18;
        this.txtMailingAddress2.TabStop = false;
        // 
        // lblMailingAddress2
        // 
        this.lblMailingAddress2.Location = new System.Drawing.Point(9, 80);
        this.lblMailingAddress2.Name = StringTable.ku(2103679862);
        this.lblMailingAddress2.Size = new System.Drawing.Size(61, 18);
        this.lblMailingAddress2.TabIndex = 17;
        this.lblMailingAddress2.Text = StringTable.ku(2103679288);
        // 
        // txtMailingPostalCode
        // 
        this.txtMailingPostalCode.Location = new System.Drawing.Point(136, 234);
        this.txtMailingPostalCode.Name = StringTable.ku(2103679813);
        this.txtMailingPostalCode.Size = new System.Drawing.Size(123, 20);
        this.txtMailingPostalCode.TabIndex = 5;
        this.txtMailingPostalCode.TabStop = false;
        // 
        // txtMailingState
        // 
        this.txtMailingState.Location = new System.Drawing.Point(137, 208);
        this.txtMailingState.Name = StringTable.ku(2103679832);
        this.txtMailingState.Size = new System.Drawing.Size(123, 20);
        this.txtMailingState.TabIndex = 4;
        this.txtMailingState.TabStop = false;
        // 
        // txtMailingAddress1
        // 
        this.txtMailingAddress1.Location = new System.Drawing.Point(136, 52);
        this.txtMailingAddress1.Name = StringTable.ku(2103679921);
        this.txtMailingAddress1.Size = new System.Drawing.Size(299, 20);
        this.txtMailingAddress1.TabIndex = 2;
        this.txtMailingAddress1.TabStop = false;
        // 
        // txtMailingCity
        // 
        this.txtMailingCity.Location = new System.Drawing.Point(136, 182);
        this.txtMailingCity.Name = StringTable.ku(2103679887);
        this.txtMailingCity.Size = new System.Drawing.Size(123, 20);
        this.txtMailingCity.TabIndex = 3;
        this.txtMailingCity.TabStop = false;
        // 
        // lblMailingNote
        // 
        this.lblMailingNote.AutoSize = false;
        this.lblMailingNote.Location = new System.Drawing.Point(136, 260);
        this.lblMailingNote.Name = StringTable.ku(2103679969);
        this.lblMailingNote.Size = new System.Drawing.Size(350, 30);
        this.lblMailingNote.TabIndex = 13;
        this.lblMailingNote.Text = StringTable.ku(2103679984);
        // 
        // lblMailingState
        // 
        this.lblMailingState.Location = new System.Drawing.Point(10, 210);
        this.lblMailingState.Name = StringTable.ku(2103679597);
        this.lblMailingState.Size = new System.Drawing.Size(37, 18);
        this.lblMailingState.TabIndex = 6;
        this.lblMailingState.Text = StringTable.ku(2103606564);
        // 
        // lblMailingPostalCode
        // 
        this.lblMailingPostalCode.Location = new System.Drawing.Point(9, 236);
        this.lblMailingPostalCode.Name = StringTable.ku(2103679612);
        this.lblMailingPostalCode.Size = new System.Drawing.Size(46, 18);
        this.lblMailingPostalCode.TabIndex = 5;
        this.lblMailingPostalCode.Text = StringTable.ku(2103606534);
        // 
        // lblMailingCity
        // 
        this.lblMailingCity.Location = new System.Drawing.Point(9, 184);
        this.lblMailingCity.Name = StringTable.ku(2103679571);
        this.lblMailingCity.Size = new System.Drawing.Size(31, 18);
        this.lblMailingCity.TabIndex = 4;
        this.lblMailingCity.Text = StringTable.ku(2103606624);
        // 
        // lblMailingAddress1
        // 
        this.lblMailingAddress1.Location = new System.Drawing.Point(9, 54);
        this.lblMailingAddress1.Name = StringTable.ku(2103679650);
        this.lblMailingAddress1.Size = new System.Drawing.Size(61, 18);
        this.lblMailingAddress1.TabIndex = 2;
        this.lblMailingAddress1.Text = StringTable.ku(2103679016);
        // 
        // txtMailingName
        // 
        this.txtMailingName.Location = new System.Drawing.Point(136, 26);
        this.txtMailingName.Name = StringTable.ku(2103679665);
        this.txtMailingName.Size = new System.Drawing.Size(299, 20);
        this.txtMailingName.TabIndex = 0;
        this.txtMailingName.TabStop = false;
        // 
        // lblMailingName
        // 
        this.lblMailingName.Location = new System.Drawing.Point(9, 28);
        this.lblMailingName.Name = StringTable.ku(2103679624);
        this.lblMailingName.Size = new System.Drawing.Size(92, 18);
        this.lblMailingName.TabIndex = 0;
        this.lblMailingName.Text = StringTable.ku(2103606699);
        // 
        // RegistrationDetailsForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(924, 564);
        this.Controls.Add(this.pnlMailing);
        this.Controls.Add(this.pnlCompany);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringTable.ku(2103602304))));
        this.Name = StringTable.ku(2103679647);
        this.RootElement.ApplyShapeToControl = true;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = StringTable.ku(2103679730);
        this.ThemeName = StringTable.ku(2103600668);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RegistrationDetailsForm_FormClosing);
        ((System.ComponentModel.ISupportInitialize)(this.pnlCompany)).EndInit();
        this.pnlCompany.ResumeLayout(false);
        this.pnlCompany.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pnlCompanyFooter)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.grpCompany)).EndInit();
        this.grpCompany.ResumeLayout(false);
        this.grpCompany.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.txtCompanyDetail8)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblCompanyDetail8)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtCompanyDetail7)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblCompanyDetail7)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtCompanyDetail4)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblCompanyDetail4)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtAddress5)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblAddress5)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtAddress4)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblAddress4)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtAddress3)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblAddress3)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtAddress2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblAddress2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtCompanyDetail2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblCompanyDetail2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtCik)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtContactNumber3)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtCompanyDetail5)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtCompanyDetail6)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtContactNumber1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtPostalCode)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtCompanyDetail3)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtContactNumber2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtState)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtCompanyDetail1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtAddress1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtCity)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblCik)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblNote)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblCompanyDetail5)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblCompanyDetail6)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblContactNumber3)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblContactNumber2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblContactNumber1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblCompanyDetail3)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblState)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblPostalCode)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblCity)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblCompanyDetail1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblAddress1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.raCompanyCommonName)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblCompanyName)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pnlMailing)).EndInit();
        this.pnlMailing.ResumeLayout(false);
        this.pnlMailing.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pnlButtons)).EndInit();
        this.pnlButtons.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnOk)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.grpMailing)).EndInit();
        this.grpMailing.ResumeLayout(false);
        this.grpMailing.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.txtMailingAddress5)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblMailingAddress5)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtMailingAddress4)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblMailingAddress4)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtMailingAddress3)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblMailingAddress3)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtMailingAddress2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblMailingAddress2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtMailingPostalCode)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtMailingState)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtMailingAddress1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtMailingCity)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblMailingNote)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblMailingState)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblMailingPostalCode)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblMailingCity)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblMailingAddress1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtMailingName)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblMailingName)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);
    }
}
