using System;
using System.Drawing;
using System.Windows.Forms;

public sealed partial class ExportProgressForm
{
    private void InitializeComponent()
    {
        this.statusLabel = new Label();
        this.progressBar = new ProgressBar();
        this.cancelButton = new Button();
        this.SuspendLayout();
        this.statusLabel.Location = new Point(16, 15);
        this.statusLabel.Size = new Size(520, 20);
        this.progressBar.Location = new Point(16, 45);
        this.progressBar.Size = new Size(521, 23);
        this.cancelButton.Location = new Point(228, 80);
        this.cancelButton.Size = new Size(105, 31);
        this.cancelButton.Text = "Cancel";
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new EventHandler(this.CancelButton_Click);
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(551, 122);
        this.Controls.Add(this.statusLabel);
        this.Controls.Add(this.progressBar);
        this.Controls.Add(this.cancelButton);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Export";
        this.Load += new EventHandler(this.ExportProgressForm_Load);
        this.ResumeLayout(false);
    }
}
