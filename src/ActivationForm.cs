/*
 * Runs a licence activation window with three routes through one TLLInterface instance: a trial, a
 * serial typed into serialTextBox, and a hardware-ID activation. Each route starts a worker thread
 * that makes the blocking licensing call and then reacts to the string it returns. A result equal
 * to lookup 5667955 ends the form with OK. A result starting with lookup 5667962 opens an
 * ActivationDialog owned by this form. Any other result restores the controls and reports it.
 * serialButton handles two routes: it sends the serial while serialTextBox is visible and runs
 * hardware-ID activation while it is hidden.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using TreeksLicensingLibrary2.EasyIntegration;

public sealed class ActivationForm : Form
{
    /// <summary>
    /// Built from the binary from ImageResources.GetBinary and a looked-up string, the same way
    /// LicenseInfoForm and TrialNoticeForm build theirs, so each of these forms holds its own
    /// TLLInterface.
    /// </summary>
    private TLLInterface licensing = new TLLInterface(ImageResources.GetBinary(), LocalizedStrings.GetString(5668753));
    private IContainer components = null;
    internal GroupBox trialGroupBox;
    internal Label trialDescriptionLabel;
    internal Button trialButton;
    internal GroupBox serialGroupBox;
    internal TextBox serialTextBox;
    internal Label serialLabel;
    internal Button serialButton;
    internal GroupBox hwidGroupBox;
    internal Label hwidLabel;
    internal Button buyButton;
    internal GroupBox statusGroupBox;
    internal Label statusLabel;

    public ActivationForm()
    {
        this.InitializeComponent();
    }

    private void TrialButton_Click(object sender, EventArgs e)
    {
        this.StartTrialActivation();
    }

    private void BuyButton_Click(object sender, EventArgs e)
    {
        // Hands the string from lookup 5667903 to the shell through Process.Start.
        Process.Start(LocalizedStrings.GetString(5667903));
    }

    private void SerialButton_Click(object sender, EventArgs e)
    {
        // The visibility of serialTextBox picks the route. StartSerialActivation hides the box and
        // a failed hardware-ID attempt shows it again, so after one serial attempt, clicks switch
        // between the two routes.
        if (this.serialTextBox.Visible)
            this.StartSerialActivation();
        else
            this.StartHwidActivation();
    }

    private void StartTrialActivation()
    {
        // The licensing call blocks, so it runs on its own STA thread. The apartment state must be
        // set before Start, because it cannot be changed once the thread is running.
        Thread thread = new Thread(new ThreadStart(this.ActivateTrial));
        thread.TrySetApartmentState(ApartmentState.STA);
        thread.Start();
    }

    private void ActivateTrial()
    {
        // This method runs on the worker thread, so changes to the UI before the blocking call go
        // through Invoke.
        this.Invoke(new MethodInvoker(this.ShowTrialProgress));
        // The only argument passed is an empty string.
        string str = this.licensing.ActivateTrial(string.Empty);
        try
        {
            if (str == LocalizedStrings.GetString(5667955))
            {
                this.DialogResult = DialogResult.OK;
                this.Invoke(new MethodInvoker(this.CloseForm));
            }
            else
            {
                // A result starting with lookup 5667962 goes to ShowActivationDialog on the UI
                // thread. Any other result that does not match is shown after lookup 5660764 in an
                // error box.
                if (str.StartsWith(LocalizedStrings.GetString(5667962)))
                    this.Invoke(new MethodInvoker(this.ShowActivationDialog));
                else
                    MessageBox.Show(this, LocalizedStrings.GetString(5660764) + str, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // In both cases the status text, trial button and cursor are reset so the trial
                // can be started again.
                this.statusLabel.Text = LocalizedStrings.GetString(5660779);
                this.trialButton.Enabled = true;
                this.UseWaitCursor = false;
            }
        }
        catch (Exception)
        {
        }
    }

    private void StartHwidActivation()
    {
        Thread thread = new Thread(new ThreadStart(this.ActivateByHwid));
        thread.TrySetApartmentState(ApartmentState.STA);
        thread.Start();
    }

    private void ActivateByHwid()
    {
        this.UseWaitCursor = true;
        this.serialButton.Enabled = false;
        this.serialLabel.Text = LocalizedStrings.GetString(5667495);
        // ActivateHWID takes no input, so the outcome depends only on comparing the returned
        // string with the two lookups.
        string str = this.licensing.ActivateHWID();
        if (str == LocalizedStrings.GetString(5667955))
        {
            this.Invoke(new MethodInvoker(() =>
            {
                MessageBox.Show(this, LocalizedStrings.GetString(5667564), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }));
            // Invoke waits for its delegate to finish, so the restart is requested only after the
            // user has dismissed the message box.
            Application.Restart();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        else if (str.StartsWith(LocalizedStrings.GetString(5667962)))
        {
            // Unlike ShowActivationDialog, this path restores the serial button, label and cursor
            // after the dialog closes, whatever it returned.
            ActivationDialog dialog = new ActivationDialog();
            dialog.Owner = this;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            this.UseWaitCursor = false;
            this.serialButton.Enabled = true;
            this.serialLabel.Text = LocalizedStrings.GetString(5668074);
        }
        else
        {
            // For any other result the label shows lookup 5667408, and the serial input is
            // revealed so the next serialButton click sends a serial.
            this.serialLabel.Text = LocalizedStrings.GetString(5667408);
            this.UseWaitCursor = false;
            this.serialButton.Enabled = true;
            // ShowSerialInput changes controls and calls Focus, so it must run on the UI thread,
            // and this method normally runs on the worker thread.
            if (this.InvokeRequired)
                this.Invoke(new MethodInvoker(this.ShowSerialInput));
            else
                this.ShowSerialInput();
        }
    }

    private void StartSerialActivation()
    {
        Thread thread = new Thread(new ThreadStart(this.ActivateBySerial));
        thread.TrySetApartmentState(ApartmentState.STA);
        thread.Start();
        // Hiding the box right after Start makes the next click take the hardware-ID route. Only
        // visibility changes, so the Text read by the worker is unaffected.
        this.serialTextBox.Visible = false;
    }

    private void ActivateBySerial()
    {
        // activationCode stays empty, and together with the two empty strings it fills the other
        // ActivateSerial parameters.
        string activationCode = string.Empty;
        this.Invoke(new MethodInvoker(() =>
        {
            this.trialButton.Enabled = false;
            this.statusLabel.Text = LocalizedStrings.GetString(5660338);
            this.UseWaitCursor = true;
        }));
        string str = this.licensing.ActivateSerial(this.serialTextBox.Text, activationCode, "", "");
        if (str == LocalizedStrings.GetString(5667955))
        {
            // The restart is sent to the UI thread through Invoke.
            this.Invoke(new MethodInvoker(() => Application.Restart()));
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        else if (str.StartsWith(LocalizedStrings.GetString(5667962)))
        {
            ActivationDialog dialog = new ActivationDialog();
            dialog.Owner = this;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            this.UseWaitCursor = false;
            this.serialButton.Enabled = true;
            this.serialLabel.Text = LocalizedStrings.GetString(5668074);
            // The typed serial is cleared once the dialog closes, whatever the dialog returned.
            this.serialTextBox.Text = string.Empty;
        }
        else
            this.Invoke(new MethodInvoker(() =>
            {
                // On failure both the error box and the label use lookup 5667408, and the serial
                // button is enabled again for another attempt.
                this.UseWaitCursor = false;
                MessageBox.Show(this, LocalizedStrings.GetString(5667408), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.serialLabel.Text = LocalizedStrings.GetString(5667408);
                this.serialButton.Enabled = true;
            }));
    }

    private void ShowSerialInput()
    {
        this.serialTextBox.Visible = true;
        // Focus lets the user start typing the serial straight away.
        this.serialTextBox.Focus();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds four white group boxes stacked at y 10, 76, 138 and 200. The trial button sits in the
    /// status group and the buy button in the hardware-ID group. Names, captions and the font
    /// family come from LocalizedStrings lookups. MinimumSize equals MaximumSize, so the window
    /// cannot be resized.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ActivationForm));
        this.trialGroupBox = new GroupBox();
        this.trialDescriptionLabel = new Label();
        this.trialButton = new Button();
        this.serialGroupBox = new GroupBox();
        this.serialTextBox = new TextBox();
        this.serialLabel = new Label();
        this.serialButton = new Button();
        this.hwidGroupBox = new GroupBox();
        this.hwidLabel = new Label();
        this.buyButton = new Button();
        this.statusGroupBox = new GroupBox();
        this.statusLabel = new Label();
        this.trialGroupBox.SuspendLayout();
        this.serialGroupBox.SuspendLayout();
        this.hwidGroupBox.SuspendLayout();
        this.statusGroupBox.SuspendLayout();
        this.SuspendLayout();
        this.trialGroupBox.BackColor = Color.White;
        this.trialGroupBox.Controls.Add(this.trialDescriptionLabel);
        this.trialGroupBox.Location = new Point(10, 10);
        this.trialGroupBox.Margin = new Padding(1);
        this.trialGroupBox.Name = LocalizedStrings.GetString(5660607);
        this.trialGroupBox.Padding = new Padding(1);
        this.trialGroupBox.Size = new Size(444, 62);
        this.trialGroupBox.TabIndex = 22;
        this.trialGroupBox.TabStop = false;
        this.trialGroupBox.Text = LocalizedStrings.GetString(5660591);
        this.trialDescriptionLabel.Cursor = Cursors.Arrow;
        this.trialDescriptionLabel.Font = new Font(LocalizedStrings.GetString(5668833), 11f, FontStyle.Bold);
        this.trialDescriptionLabel.Location = new Point(2, 14);
        this.trialDescriptionLabel.Margin = new Padding(1, 0, 1, 0);
        this.trialDescriptionLabel.Name = LocalizedStrings.GetString(5660633);
        this.trialDescriptionLabel.Size = new Size(397, 38);
        this.trialDescriptionLabel.TabIndex = 0;
        this.trialDescriptionLabel.Text = LocalizedStrings.GetString(5660620);
        this.trialDescriptionLabel.TextAlign = ContentAlignment.MiddleCenter;
        this.trialButton.Location = new Point(348, 14);
        this.trialButton.Name = LocalizedStrings.GetString(5660453);
        this.trialButton.Size = new Size(83, 31);
        this.trialButton.TabIndex = 0;
        this.trialButton.Text = LocalizedStrings.GetString(5660459);
        this.trialButton.UseVisualStyleBackColor = true;
        this.trialButton.Click += new EventHandler(this.TrialButton_Click);
        this.serialGroupBox.BackColor = Color.White;
        this.serialGroupBox.Controls.Add(this.serialTextBox);
        this.serialGroupBox.Controls.Add(this.serialLabel);
        this.serialGroupBox.Controls.Add(this.serialButton);
        this.serialGroupBox.Location = new Point(10, 200);
        this.serialGroupBox.Name = LocalizedStrings.GetString(5667945);
        this.serialGroupBox.Size = new Size(442, 56);
        this.serialGroupBox.TabIndex = 25;
        this.serialGroupBox.TabStop = false;
        this.serialGroupBox.Text = LocalizedStrings.GetString(5667737);
        this.serialTextBox.Location = new Point(190, 21);
        this.serialTextBox.Name = LocalizedStrings.GetString(5667766);
        this.serialTextBox.Size = new Size(154, 20);
        this.serialTextBox.TabIndex = 2;
        this.serialLabel.AutoSize = true;
        this.serialLabel.Font = new Font(LocalizedStrings.GetString(5668833), 11f);
        this.serialLabel.Location = new Point(6, 20);
        this.serialLabel.Name = LocalizedStrings.GetString(5667751);
        this.serialLabel.Size = new Size(182, 18);
        this.serialLabel.TabIndex = 1;
        this.serialLabel.Text = LocalizedStrings.GetString(5667754);
        this.serialButton.Location = new Point(348, 15);
        this.serialButton.MaximumSize = new Size(83, 31);
        this.serialButton.MinimumSize = new Size(83, 31);
        this.serialButton.Name = LocalizedStrings.GetString(5667829);
        this.serialButton.Size = new Size(83, 31);
        this.serialButton.TabIndex = 0;
        this.serialButton.Text = LocalizedStrings.GetString(5667835);
        this.serialButton.UseVisualStyleBackColor = true;
        this.serialButton.Click += new EventHandler(this.SerialButton_Click);
        this.hwidGroupBox.BackColor = Color.White;
        this.hwidGroupBox.Controls.Add(this.hwidLabel);
        this.hwidGroupBox.Controls.Add(this.buyButton);
        this.hwidGroupBox.Location = new Point(10, 138);
        this.hwidGroupBox.Name = LocalizedStrings.GetString(5667626);
        this.hwidGroupBox.Size = new Size(442, 56);
        this.hwidGroupBox.TabIndex = 24;
        this.hwidGroupBox.TabStop = false;
        this.hwidGroupBox.Text = LocalizedStrings.GetString(5667674);
        this.hwidLabel.AutoSize = true;
        this.hwidLabel.Font = new Font(LocalizedStrings.GetString(5668833), 11f);
        this.hwidLabel.Location = new Point(6, 23);
        this.hwidLabel.Name = LocalizedStrings.GetString(5667700);
        this.hwidLabel.Size = new Size(179, 18);
        this.hwidLabel.TabIndex = 1;
        this.hwidLabel.Text = LocalizedStrings.GetString(5660504);
        this.buyButton.Location = new Point(348, 10);
        this.buyButton.Name = LocalizedStrings.GetString(5667473);
        this.buyButton.Size = new Size(83, 31);
        this.buyButton.TabIndex = 0;
        this.buyButton.Text = LocalizedStrings.GetString(5667463);
        this.buyButton.UseVisualStyleBackColor = true;
        this.buyButton.Click += new EventHandler(this.BuyButton_Click);
        this.statusGroupBox.BackColor = Color.White;
        this.statusGroupBox.Controls.Add(this.statusLabel);
        this.statusGroupBox.Controls.Add(this.trialButton);
        this.statusGroupBox.Location = new Point(10, 76);
        this.statusGroupBox.Name = LocalizedStrings.GetString(5660539);
        this.statusGroupBox.Size = new Size(442, 56);
        this.statusGroupBox.TabIndex = 23;
        this.statusGroupBox.TabStop = false;
        this.statusGroupBox.Text = LocalizedStrings.GetString(5660523);
        this.statusLabel.AutoSize = true;
        this.statusLabel.Font = new Font(LocalizedStrings.GetString(5668833), 11f);
        this.statusLabel.Location = new Point(6, 24);
        this.statusLabel.Name = LocalizedStrings.GetString(5660316);
        this.statusLabel.Size = new Size(252, 18);
        this.statusLabel.TabIndex = 1;
        this.statusLabel.Text = LocalizedStrings.GetString(5660779);
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.White;
        this.ClientSize = new Size(465, 267);
        this.Controls.Add(this.trialGroupBox);
        this.Controls.Add(this.serialGroupBox);
        this.Controls.Add(this.hwidGroupBox);
        this.Controls.Add(this.statusGroupBox);
        this.Icon = (Icon)componentResourceManager.GetObject(LocalizedStrings.GetString(5668152));
        this.MaximizeBox = false;
        this.MaximumSize = new Size(481, 306);
        this.MinimizeBox = false;
        this.MinimumSize = new Size(481, 306);
        this.Name = LocalizedStrings.GetString(5660291);
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = LocalizedStrings.GetString(5668160);
        this.trialGroupBox.ResumeLayout(false);
        this.serialGroupBox.ResumeLayout(false);
        this.serialGroupBox.PerformLayout();
        this.hwidGroupBox.ResumeLayout(false);
        this.hwidGroupBox.PerformLayout();
        this.statusGroupBox.ResumeLayout(false);
        this.statusGroupBox.PerformLayout();
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Called through Invoke from ActivateTrial. It disables the trial button so a second trial
    /// cannot be started while one is running.
    /// </summary>
    private void ShowTrialProgress()
    {
        this.trialButton.Enabled = false;
        this.statusLabel.Text = LocalizedStrings.GetString(5660338);
        this.UseWaitCursor = true;
    }

    private void CloseForm()
    {
        this.Close();
    }

    private void ShowActivationDialog()
    {
        // Reached through Invoke, so ShowDialog runs on the UI thread. If the dialog returns OK,
        // this form also closes with OK.
        ActivationDialog dialog = new ActivationDialog();
        dialog.Owner = this;
        if (dialog.ShowDialog() == DialogResult.OK)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
