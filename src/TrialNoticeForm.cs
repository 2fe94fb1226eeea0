/*
 * Offers a choice between entering a licence key and going on with the trial. A key that is not
 * blank is sent to ActivateSerial. A result equal to lookup 5667955 restarts the application and
 * closes the form with OK. Any other result is shown after lookup 5660764. The trial button closes
 * the form without setting DialogResult.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TreeksLicensingLibrary2.EasyIntegration;

public sealed partial class TrialNoticeForm : Form
{
    internal GroupBox KeyGroupBox;
    internal TextBox KeyTextBox;
    internal Label KeyLabel;
    internal Button ActivateButton;
    private PictureBox logoPictureBox;
    private Label messageLabel;
    internal GroupBox TrialGroupBox;
    internal Label TrialLabel;
    internal Button TrialButton;
    private TLLInterface licensing = new TLLInterface(ImageResources.GetBinary(), LocalizedStrings.GetString(5668753));
    private IContainer components = null;

    public TrialNoticeForm()
    {
        this.InitializeComponent();
    }

    private void ActivateButton_Click(object sender, EventArgs e)
    {
        if (this.KeyTextBox.Text.Trim() == string.Empty)
        {
            MessageBox.Show(this, "Please enter your licence key.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }
        // Runs on the UI thread, so the window does not respond until the call returns. The
        // untrimmed key text is sent.
        string str = this.licensing.ActivateSerial(this.KeyTextBox.Text, string.Empty, "", "");
        if (str == LocalizedStrings.GetString(5667955))
        {
            Application.Restart();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        else
            MessageBox.Show(this, LocalizedStrings.GetString(5660764) + str, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
    }

    private void TrialButton_Click(object sender, EventArgs e)
    {
        // Closing without setting DialogResult leaves Cancel as the result for a caller using
        // ShowDialog.
        this.Close();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }
}
