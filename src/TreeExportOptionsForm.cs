using System.ComponentModel;
using System.Windows.Forms;

public sealed partial class TreeExportOptionsForm : Form
{
    private bool IsUpgraded { get; set; }
    private bool isProcessing = false;
    private IContainer components = (IContainer)null;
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
    private SplitContainer splitContainer;
    private GroupBox dateFilterGroupBox;
    private CheckBox dateFilterCheckBox;
    private Label startDateLabel;
    private Label endDateLabel;
    private DateTimePicker startDatePicker;
    private DateTimePicker endDatePicker;
    private ImageList imageList;
    private RadioButton formatRadioButton6;
    private TreeView folderTreeView;

    public TreeExportOptionsForm(TreeView Source, bool UK)
    {
        this.InitializeComponent();
        this.IsUpgraded = UK;
        this.folderTreeView.Nodes.Add((TreeNode)Source.Nodes[0].Clone());
        this.folderTreeView.ExpandAll();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }
}
