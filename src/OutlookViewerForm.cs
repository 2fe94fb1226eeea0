/*
 * Main browser window for Outlook data files. The user picks a folder, its .pst and .ost files
 * appear under a node named after the machine, and selecting a file loads its folder tree on a
 * background thread. Selecting a folder fills the message list. Selecting a message fills the
 * header labels, the preview and the attachment list, and double-clicking an attachment saves it.
 * Menu handlers open the export, activation and licence dialogs and pass IsUpgraded on to the
 * export dialogs. The constructor uses IsUpgraded to choose the title and to show or hide the
 * full-version buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email.Mail;
using Aspose.Email.Outlook;
using Aspose.Email.Outlook.Pst;

public sealed partial class OutlookViewerForm : Form
{
    /// <summary>
    /// Holds the messages of the folder shown last. The list view items carry the same objects in
    /// their Tag.
    /// </summary>
    private List<MapiMessage> messages;
    /// <summary>
    /// Stored in the same order as the attachmentListView items, which
    /// AttachmentListView_DoubleClick relies on to map a selected row back to an attachment.
    /// </summary>
    private List<Aspose.Email.Mail.Attachment> attachments = new List<Aspose.Email.Mail.Attachment>();
    /// <summary>
    /// Kept so FolderTreeView_AfterSelect can refuse to start a second load while one is still
    /// running.
    /// </summary>
    private Thread loadThread;
    private Thread exportThread;
    private MapiMessage selectedMessage;
    /// <summary>
    /// Written on the UI thread before the load thread starts, then read by LoadFile on that
    /// thread.
    /// </summary>
    private string selectedFilePath;
    private int messageCount = 0;
    /// <summary>
    /// Root of folderTreeView. File nodes are its children and folder nodes sit below them, so
    /// every file node is at Level 1.
    /// </summary>
    private TreeNode computerNode;
    private char[] duplicateSuffixChars = new char[13]
    {
      '0',
      '1',
      '2',
      '3',
      '4',
      '5',
      '6',
      '7',
      '8',
      '9',
      '(',
      ')',
      ' '
    };
    private char[] invalidFileNameChars = new char[14]
    {
      '\\',
      '/',
      ':',
      '*',
      '?',
      '"',
      '<',
      '>',
      '|',
      '[',
      ']',
      '^',
      '`',
      '~'
    };
    private bool IsUpgraded { get; set; }
    private IContainer components = null;
    private MenuStrip mainMenuStrip;
    private ToolStripMenuItem fileMenuItem;
    private ToolStripMenuItem helpMenuItem;
    private FileSystemWatcher fileSystemWatcher;
    private ToolStrip mainToolStrip;
    private ToolStripButton openFolderButton;
    private ToolStripButton toolStripButton2;
    private ToolStripButton fullVersionButton1;
    private ToolStripButton fullVersionButton2;
    private ImageList treeImageList;
    private ImageList listImageList;
    private ContextMenuStrip treeContextMenu;
    private ToolStripMenuItem treeExportFoldersMenuItem;
    private ToolStripMenuItem treeMenuItem2;
    private ToolStripMenuItem treeMenuItem3;
    private ToolStripMenuItem treeMenuItem4;
    private ContextMenuStrip listContextMenu;
    private ToolStripMenuItem listMenuItem;
    private SaveFileDialog saveFileDialog;
    private NotifyIcon notifyIcon;
    private ContextMenuStrip trayContextMenu;
    private ToolStripMenuItem trayMenuItem1;
    private ToolStripMenuItem trayMenuItem2;
    private ToolStripMenuItem trayMenuItem3;
    private ToolStripMenuItem trayMenuItem4;
    private SplitContainer mainSplitContainer;
    private Panel headerPanel;
    private Label fromLabel;
    private Label toLabel;
    private Label subjectLabel;
    private Label dateLabel;
    private TreeView folderTreeView;
    private SplitContainer messageSplitContainer;
    private ListView messageListView;
    private ColumnHeader fromColumn;
    private ColumnHeader subjectColumn;
    private ColumnHeader dateColumn;
    private ColumnHeader toColumn;
    private ColumnHeader attachmentsColumn;
    private TabControl previewTabControl;
    private TabPage previewTabPage;
    private WebBrowser previewWebBrowser;
    private TabPage detailsTabPage;
    private Panel detailsPanel;
    private Label detailsLabel1;
    private Label detailsLabel2;
    private Label detailsLabel3;
    private Label detailsLabel4;
    private PictureBox detailsPictureBox;
    private StatusStrip statusStrip;
    private ToolStripStatusLabel messageCountLabel;
    private ToolStripStatusLabel statusLabel2;
    private LinkLabel linkLabel;
    private ListView attachmentListView;
    private ImageList imageList1;
    private ImageList imageList2;
    private ImageList imageList3;
    private ToolStripButton toolStripButton3;
    private FolderBrowserDialog folderBrowserDialog;
    private ToolStripMenuItem openFolderMenuItem;
    private ToolStripMenuItem exportMessagesMenuItem;
    private ToolStripMenuItem exportFoldersMenuItem;
    private ToolStripMenuItem exitMenuItem;
    private ToolStripMenuItem activationMenuItem;
    private ToolStripMenuItem licenseInfoMenuItem;
    private ToolStripMenuItem menuItem7;
    private ToolStripMenuItem menuItem8;
    private CheckBox optionCheckBox;
    private ToolStripMenuItem menuItem9;
    private ToolStripMenuItem menuItem10;
    private ToolStripMenuItem menuItem11;
    private SplitContainer previewSplitContainer;
    private ToolStripButton toolStripButton4;
    private ToolStripProgressBar progressBar;
    private ToolStripStatusLabel progressLabel;
    private ToolStripMenuItem menuItem12;
    private Button actionButton;

    public OutlookViewerForm(bool UK)
    {
        this.InitializeComponent();
        this.IsUpgraded = UK;
        if (this.IsUpgraded)
        {
            this.fullVersionButton1.Visible = true;
            this.fullVersionButton2.Visible = true;
            this.Text = LocalizedStrings.GetString(5667207);
        }
        else
        {
            this.fullVersionButton1.Visible = false;
            this.fullVersionButton2.Visible = false;
            this.Text = LocalizedStrings.GetString(5667247);
        }
        // The Aspose.Email licence is applied in the constructor, before this form opens any
        // PersonalStorage.
        Aspose.Email.License license = new Aspose.Email.License();
        license.SetLicense(LocalizedStrings.GetString(5667316));
        this.messages = new List<MapiMessage>();
        // These layout values are set after InitializeComponent, so they override the designer's
        // values.
        this.previewTabControl.Location = new Point(0, 110);
        this.previewTabControl.Height = 535;
        this.headerPanel.Size = new Size(450, 120);
        // Image index 0 is used for both the normal and the selected state.
        this.computerNode = new TreeNode(Environment.MachineName, 0, 0);
        this.folderTreeView.Nodes.Add(this.computerNode);
    }

    private void OpenFolder_Click(object sender, EventArgs e)
    {
        if (this.folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            this.OpenFolder(this.folderBrowserDialog.SelectedPath);
    }

    private void OpenFolder(string path)
    {
        // Opening a folder removes every file listed before, together with its loaded folders.
        this.computerNode.Nodes.Clear();
        // Only the top level of the chosen folder is scanned. The extension test ignores case, so
        // MAIL.PST is listed too. Each node's Tag holds the full path.
        foreach (string file in Directory.GetFiles(path))
        {
            string extension = Path.GetExtension(file).ToLowerInvariant();
            if (extension == ".pst" || extension == ".ost")
                this.computerNode.Nodes.Add(new TreeNode(Path.GetFileName(file)) { Tag = file });
        }
        this.computerNode.Expand();
    }

    private void FolderTreeView_AfterSelect(object sender, TreeViewEventArgs e)
    {
        // The tag tells the node kind: a FolderInfo shows that folder's messages, and a string is
        // a file path.
        if (e.Node.Tag is FolderInfo)
            this.ShowFolder((FolderInfo)e.Node.Tag);
        else if (e.Node.Tag is string && e.Node.Nodes.Count == 0 && (this.loadThread == null || !this.loadThread.IsAlive))
        {
            this.selectedFilePath = (string)e.Node.Tag;
            this.progressBar.Visible = true;
            this.progressLabel.Text = "Loading " + e.Node.Text;
            // The lambda captures e.Node, and LoadFile adds the folder nodes under it.
            this.loadThread = new Thread(() => this.LoadFile(e.Node));
            this.loadThread.Start();
        }
    }

    private void LoadFile(TreeNode fileNode)
    {
        try
        {
            // The file is opened on the load thread, while the tree is changed only inside Invoke
            // on the UI thread.
            PersonalStorage storage = PersonalStorage.FromFile(this.selectedFilePath);
            this.Invoke(new MethodInvoker(() =>
            {
                this.AddFolder(fileNode.Nodes, storage.RootFolder);
                fileNode.ExpandAll();
            }));
        }
        catch (Exception ex)
        {
            // Errors such as an unreadable file are shown to the user. The file node stays empty,
            // so selecting it again retries the load.
            this.Invoke(new MethodInvoker(() => MessageBox.Show(this, ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand)));
        }
        // Runs after both success and failure to hide the progress bar and clear its label.
        this.Invoke(new MethodInvoker(() =>
        {
            this.progressBar.Visible = false;
            this.progressLabel.Text = string.Empty;
        }));
    }

    /// <summary>
    /// Recursively copies the PST folder tree into tree nodes. Each node's text is the folder's
    /// display name and its Tag is the FolderInfo, which later code uses to tell folder nodes from
    /// file nodes.
    /// </summary>
    private void AddFolder(TreeNodeCollection nodes, FolderInfo folder)
    {
        TreeNode node = nodes.Add(folder.DisplayName);
        node.Tag = folder;
        foreach (FolderInfo subFolder in folder.GetSubFolders())
            this.AddFolder(node.Nodes, subFolder);
    }

    private void ShowFolder(FolderInfo folder)
    {
        // Reads every message of the folder into memory at once. This list is what the list view
        // items and the export handlers refer to.
        this.messages = new List<MapiMessage>(folder.EnumerateMapiMessages());
        this.messageListView.Items.Clear();
        // Fills five columns per message: sender, subject, delivery time, recipients and
        // attachment count.
        foreach (MapiMessage message in this.messages)
            this.messageListView.Items.Add(new ListViewItem(new string[5] { message.SenderName, message.Subject, message.DeliveryTime.ToString(), message.DisplayTo, message.Attachments.Count.ToString() }) { Tag = message });
        this.messageCount = this.messages.Count;
        this.messageCountLabel.Text = this.messageCount + " messages";
    }

    private void MessageListView_SelectedIndexChanged(object sender, EventArgs e)
    {
        // SelectedIndexChanged also fires when the selection is cleared. An empty selection is
        // ignored, so the previous preview stays.
        if (this.messageListView.SelectedItems.Count == 0)
            return;
        this.selectedMessage = (MapiMessage)this.messageListView.SelectedItems[0].Tag;
        this.fromLabel.Text = "From: " + this.selectedMessage.SenderName;
        this.toLabel.Text = "To: " + this.selectedMessage.DisplayTo;
        this.subjectLabel.Text = "Subject: " + this.selectedMessage.Subject;
        this.dateLabel.Text = "Date: " + this.selectedMessage.DeliveryTime;
        // When there is no HTML body, the plain text is HTML-encoded inside pre tags, so
        // characters like < show as written and line breaks are kept.
        this.previewWebBrowser.DocumentText = this.selectedMessage.BodyHtml ?? "<pre>" + WebUtility.HtmlEncode(this.selectedMessage.Body) + "</pre>";
        // Attachments come from the interpreter chosen by the message's MessageClass, and the
        // resulting list is kept so a list index maps back to its attachment.
        this.attachments = MailMessageInterpretorFactory.Instance.GetIntepretor(this.selectedMessage.MessageClass).Interpret(this.selectedMessage).Attachments;
        this.attachmentListView.Items.Clear();
        foreach (Aspose.Email.Mail.Attachment attachment in this.attachments)
            this.attachmentListView.Items.Add(attachment.Name);
    }

    private void AttachmentListView_DoubleClick(object sender, EventArgs e)
    {
        // Uses the first selected index. The list view items were added in the same order as
        // this.attachments.
        Aspose.Email.Mail.Attachment attachment = this.attachments[this.attachmentListView.SelectedIndices[0]];
        this.saveFileDialog.FileName = attachment.Name;
        if (this.saveFileDialog.ShowDialog(this) == DialogResult.OK)
            attachment.Save(this.saveFileDialog.FileName);
    }

    private void ExportMessages_Click(object sender, EventArgs e)
    {
        // Only the messages selected in the list are passed on, so with none selected the dialog
        // receives an empty list.
        List<MapiMessage> selected = new List<MapiMessage>();
        foreach (ListViewItem item in this.messageListView.SelectedItems)
            selected.Add((MapiMessage)item.Tag);
        new MessageDetailsForm(selected, this.IsUpgraded).ShowDialog(this);
    }

    private void ExportFolders_Click(object sender, EventArgs e)
    {
        // The export dialog clones the first root of this tree, so it sees the loaded files and
        // folders as they are now.
        new TreeExportOptionsForm(this.folderTreeView, this.IsUpgraded).ShowDialog(this);
    }

    private void Activation_Click(object sender, EventArgs e)
    {
        new ActivationForm().ShowDialog(this);
    }

    private void LicenseInfo_Click(object sender, EventArgs e)
    {
        new LicenseInfoForm().ShowDialog(this);
    }

    private void Exit_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }
}
