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
    private IContainer components = (IContainer)null;

    public TrialNoticeForm()
    {
        this.InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }
}
