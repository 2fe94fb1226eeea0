using System;
using System.Drawing;
using System.Windows.Forms;

public sealed partial class TrialNoticeForm
{
    private void InitializeComponent()
    {
        this.KeyGroupBox = new GroupBox();
        this.KeyLabel = new Label();
        this.KeyTextBox = new TextBox();
        this.ActivateButton = new Button();
        this.TrialGroupBox = new GroupBox();
        this.TrialLabel = new Label();
        this.TrialButton = new Button();
        this.KeyGroupBox.SuspendLayout();
        this.TrialGroupBox.SuspendLayout();
        this.SuspendLayout();
        this.KeyGroupBox.BackColor = Color.White;
        this.KeyGroupBox.Controls.Add(this.KeyLabel);
        this.KeyGroupBox.Controls.Add(this.KeyTextBox);
        this.KeyGroupBox.Controls.Add(this.ActivateButton);
        this.KeyGroupBox.Location = new Point(10, 10);
        this.KeyGroupBox.Size = new Size(442, 56);
        this.KeyGroupBox.TabIndex = 0;
        this.KeyGroupBox.TabStop = false;
        this.KeyGroupBox.Text = "Licence key";
        this.KeyLabel.AutoSize = true;
        this.KeyLabel.Location = new Point(6, 23);
        this.KeyLabel.Text = "Key:";
        this.KeyTextBox.Location = new Point(60, 21);
        this.KeyTextBox.Size = new Size(280, 20);
        this.KeyTextBox.TabIndex = 0;
        this.ActivateButton.Location = new Point(348, 15);
        this.ActivateButton.Size = new Size(83, 31);
        this.ActivateButton.TabIndex = 1;
        this.ActivateButton.Text = "Activate";
        this.ActivateButton.UseVisualStyleBackColor = true;
        this.ActivateButton.Click += new EventHandler(this.ActivateButton_Click);
        this.TrialGroupBox.BackColor = Color.White;
        this.TrialGroupBox.Controls.Add(this.TrialLabel);
        this.TrialGroupBox.Controls.Add(this.TrialButton);
        this.TrialGroupBox.Location = new Point(10, 72);
        this.TrialGroupBox.Size = new Size(442, 56);
        this.TrialGroupBox.TabIndex = 1;
        this.TrialGroupBox.TabStop = false;
        this.TrialGroupBox.Text = "Trial";
        this.TrialLabel.AutoSize = true;
        this.TrialLabel.Location = new Point(6, 23);
        this.TrialLabel.Text = "Go on with the trial version.";
        this.TrialButton.Location = new Point(348, 15);
        this.TrialButton.Size = new Size(83, 31);
        this.TrialButton.TabIndex = 0;
        this.TrialButton.Text = "Trial";
        this.TrialButton.UseVisualStyleBackColor = true;
        this.TrialButton.Click += new EventHandler(this.TrialButton_Click);
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.White;
        this.ClientSize = new Size(465, 140);
        this.Controls.Add(this.KeyGroupBox);
        this.Controls.Add(this.TrialGroupBox);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Trial version";
        this.KeyGroupBox.ResumeLayout(false);
        this.KeyGroupBox.PerformLayout();
        this.TrialGroupBox.ResumeLayout(false);
        this.TrialGroupBox.PerformLayout();
        this.ResumeLayout(false);
    }
}
