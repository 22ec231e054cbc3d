/*
 * Shows a small Telerik dialog with a single centred text label filling the window and an OK
 * button in a bottom panel. The constructor builds the controls, then restyles the title bar so
 * its text is bold Arial centred across the form's width. The label's text is replaced in the Load
 * handler, so the text set during construction is never shown. The window has no control box, so
 * OK or Enter closes it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls.Layouts;

/// <summary>
/// Sealed; all setup happens in the constructor and InitializeComponents.
/// </summary>
public sealed class NoticeForm : RadForm
{
    public NoticeForm()
    {
        // Width is read on the next lines, so it must already reflect the ClientSize set here.
        InitializeComponents();

        // center dynamically cot instead of using center from def
        FormElement.TitleBar.TitlePrimitive.TextAlignment = ContentAlignment.MiddleCenter;
        FormElement.TitleBar.TitlePrimitive.AutoSize = false;
        // With AutoSize off, the title primitive takes the full form width and its MiddleCenter
        // alignment centres the text across the whole bar. Width is captured once, so resizing the
        // form later does not widen it.
        FormElement.TitleBar.TitlePrimitive.Size = new Size(Width, 27);
        FormElement.TitleBar.TitlePrimitive.Font = new Font("Arial", 10, FontStyle.Bold);
    }
    /// <summary>
    /// Disposes the container only on the explicit path, then lets the base form release its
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
    /// Creates the three controls, sets them up inside BeginInit/EndInit and
    /// SuspendLayout/ResumeLayout pairs, and wires the OK and Load handlers.
    /// </summary>
    private void InitializeComponents()
    {
        this.RadButton1 = new RadButton();
        this.RadPanel3 = new RadPanel();
        this.RadLabel2 = new RadLabel();
        ((System.ComponentModel.ISupportInitialize)(this.RadButton1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.RadPanel3)).BeginInit();
        this.RadPanel3.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.RadLabel2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        // 
        // RadButton1
        // 
        this.RadButton1.Anchor = AnchorStyles.Bottom;
        this.RadButton1.Location = new System.Drawing.Point(123, 5);
        this.RadButton1.Name = "RadButton1";
        this.RadButton1.Size = new System.Drawing.Size(103, 24);
        this.RadButton1.TabIndex = 0;
        this.RadButton1.Text = "OK";
        // Esc does nothing because there is no CancelButton and ControlBox is false. This click,
        // or Enter through AcceptButton, is the only way shown to close the form.
        this.RadButton1.Click += (object sender, EventArgs e) => this.Close();
        // 
        // RadPanel3
        // 
        this.RadPanel3.Controls.Add(this.RadButton1);
        this.RadPanel3.Dock = DockStyle.Bottom;
        this.RadPanel3.Location = new System.Drawing.Point(0, 220);
        this.RadPanel3.Name = "RadPanel3";
        this.RadPanel3.Size = new System.Drawing.Size(349, 35);
        this.RadPanel3.TabIndex = 0;
        // 
        // RadLabel2
        // 
        this.RadLabel2.AutoSize = false;
        this.RadLabel2.BackColor = Color.FromArgb(234, 239, 255);
        this.RadLabel2.Dock = DockStyle.Fill;
        this.RadLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5f);
        this.RadLabel2.Location = new System.Drawing.Point(0, 0);
        this.RadLabel2.Name = "RadLabel2";
        this.RadLabel2.Size = new System.Drawing.Size(349, 220);
        this.RadLabel2.TabIndex = 1;
        this.RadLabel2.Text = "XBRL 2014: Instance 2.1 RC2 & Dimensions 1.0";
        this.RadLabel2.TextAlignment = ContentAlignment.MiddleCenter;
        // 
        // about
        // 
        this.AcceptButton = this.RadButton1;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(349, 255);
        // Hides the title-bar buttons.
        this.ControlBox = false;
        this.Controls.Add(this.RadLabel2);
        this.Controls.Add(this.RadPanel3);
        this.Name = "about";
        this.RootElement.ApplyShapeToControl = true;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Instant About Form";
        this.ThemeName = "Office2010Blue";
        // Load fires before the form is first shown, so this text replaces the one set above
        // before the user sees the label.
        this.Load += (object sender, EventArgs e) => this.RadLabel2.Text = "Microsoft .NET Framework";
        ((System.ComponentModel.ISupportInitialize)(this.RadButton1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.RadPanel3)).EndInit();
        this.RadPanel3.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.RadLabel2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);

    }
    private IContainer components;
    /// <summary>
    /// The OK button.
    /// </summary>
    private RadButton RadButton1;
    /// <summary>
    /// Bottom panel holding the button.
    /// </summary>
    private RadPanel RadPanel3;
    /// <summary>
    /// Full-area text label.
    /// </summary>
    private RadLabel RadLabel2;
}
