/*
 * Lets the user tick folders in a copy of the viewer's tree and export them either as a PST backup
 * or as messages in another format. ExportButton_Click gathers the checked folder nodes and checks
 * the destination through MessageDetailsForm.GetDestination. It reads the format through
 * MessageDetailsForm.GetFormat. It then opens ExportProgressForm when the format equals
 * LocalizedStrings._509, and ExportForm otherwise. This form closes itself when the chosen export
 * returns OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Aspose.Email.Outlook;
using Aspose.Email.Outlook.Pst;

public sealed partial class TreeExportOptionsForm : Form
{
    private bool IsUpgraded { get; set; }
    private bool isProcessing = false;
    private IContainer components = null;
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
        // Only the first root of Source is cloned, with its checks and tags, so the user changes
        // checks on a copy and the viewer's tree stays as it was.
        this.folderTreeView.Nodes.Add((TreeNode)Source.Nodes[0].Clone());
        this.folderTreeView.ExpandAll();
    }

    private void ExportButton_Click(object sender, EventArgs e)
    {
        List<TreeNode> folderNodes = new List<TreeNode>();
        this.CollectCheckedFolders(this.folderTreeView.Nodes, folderNodes);
        if (folderNodes.Count == 0)
        {
            MessageBox.Show(this, "Please check the folders to export.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }
        string destination = MessageDetailsForm.GetDestination(this, this.destinationTextBox);
        if (destination == null)
            return;
        string format = MessageDetailsForm.GetFormat(this.formatRadioButton1, this.formatRadioButton2, this.formatRadioButton3, this.formatRadioButton4, this.formatRadioButton5, this.formatRadioButton6);
        // With the filter off, the range becomes MinValue to MaxValue, so every delivery date
        // passes the date comparison in ExportProgressForm.
        DateTime startDate = this.dateFilterCheckBox.Checked ? this.startDatePicker.Value : DateTime.MinValue;
        DateTime endDate = this.dateFilterCheckBox.Checked ? this.endDatePicker.Value : DateTime.MaxValue;
        Form exportForm;
        if (format == LocalizedStrings._509)
        {
            // The backup is named after the file of the first checked folder. The walk climbs up
            // to Level 1, where file nodes sit under the machine node, and that node's Tag holds
            // the path. For example, a Level 3 folder climbs two parents, and destination D:\Out\
            // with file mail.pst gives D:\Out\mail-backup.pst.
            TreeNode fileNode = folderNodes[0];
            while (fileNode.Level > 1)
                fileNode = fileNode.Parent;
            string pstPath = (string)fileNode.Tag;
            // The whole tree is passed, not just folderNodes, and ExportProgressForm copies every
            // checked folder in it. Checked folders of other files therefore also go into this one
            // backup. preserveFolders is always true here.
            exportForm = new ExportProgressForm(this.folderTreeView, destination + Path.GetFileNameWithoutExtension(pstPath) + "-backup.pst", pstPath, Application.StartupPath, this.IsUpgraded, startDate, endDate, true);
        }
        else
        {
            // For the other formats, the messages of every checked folder are gathered into one
            // list, in the order the folders were collected.
            List<MapiMessage> messages = new List<MapiMessage>();
            foreach (TreeNode node in folderNodes)
                messages.AddRange(((FolderInfo)node.Tag).EnumerateMapiMessages());
            exportForm = new ExportForm(messages, (string)this.optionComboBox.SelectedItem, destination, format, this.dateFilterCheckBox.Checked, startDate, endDate);
        }
        if (exportForm.ShowDialog() == DialogResult.OK)
            this.Close();
    }

    /// <summary>
    /// Depth-first walk that keeps checked nodes whose tag is a FolderInfo. Checked file and
    /// machine nodes are skipped, but their checked descendants are still found, in top-to-bottom
    /// tree order.
    /// </summary>
    private void CollectCheckedFolders(TreeNodeCollection nodes, List<TreeNode> folderNodes)
    {
        foreach (TreeNode node in nodes)
        {
            if (node.Checked && node.Tag is FolderInfo)
                folderNodes.Add(node);
            this.CollectCheckedFolders(node.Nodes, folderNodes);
        }
    }

    private void CancelButton_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    private void BrowsePictureBox_Click(object sender, EventArgs e)
    {
        if (this.folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            this.destinationTextBox.Text = this.folderBrowserDialog.SelectedPath;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }
}
