/*
 * Sends the typed activation code, with the serial from the owning ActivationForm, to the
 * licensing client. The dialog closes with OK only when the reply equals the success text;
 * otherwise it shows that reply and stays open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TreeksLicensingLibrary2.EasyIntegration;

public sealed class ActivationDialog : Form
{
    private TLLInterface licensing = new TLLInterface(ImageResources.GetBinary(), LocalizedStrings.GetString(5668753));
    private IContainer components = null;
    internal Label codeLabel;
    internal TextBox codeTextBox;
    internal Button okButton;

    public ActivationDialog()
    {
        this.InitializeComponent();
    }

    private void OkButton_Click(object sender, EventArgs e)
    {
        // A null Owner, or one that is not an ActivationForm, throws here, so the dialog must be
        // shown with that form as its owner.
        string str = this.licensing.ActivateSerial(((ActivationForm)this.Owner).serialTextBox.Text, this.codeTextBox.Text, "", "");
        if (str == LocalizedStrings.GetString(5667955))
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        else
            MessageBox.Show(this, LocalizedStrings.GetString(5660764) + str, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.codeLabel = new Label();
        this.codeTextBox = new TextBox();
        this.okButton = new Button();
        this.SuspendLayout();
        this.codeLabel.AutoSize = true;
        this.codeLabel.Location = new Point(10, 15);
        this.codeLabel.Text = "Activation code:";
        this.codeTextBox.Location = new Point(110, 12);
        this.codeTextBox.Size = new Size(230, 20);
        this.codeTextBox.TabIndex = 0;
        this.okButton.Location = new Point(348, 7);
        this.okButton.Size = new Size(83, 31);
        this.okButton.TabIndex = 1;
        this.okButton.Text = "OK";
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new EventHandler(this.OkButton_Click);
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.White;
        this.ClientSize = new Size(442, 46);
        this.Controls.Add(this.codeLabel);
        this.Controls.Add(this.codeTextBox);
        this.Controls.Add(this.okButton);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Activation";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
