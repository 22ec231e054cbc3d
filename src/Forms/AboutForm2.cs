/*
 * Shows a license and credits dialog built on a Telerik RadForm. InitializeComponents builds a
 * panel that fills the form, holding a three-column table of labels and links, with a separate
 * bottom panel for the OK button. Each link opens an HTML file from the About folder under the
 * application's startup directory. The two GPL links go through Process.Start inside a try/catch
 * that reports errors with Notifier.ShowException. The other links hand the path to
 * Notifier.OpenDocument with false and catch nothing themselves. OK closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using Telerik.WinControls.Primitives;

/// <summary>
/// Sealed, so the event handlers and InitializeComponents can stay private with no subclass relying
/// on them.
/// </summary>
public sealed class AboutForm2 : RadForm
{
    /// <summary>
    /// Every control field stays null until InitializeComponents returns, so nothing may use them
    /// before this call.
    /// </summary>
    public AboutForm2()
    {
        InitializeComponents();

        // The value is read and discarded, so only work done inside the IsTrial getter has any
        // effect here.
        _ = AppSettingsStore.IsTrial;
    }

    /// <summary>
    /// Handles RadButton2.Click; Close ends the form whether it was opened with Show or ShowDialog.
    /// </summary>
    private void OnOkClick(object sender, EventArgs e)
    {
        Close();
    }
    /// <summary>
    /// Wired to LinkLabel1 ("more info (v2)"). Process.Start on a file path hands the file to the
    /// shell's associated program. The forward slash is appended directly to StartupPath; with a
    /// StartupPath of C:\App the path becomes C:\App/About/gnu-gpl-v2.0-standalone.html, which
    /// Windows accepts. A missing file or a missing file association raises an exception, which is
    /// shown through Notifier.ShowException, so the dialog stays open.
    /// </summary>
    private void OpenGplLicense(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            System.Diagnostics.Process.Start(Application.StartupPath + "/About/gnu-gpl-v2.0-standalone.html");
        }
        catch (Exception ex)
        {
            Notifier.ShowException(ex);
        }
    }

    /// <summary>
    /// Wired to LinkLabel5 in column 2, row 1; uses the same start-and-catch pattern as
    /// OpenGplLicense, but for gpl-faq.html.
    /// </summary>
    private void OpenGplFaq(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            System.Diagnostics.Process.Start(Application.StartupPath + "/About/gpl-faq.html");
        }
        catch (Exception ex)
        {
            Notifier.ShowException(ex);
        }
    }

    /// <summary>
    /// Wired to LinkLabel4. There is no local try/catch, so any handling of a missing file is left
    /// to Notifier.OpenDocument. LinkLabel2 opens the same path through its own lambda.
    /// </summary>
    private void OpenJxlLicense(object sender, LinkLabelLinkClickedEventArgs e)
    {
        Notifier.OpenDocument(Application.StartupPath + "/About/jxl.htm", false);
    }

    /// <summary>
    /// Wired to LinkLabel3 ("pdf file"). LinkLabel6 opens the same openssl-license.html through a
    /// lambda instead of this method.
    /// </summary>
    private void OpenThirdPartyLicense(object sender, LinkLabelLinkClickedEventArgs e)
    {
        Notifier.OpenDocument(Application.StartupPath + "/About/openssl-license.html", false);
    }

    /// <summary>
    /// Disposes the container only on the explicit path (disposing true). On the finalizer path,
    /// managed objects are left alone, and the base class then releases the form and its child
    /// controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates every control, calls BeginInit and SuspendLayout on them, sets their properties,
    /// then calls the matching EndInit and ResumeLayout. This way layout and Telerik element
    /// initialisation run once with the final values instead of after each property change.
    /// </summary>
    private void InitializeComponents()
    {
        this.RadPanel3 = new RadPanel();
        this.RadButton2 = new RadButton();
        this.TableLayoutPanel1 = new TableLayoutPanel();
        this.LinkLabel5 = new LinkLabel();
        this.RadLabel3 = new RadLabel();
        this.RadLabel7 = new RadLabel();
        this.LinkLabel1 = new LinkLabel();
        this.RadLabel2 = new RadLabel();
        this.RadLabel6 = new RadLabel();
        this.RadLabel1 = new RadLabel();
        this.RadLabel5 = new RadLabel();
        this.LinkLabel2 = new LinkLabel();
        this.LinkLabel3 = new LinkLabel();
        this.LinkLabel4 = new LinkLabel();
        this.LinkLabel6 = new LinkLabel();
        this.RadPanel1 = new RadPanel();
        this.RadPanel2 = new RadPanel();
        ((System.ComponentModel.ISupportInitialize)this.RadPanel3).BeginInit();
        this.RadPanel3.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this.RadButton2).BeginInit();
        this.TableLayoutPanel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this.RadLabel3).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.RadLabel7).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.RadLabel2).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.RadLabel6).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.RadLabel1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.RadLabel5).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.RadPanel1).BeginInit();
        this.RadPanel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this.RadPanel2).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this).BeginInit();
        // Form-level layout stays suspended until the ResumeLayout at the end of this method.
        this.SuspendLayout();
        // 
        // RadPanel3
        // 
        this.RadPanel3.Controls.Add(this.RadButton2);
        // Docked to the bottom with a height of 30, so the filled RadPanel1 gets the remaining 254
        // - 30 = 224 pixels of client height.
        this.RadPanel3.Dock = DockStyle.Bottom;
        // Docking overrides this location at layout time.
        this.RadPanel3.Location = new Point(0, 224);
        this.RadPanel3.Name = "RadPanel3";
        this.RadPanel3.Size = new Size(368, 30);
        this.RadPanel3.TabIndex = 0;
        // 
        // RadButton2
        // 
        this.RadButton2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        // The form uses this button as both AcceptButton and CancelButton, so Enter and Esc both
        // trigger it.
        this.RadButton2.DialogResult = DialogResult.Cancel;
        // 317 + 48 = 365, which ends 3 pixels inside the 368-wide panel. The bottom-right anchor
        // keeps those offsets when the panel resizes.
        this.RadButton2.Location = new Point(317, 4);
        this.RadButton2.Name = "RadButton2";
        this.RadButton2.Size = new Size(48, 24);
        this.RadButton2.TabIndex = 0;
        this.RadButton2.Text = "OK";
        this.RadButton2.Click += this.OnOkClick;
        // 
        // TableLayoutPanel1
        // 
        this.TableLayoutPanel1.AutoSize = true;
        this.TableLayoutPanel1.BackColor = Color.Transparent;
        // The two percentage columns split whatever the 92-pixel third column leaves. The width is
        // 368 minus 12 left padding, giving 356; minus 92 gives 264. The shares 62.06897 and
        // 37.93103 are 18/29 and 11/29, so column 0 is about 164 and column 1 about 100 wide. That
        // puts columns 1 and 2 at x 175 and 275, matching the label locations 178 and 278 once the
        // 3-pixel margin is added.
        this.TableLayoutPanel1.ColumnCount = 3;
        this.TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 62.06897f));
        this.TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 37.93103f));
        this.TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 92f));
        this.TableLayoutPanel1.Controls.Add(this.LinkLabel5, 2, 1);
        this.TableLayoutPanel1.Controls.Add(this.RadLabel3, 2, 0);
        this.TableLayoutPanel1.Controls.Add(this.RadLabel7, 0, 1);
        this.TableLayoutPanel1.Controls.Add(this.LinkLabel1, 1, 1);
        this.TableLayoutPanel1.Controls.Add(this.RadLabel2, 1, 0);
        this.TableLayoutPanel1.Controls.Add(this.RadLabel6, 0, 0);
        this.TableLayoutPanel1.Controls.Add(this.RadLabel1, 0, 2);
        this.TableLayoutPanel1.Controls.Add(this.RadLabel5, 0, 3);
        this.TableLayoutPanel1.Controls.Add(this.LinkLabel2, 1, 2);
        this.TableLayoutPanel1.Controls.Add(this.LinkLabel3, 1, 3);
        this.TableLayoutPanel1.Controls.Add(this.LinkLabel4, 2, 2);
        this.TableLayoutPanel1.Controls.Add(this.LinkLabel6, 2, 3);
        // Fills RadPanel1, so the cells are sized from the panel's 368 x 224 area.
        this.TableLayoutPanel1.Dock = DockStyle.Fill;
        this.TableLayoutPanel1.Location = new Point(0, 0);
        this.TableLayoutPanel1.Margin = new Padding(12, 12, 3, 3);
        this.TableLayoutPanel1.Name = "TableLayoutPanel1";
        // The 12-pixel left and top padding plus each label's 3-pixel margin places the first
        // cell's content at (15, 15).
        this.TableLayoutPanel1.Padding = new Padding(12, 12, 0, 0);
        // Rows 4 and 5 hold no controls. The two percentage rows share 224 - 12 - (23 + 25 + 24 +
        // 87) = 53 pixels in the ratio 29:23, so row 0 spans y 12 to about 41 and row 1 about 41
        // to 64. That matches labels at y 15, 44, 67 and 90.
        this.TableLayoutPanel1.RowCount = 6;
        this.TableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 55.76923f));
        this.TableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 44.23077f));
        this.TableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 23f));
        this.TableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 25f));
        this.TableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 24f));
        this.TableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 87f));
        this.TableLayoutPanel1.Size = new Size(368, 224);
        this.TableLayoutPanel1.TabIndex = 1;
        // 
        // LinkLabel5
        // 
        this.LinkLabel5.AutoSize = true;
        this.LinkLabel5.BackColor = Color.Transparent;
        // The bold font on every LinkLabel sets the links apart from the plain RadLabel text.
        this.LinkLabel5.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
        this.LinkLabel5.Location = new Point(278, 44);
        // No bottom margin keeps the link on the same baseline band as the RadLabel in its row.
        this.LinkLabel5.Margin = new Padding(3, 3, 3, 0);
        this.LinkLabel5.Name = "LinkLabel5";
        this.LinkLabel5.Size = new Size(68, 13);
        this.LinkLabel5.TabIndex = 3;
        // TabStop lets keyboard users reach the link with Tab and activate it with Enter or Space.
        this.LinkLabel5.TabStop = true;
        this.LinkLabel5.Text = "GPL License";
        // Subscribed to the named method, so it can be detached with -= if the handler must
        // change.
        this.LinkLabel5.LinkClicked += this.OpenGplFaq;
        // 
        // RadLabel3
        // 
        this.RadLabel3.BackColor = Color.Transparent;
        this.RadLabel3.Location = new Point(278, 15);
        this.RadLabel3.Name = "RadLabel3";
        this.RadLabel3.Size = new Size(64, 18);
        this.RadLabel3.TabIndex = 7;
        this.RadLabel3.Text = "GPL License";
        // 
        // RadLabel7
        // 
        this.RadLabel7.BackColor = Color.Transparent;
        this.RadLabel7.Location = new Point(15, 44);
        this.RadLabel7.Name = "RadLabel7";
        this.RadLabel7.Size = new Size(153, 18);
        this.RadLabel7.TabIndex = 8;
        this.RadLabel7.Text = "GNU GENERAL PUBLIC LICENSE";
        // 
        // LinkLabel1
        // 
        this.LinkLabel1.AutoSize = true;
        this.LinkLabel1.BackColor = Color.Transparent;
        this.LinkLabel1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
        this.LinkLabel1.Location = new Point(178, 44);
        this.LinkLabel1.Margin = new Padding(3, 3, 3, 0);
        this.LinkLabel1.Name = "LinkLabel1";
        this.LinkLabel1.Size = new Size(70, 13);
        this.LinkLabel1.TabIndex = 0;
        this.LinkLabel1.TabStop = true;
        this.LinkLabel1.Text = "more info (v2)";
        // Opens the full GPL v2 text, while LinkLabel5 opens the FAQ file.
        this.LinkLabel1.LinkClicked += this.OpenGplLicense;
        // 
        // RadLabel2
        // 
        this.RadLabel2.BackColor = Color.Transparent;
        this.RadLabel2.Location = new Point(178, 15);
        this.RadLabel2.Name = "RadLabel2";
        this.RadLabel2.Size = new Size(37, 18);
        this.RadLabel2.TabIndex = 5;
        this.RadLabel2.Text = "Licence";
        // 
        // RadLabel6
        // 
        this.RadLabel6.BackColor = Color.Transparent;
        this.RadLabel6.Location = new Point(15, 15);
        this.RadLabel6.Name = "RadLabel6";
        this.RadLabel6.Size = new Size(63, 18);
        this.RadLabel6.TabIndex = 6;
        this.RadLabel6.Text = "Copyright";
        // 
        // RadLabel1
        // 
        this.RadLabel1.BackColor = Color.Transparent;
        this.RadLabel1.Location = new Point(15, 67);
        this.RadLabel1.Name = "RadLabel1";
        this.RadLabel1.Size = new Size(145, 18);
        this.RadLabel1.TabIndex = 10;
        this.RadLabel1.Text = "Java XBRL API and JOWx";
        // 
        // RadLabel5
        // 
        this.RadLabel5.BackColor = Color.Transparent;
        this.RadLabel5.Location = new Point(15, 90);
        this.RadLabel5.Name = "RadLabel5";
        this.RadLabel5.Size = new Size(153, 18);
        this.RadLabel5.TabIndex = 11;
        this.RadLabel5.Text = "Telerik WinForms ";
        // 
        // LinkLabel2
        // 
        this.LinkLabel2.AutoSize = true;
        this.LinkLabel2.BackColor = Color.Transparent;
        this.LinkLabel2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
        this.LinkLabel2.Location = new Point(178, 67);
        this.LinkLabel2.Margin = new Padding(3, 3, 3, 0);
        this.LinkLabel2.Name = "LinkLabel2";
        this.LinkLabel2.Size = new Size(43, 13);
        this.LinkLabel2.TabIndex = 12;
        this.LinkLabel2.TabStop = true;
        this.LinkLabel2.Text = "jxl.html";
        // An anonymous handler with the same body as OpenJxlLicense; it cannot be detached by
        // name, so changing this target means editing the lambda itself.
        this.LinkLabel2.LinkClicked += (object sender, LinkLabelLinkClickedEventArgs e) => Notifier.OpenDocument(Application.StartupPath + "/About/jxl.htm", false);
        // 
        // LinkLabel3
        // 
        this.LinkLabel3.AutoSize = true;
        this.LinkLabel3.BackColor = Color.Transparent;
        this.LinkLabel3.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
        this.LinkLabel3.Location = new Point(178, 90);
        this.LinkLabel3.Margin = new Padding(3, 3, 3, 0);
        this.LinkLabel3.Name = "LinkLabel3";
        this.LinkLabel3.Size = new Size(45, 13);
        this.LinkLabel3.TabIndex = 13;
        this.LinkLabel3.TabStop = true;
        this.LinkLabel3.Text = "pdf file";
        // Shown as "pdf file", but it opens openssl-license.html through OpenThirdPartyLicense.
        this.LinkLabel3.LinkClicked += this.OpenThirdPartyLicense;
        // 
        // LinkLabel4
        // 
        this.LinkLabel4.AutoSize = true;
        this.LinkLabel4.BackColor = Color.Transparent;
        this.LinkLabel4.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
        this.LinkLabel4.Location = new Point(278, 67);
        this.LinkLabel4.Margin = new Padding(3, 3, 3, 0);
        this.LinkLabel4.Name = "LinkLabel4";
        this.LinkLabel4.Size = new Size(68, 13);
        this.LinkLabel4.TabIndex = 14;
        this.LinkLabel4.TabStop = true;
        this.LinkLabel4.Text = "GPL License";
        // Row 2, column 2: opens jxl.htm through OpenJxlLicense.
        this.LinkLabel4.LinkClicked += this.OpenJxlLicense;
        // 
        // LinkLabel6
        // 
        this.LinkLabel6.AutoSize = true;
        this.LinkLabel6.BackColor = Color.Transparent;
        this.LinkLabel6.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
        this.LinkLabel6.Location = new Point(278, 90);
        this.LinkLabel6.Margin = new Padding(3, 3, 3, 0);
        this.LinkLabel6.Name = "LinkLabel6";
        this.LinkLabel6.Size = new Size(68, 13);
        this.LinkLabel6.TabIndex = 15;
        this.LinkLabel6.TabStop = true;
        this.LinkLabel6.Text = "GPL License";
        // Row 3, column 2: an anonymous handler opening the same file as OpenThirdPartyLicense.
        this.LinkLabel6.LinkClicked += (object sender, LinkLabelLinkClickedEventArgs e) => Notifier.OpenDocument(Application.StartupPath + "/About/openssl-license.html", false);
        // 
        // RadPanel1
        // 
        this.RadPanel1.Controls.Add(this.RadPanel2);
        this.RadPanel1.Controls.Add(this.TableLayoutPanel1);
        this.RadPanel1.Dock = DockStyle.Fill;
        this.RadPanel1.Location = new Point(0, 0);
        this.RadPanel1.Name = "RadPanel1";
        this.RadPanel1.Size = new Size(368, 224);
        this.RadPanel1.TabIndex = 10;
        ((FillPrimitive)this.RadPanel1.GetChildAt(0).GetChildAt(0)).BackColor2 = Color.FromArgb(232, 242, 255);
        ((FillPrimitive)this.RadPanel1.GetChildAt(0).GetChildAt(0)).BackColor3 = Color.FromArgb(224, 239, 255);
        ((FillPrimitive)this.RadPanel1.GetChildAt(0).GetChildAt(0)).BackColor = Color.FromArgb(224, 239, 255);
        // Child 1 of the same element is collapsed, so it is neither drawn nor given layout space;
        // RadPanel2 below uses Hidden instead, which keeps the space.
        this.RadPanel1.GetChildAt(0).GetChildAt(1).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
        // 
        // RadPanel2
        // 
        this.RadPanel2.BackColor = Color.Transparent;
        // At y 36 with a height of 5, the bar covers y 36 to 41, which is the bottom edge of
        // heading row 0. It separates the headings from the entries.
        this.RadPanel2.Location = new Point(12, 36);
        this.RadPanel2.Name = "RadPanel2";
        this.RadPanel2.Size = new Size(330, 5);
        this.RadPanel2.TabIndex = 2;
        ((FillPrimitive)this.RadPanel2.GetChildAt(0).GetChildAt(0)).BackColor = Color.FromArgb(23, 59, 129);
        // Child 1 of RadPanel2's element is hidden: not drawn, but its layout space is kept.
        this.RadPanel2.GetChildAt(0).GetChildAt(1).Visibility = Telerik.WinControls.ElementVisibility.Hidden;
        // 
        // About
        // 
       this.AcceptButton = this.RadButton2;
        // With Font scaling, a system font measuring 7 x 15 instead of 6 x 13 would widen every
        // size and location by 7/6 and heighten them by 15/13.
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.RadButton2;
        // The client height is 224 for RadPanel1 plus 30 for RadPanel3.
        this.ClientSize = new Size(368, 254);
        // WinForms docks from the highest child index down. RadPanel3 (Bottom), added last, is
        // placed first, and RadPanel1 (Fill) then takes what is left; swapping these two Add calls
        // would let the fill cover the button panel.
        this.Controls.Add(this.RadPanel1);
        this.Controls.Add(this.RadPanel3);
        this.Name = "About";
       // Applies the root element's shape to the window region.
       this.RootElement.ApplyShapeToControl = true;
        this.ShowIcon = false;
       this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "About";
       // Telerik looks up this theme name, and it must be available at run time for the styling to
       // apply.
       this.ThemeName = "Office2010Blue";
        ((System.ComponentModel.ISupportInitialize)this.RadPanel3).EndInit();
        this.RadPanel3.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)this.RadButton2).EndInit();
        // The table and RadPanel1 get PerformLayout so their children are arranged now, while the
        // form itself resumes with false and defers its own pass.
        this.TableLayoutPanel1.ResumeLayout(false);
        this.TableLayoutPanel1.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)this.RadLabel3).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.RadLabel7).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.RadLabel2).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.RadLabel6).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.RadLabel1).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.RadLabel5).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.RadPanel1).EndInit();
        this.RadPanel1.ResumeLayout(false);
        this.RadPanel1.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)this.RadPanel2).EndInit();
        ((System.ComponentModel.ISupportInitialize)this).EndInit();
        this.ResumeLayout(false);

    }
    /// <summary>
    /// Disposed in Dispose when not null.
    /// </summary>
    private IContainer components;
   /// <summary>
   /// Bottom panel holding the OK button.
   /// </summary>
   private RadPanel RadPanel3;
    /// <summary>
    /// The OK button: AcceptButton and CancelButton of the form, with its Click handled by
    /// OnOkClick.
    /// </summary>
    private RadButton RadButton2;
    /// <summary>
    /// Three-column, six-row grid of all headings, names and links inside RadPanel1.
    /// </summary>
    private TableLayoutPanel TableLayoutPanel1;
   /// <summary>
   /// Row 1, column 2: opens gpl-faq.html.
   /// </summary>
   private LinkLabel LinkLabel5;
   private RadLabel RadLabel3;
   /// <summary>
   /// Row 1 name label, whose links are LinkLabel1 and LinkLabel5.
   /// </summary>
   private RadLabel RadLabel7;
   /// <summary>
   /// Row 1, column 1: opens the GPL v2 text.
   /// </summary>
   private LinkLabel LinkLabel1;
   private RadLabel RadLabel2;
   private RadLabel RadLabel6;
   /// <summary>
   /// Row 2 name label, whose links are LinkLabel2 and LinkLabel4.
   /// </summary>
   private RadLabel RadLabel1;
   /// <summary>
   /// Row 3 name label, whose links are LinkLabel3 and LinkLabel6.
   /// </summary>
   private RadLabel RadLabel5;
   private LinkLabel LinkLabel2;
   private LinkLabel LinkLabel3;
   private LinkLabel LinkLabel4;
   private LinkLabel LinkLabel6;
  /// <summary>
  /// Fills the area above RadPanel3 and holds the table and the separator bar, with a restyled fill
  /// and its border element collapsed.
  /// </summary>
  private RadPanel RadPanel1;
  /// <summary>
  /// Five-pixel separator bar drawn over the bottom of heading row 0.
  /// </summary>
  private RadPanel RadPanel2;
}
