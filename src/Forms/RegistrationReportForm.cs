/*
 * Shows a declaration dialog whose two radio options get their texts from the low and high limits
 * in AppSettingsStore, with the chosen option's text passed through ValueConverter.bpa and shown
 * in lbluserchoice. Submit opens RegistrationDetailsForm with the input document and this form.
 * SubmitAndPrint posts a request string that NetDataEncrypt1 has processed and runs the reply
 * through NetDataDecrypt1. It then fills the first sheet of a spreadsheet template, prints that
 * sheet to a PDF in the temp folder, and closes the form. A timer opens that PDF three seconds
 * later.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Net;
using System.IO;
using Telerik.WinControls.UI;
using FarPoint.Win.Spread;
using Telerik.WinControls;
using PrjEvnolixIXBRLRegDLL;

public sealed partial class RegistrationReportForm : RadForm
{
    /// <summary>
    /// Passed unchanged to RegistrationDetailsForm when the declaration is submitted.
    /// </summary>
    XmlDocument inputDoc;

    string strLogin = string.Empty;
    string strCompanyType = string.Empty;
    string strReport = string.Empty;
    string strFilePath = string.Empty;

    /// <summary>
    /// Reused for the single POST that SubmitAndPrint sends.
    /// </summary>
    WebClient httpRpqst = new WebClient();
    bool IsBankingCompany;
    /// <summary>
    /// Set by SubmitAndPrint and read later by myTimer_Tick, so the timer opens the file that was
    /// just printed.
    /// </summary>
    string strPDFFilePath = string.Empty;
    private System.ComponentModel.IContainer components;
    private RadGroupBox radgbSelectPage;
    private RadLabel lbCashFlow;
    private RadLabel lbCondsolited;
    private RadioButton rdconsolidated;
    private RadioButton rdstandAlone;
    private RadLabel radlblStep2;
    private RadLabel lbluserchoice;
    private RadLabel radLabel2;
    private RadButton radbtnSubCancel;
    private RadButton radbtnSubmitDeclaration;
    private RadPanel radpnlSign;
    private RadLabel radlblDeclarationText;
    private RadPanel panel1;
    private RadLabel radlbluserCompanyName;
    private RadLabel radlblstrCompanyName;
    private RadLabel radLabel3;
    
    public RegistrationReportForm(string strLogin, string strCompanyType, string CompanyName, string strFileName, XmlDocument docFile)
    {
        this.strLogin = strLogin;
        // Upper-casing lets the later comparisons against upper-case type names match any casing;
        // a null company type throws here.
        this.strCompanyType = strCompanyType.ToUpper();
        this.strFilePath = strFileName;
        this.strReport=CompanyName;
        this.inputDoc = docFile;
        InitializeComponent();

        // Replaces the radio texts set in InitializeComponent, so the limits are what the label
        // shows and what the handlers convert.
        rdconsolidated.Text = AppSettingsStore.GetHighLimit().ToString();
        rdstandAlone.Text = AppSettingsStore.GetLowLimit().ToString();

        rdstandAlone.Checked = true;

        // rdstandAlone is already checked by InitializeComponent, so setting Checked again raises
        // no CheckedChanged; this direct call is what fills lbluserchoice on first display.
        rdstandAlone_CheckedChanged_1(rdstandAlone, new EventArgs());

        // Only these two upper-cased types count as banking, which later decides which note rows
        // of the PDF are shown.
        IsBankingCompany = this.strCompanyType == ("CAPITALMARKETSANDBANKING") || this.strCompanyType == ("INVESTMENTANDFINANCIALSERVICES");

        // The file path goes into radlblstrCompanyName and the company name into
        // radlbluserCompanyName.
        radlblstrCompanyName.Text = strFilePath;
        radlbluserCompanyName.Text = strReport;

    }


    private void Declaration_Load(object sender, EventArgs e)
    {
    }

    private void radbtnSubmitDeclaration_Click(object sender, EventArgs e)
    {
        // ShowDialog blocks until the details form closes.
        RegistrationDetailsForm detailsForm = new RegistrationDetailsForm(this.inputDoc, this);
        detailsForm.ShowDialog();
    }

    private void rdconsolidated_CheckedChanged(object sender, EventArgs e)
    {
        // Shows the converted high limit; the handler does not check whether the button is being
        // checked or unchecked.
        lbluserchoice.Text =ValueConverter.bpa(this.rdconsolidated.Text).ToString();
    }

    private void rdstandAlone_CheckedChanged_1(object sender, EventArgs e)
    {
        this.lbluserchoice.Text =ValueConverter.bpa(this.rdstandAlone.Text).ToString();
    }

    /// <summary>
    /// Sends the declaration details to the registration server and prints
    /// the filled-in declaration form to a PDF file.
    /// </summary>
    public void SubmitAndPrint(string strUserName, string strUserDesignation, string strUserCompany)
    {
        // Any failure in the request, the spreadsheet or printing is shown through
        // Notifier.ShowError, and the form then stays open because Close is skipped.
        try
        {
            string strRequestData = string.Empty;
            string strReqDataKey = string.Empty;
            string strResponseDate = string.Empty;

            PrjEvnolixIXBRLRegDLL.ClsEvnolixRegClass clsEvnolixRegClass = new PrjEvnolixIXBRLRegDLL.ClsEvnolixRegClass();

            // The last piece of the request depends on whether Standalone is checked.
            strRequestData = StringTable.ku(2103636907) +
                                  AppSettingsStore.GetEditionName() + 
                                  StringTable.ku(2103636916) +
                                  AppSettingsStore.SearchText + 
                                  StringTable.ku(2103636870) +
                                  AppSettingsStore.GetUpdateUrl()
                                + StringTable.ku(2103636964) + (
                                rdstandAlone.Checked == true ?
                                StringTable.ku(2103636934) : StringTable.ku(2103636982));

            strReqDataKey = "<request-data-key>";

            // The request body is the NetDataEncrypt1 result passed through ValueConverter.bpf,
            // posted to a host built from RegistrySubKey.
            strResponseDate = httpRpqst.UploadString(new Uri("http://" + AppSettingsStore.RegistrySubKey + StringTable.ku(2103636949)),
                                "POST", ValueConverter.bpf(clsEvnolixRegClass.NetDataEncrypt1(ref strRequestData, ref strReqDataKey)));


            // The reply goes through NetDataDecrypt1 using the same key variable as the request.
            strResponseDate = ValueConverter.bpf(clsEvnolixRegClass.NetDataDecrypt1(ref strResponseDate, ref strReqDataKey));



            FpSpread fpsExcel = new FpSpread();
            fpsExcel.OpenExcel(AppSettingsStore.GetAppFolderPath());

            // Base offsets for the template cells; for example, nRow + 2 and nColumn + 1 address
            // Cells[5, 3].
            int nRow = 3;
            int nColumn = 2;

            // If the workbook has no sheets, nothing is filled or printed, but the form still
            // closes.
            if (fpsExcel.Sheets.Count > 0)
            {
                SheetView fpSheet = fpsExcel.Sheets[0];


                fpSheet.Cells[nRow + 2, nColumn + 1].Value = DateTime.Now.ToString("MM/dd/yyyy [dddd] hh:mm:ss tt");

                fpSheet.Cells[nRow + 2, nColumn + 5].Value = "Authorised Representative of " + AppSettingsStore.SearchText;
                fpSheet.Cells[nRow + 5, nColumn + 1].Value = strReport;
                fpSheet.Cells[26, 6].Value = strReport;
                fpSheet.Cells[nRow + 5, nColumn + 1].Value = strReport;

                // Writes "Consolidated" only when rdconsolidated is checked, otherwise
                // "Standalone".
                fpSheet.Cells[nRow + 11, nColumn + 6].Value = rdconsolidated.Checked ?
                                                                "Consolidated" : "Standalone";

                fpSheet.Cells[nRow + 12, nColumn + 6].Value = ValueConverter.bpa(lbluserchoice.Text);
                fpSheet.Cells[25, 8].Value = strUserCompany;

                fpSheet.Cells[nRow + 26, nColumn + 2].Value = strUserName;
                fpSheet.Cells[nRow + 27, nColumn + 2].Value = strUserDesignation;

                fpSheet.Cells[46, 4].Value = strReport;
                fpSheet.Cells[47, 4].Value = strFilePath;
                // Non-banking companies get a note in row 35, and rows 36 through 43 are hidden
                // because IsBankingCompany is false in this branch.
                if (!IsBankingCompany)
                {
                    fpSheet.Cells[35, 3].Value = "Note: DECLARATION FORM PAGE III CONTAINS ONLY PROFIT&LOSS AND FINANCIAL POSITION";
                    for (int i = 36; i <= 43; i++)
                    {
                        fpSheet.Rows[i].Visible = IsBankingCompany;
                    }
                }
                else if (strCompanyType == "CAPITALMARKETSANDBANKING")
                {
                    fpSheet.Cells[39, 4].Value = "Application of International Accounting Standards.";
                    fpSheet.Cells[40, 4].Value = "Nature of business.";
                    fpSheet.Cells[41, 4].Value ="Basis of accounting and accounting principles.";
                    fpSheet.Cells[42, 4].Value = "Significant accounting policies.";
                }
                else if (strCompanyType == "INVESTMENTANDFINANCIALSERVICES")
                {
                    fpSheet.Rows[43].Visible = false;
                    fpSheet.Cells[39, 4].Value = "Application of IFRS/FAS/FRS..";
                    fpSheet.Cells[40, 4].Value = "Summary of significant accounting policies.";
                    fpSheet.Cells[41, 4].Value ="Valuation and revaluation of assets.";
                    fpSheet.Cells[42, 4].Value = "Assessment of applicable tax.";
                }

                // Prints the bare sheet straight to a PDF file, with no headers, grid, border or
                // print dialog.
                FarPoint.Win.Spread.PrintInfo printInfo = new FarPoint.Win.Spread.PrintInfo();

                printInfo.ShowRowHeader = FarPoint.Win.Spread.PrintHeader.Hide;
                printInfo.ShowColumnHeader = FarPoint.Win.Spread.PrintHeader.Hide;

                printInfo.ShowGrid = false;
                printInfo.ShowShadows = false;
                printInfo.ShowBorder = false;


                printInfo.PrintToPdf = true;
                printInfo.ShowPrintDialog = false;




                strPDFFilePath = Path.GetTempPath() + @"DeclarationRequest" + DateTime.Now.ToString("dd_mm_yyy_HH_mm_ss") + ".pdf";


                printInfo.PdfFileName = strPDFFilePath;

                fpsExcel.Sheets[0].PrintInfo = printInfo;

                fpsExcel.PrintSheet(fpsExcel.Sheets[0]);

                // Opening the PDF is delayed three seconds so that it runs after PrintSheet has
                // returned and the form has closed.
                Timer time = new Timer();
                time.Interval = 3000;
                time.Tick += myTimer_Tick;
                time.Start();



            }

            // Reached only when every earlier step succeeded.
            this.Close();
        }
        catch (Exception ex)
        {
            Notifier.ShowError(ex);
        }
    }

 
    /// <summary>
    /// Stopping the timer first makes the tick run once, so the PDF opens only one time.
    /// </summary>
    private void myTimer_Tick(object sender, EventArgs e)
    {
        (sender as Timer).Stop();

        Notifier.OpenDocument(strPDFFilePath, false);
    }


    private void btnCancel_Click(object sender, EventArgs e)
    {
        // The button is also the form's CancelButton, so Escape runs this too.
        this.Close();
    }

    private void radpnlSign_Paint_1(object sender, PaintEventArgs e)
    {

    }

    protected override void Dispose(bool disposing)
    {
        // Frees the designer's component container only on an explicit dispose, never from a
        // finalizer.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

}
