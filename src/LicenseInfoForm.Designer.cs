using System.Drawing;
using System.Windows.Forms;

public sealed partial class LicenseInfoForm
{
    private void InitializeComponent()
    {
        this.titleLabel = new Label();
        this.licenseStatusLabel = new Label();
        this.editionLabel = new Label();
        this.SuspendLayout();
        this.titleLabel.AutoSize = true;
        this.titleLabel.Font = new Font(this.Font, FontStyle.Bold);
        this.titleLabel.Location = new Point(12, 12);
        this.titleLabel.Text = "Licence";
        this.licenseStatusLabel.AutoSize = true;
        this.licenseStatusLabel.Location = new Point(12, 40);
        this.editionLabel.AutoSize = true;
        this.editionLabel.Location = new Point(12, 64);
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.White;
        this.ClientSize = new Size(300, 96);
        this.Controls.Add(this.titleLabel);
        this.Controls.Add(this.licenseStatusLabel);
        this.Controls.Add(this.editionLabel);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Licence information";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
