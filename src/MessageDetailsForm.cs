using Aspose.Email.Outlook;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

public sealed partial class MessageDetailsForm : Form
{
    private bool IsUpgraded { get; set; }
    private IContainer components = (IContainer)null;
    private List<MapiMessage> messages;
    private Button exportButton;
    private Button cancelButton;
    private GroupBox optionGroupBox;
    private Label optionLabel;
    private ComboBox optionComboBox;
    private GroupBox destinationGroupBox;
    private PictureBox browsePictureBox;
    private TextBox destinationTextBox;
    private Label destinationLabel;
    private GroupBox formatGroupBox;
    private RadioButton formatRadioButton1;
    private RadioButton formatRadioButton2;
    private RadioButton formatRadioButton3;
    private RadioButton formatRadioButton4;
    private RadioButton formatRadioButton5;
    private FolderBrowserDialog folderBrowserDialog;
    private RadioButton formatRadioButton6;
    private GroupBox dateFilterGroupBox;
    private CheckBox dateFilterCheckBox;
    private Label startDateLabel;
    private Label endDateLabel;
    private DateTimePicker startDatePicker;
    private DateTimePicker endDatePicker;

    public MessageDetailsForm(List<MapiMessage> Source, bool Up)
    {
        this.InitializeComponent();
        this.messages = Source;
        this.IsUpgraded = Up;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }
}
