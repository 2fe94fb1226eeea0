/*
 * Shows the licence state in licenseStatusLabel and editionLabel, using a TLLInterface built the
 * same way as in the activation forms. A missing or demo licence shows lookup 5668799 in both
 * labels. Any other licence shows lookup 5668821 in the status label, and lookup 5668799 in the
 * edition label.
 */
using System.ComponentModel;
using System.Windows.Forms;
using TreeksLicensingLibrary2.EasyIntegration;

public sealed partial class LicenseInfoForm : Form
{
    private Panel headerPanel;
    private PictureBox logoPictureBox;
    private Label licenseStatusLabel;
    private Label titleLabel;
    private Panel contentPanel;
    private LinkLabel linkLabel1;
    private Label infoLabel1;
    private LinkLabel linkLabel2;
    private LinkLabel linkLabel3;
    private LinkLabel linkLabel4;
    private Label infoLabel2;
    private Label infoLabel3;
    private Label infoLabel4;
    private Label infoLabel5;
    private Label infoLabel6;
    private Label editionLabel;
    private TLLInterface licensing = new TLLInterface(ImageResources.GetBinary(), LocalizedStrings.GetString(5668753));
    private IContainer components = null;

    public LicenseInfoForm()
    {
        this.InitializeComponent();
        // IsLicenseValid is called only for what it leaves in MyLicense, and its return value is
        // ignored. If MyLicense is still null afterwards, the form shows the same text as for a
        // demo licence.
        if (this.licensing.MyLicense == null)
            this.licensing.IsLicenseValid();
        if (this.licensing.MyLicense == null)
        {
            this.licenseStatusLabel.Text = LocalizedStrings.GetString(5668799);
            this.editionLabel.Text = LocalizedStrings.GetString(5668799);
        }
        else if (this.licensing.MyLicense.IsDemo)
        {
            this.licenseStatusLabel.Text = LocalizedStrings.GetString(5668799);
            this.editionLabel.Text = LocalizedStrings.GetString(5668799);
        }
        else
        {
            this.licenseStatusLabel.Text = LocalizedStrings.GetString(5668821);
            this.editionLabel.Text = LocalizedStrings.GetString(5668799);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }
}
