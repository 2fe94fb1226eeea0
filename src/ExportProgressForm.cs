/*
 * Copies the checked folders of a clone of the caller's tree into a new Unicode PST at
 * backupFilePath, on a background thread started when the form loads. RunExport creates the
 * destination directory and the storage, names the store after pstPath, and hands the cloned root
 * to the recursive CopyFolders. cancelRequested is set by the Cancel button and checked between
 * folders. The final DialogResult is Cancel or OK depending on that flag. Worker code changes the
 * label, the progress bar and the result only through Invoke.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email.Outlook;
using Aspose.Email.Outlook.Pst;

public sealed partial class ExportProgressForm : Form
{
    private string pstPath;
    private string startupPath;
    private bool isUpgraded;
    private DateTime startDate;
    private DateTime endDate;
    private bool preserveFolders;
    private bool cancelRequested = false;
    /// <summary>
    /// Holds a clone of the caller's first root node, so the export reads a snapshot that keeps the
    /// checked states and tags.
    /// </summary>
    private TreeView sourceTreeView = new TreeView();
    /// <summary>
    /// Each of these characters in a folder name is replaced with '-' before the name is used for a
    /// subfolder and shown in the status label.
    /// </summary>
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
    private string backupFilePath;
    private IContainer components = null;
    private Thread exportThread;
    private Button cancelButton;
    private ProgressBar progressBar;
    private Label statusLabel;

    public ExportProgressForm(TreeView Source, string BackupFilePath, string PST_Path, string StartupPath, bool Upgrade, DateTime StartDate, DateTime EndDate, bool PreserveFolder)
    {
        this.InitializeComponent();
        this.pstPath = PST_Path;
        this.backupFilePath = BackupFilePath;
        this.startupPath = StartupPath;
        this.isUpgraded = Upgrade;
        this.startDate = StartDate;
        this.endDate = EndDate;
        this.preserveFolders = PreserveFolder;
        // Source must have at least one root node. Only Nodes[0] is cloned, so any other roots are
        // ignored.
        this.sourceTreeView.Nodes.Add((TreeNode)Source.Nodes[0].Clone());
    }

    private void ExportProgressForm_Load(object sender, EventArgs e)
    {
        // Maximum is the count of every node in the clone, counted recursively and including the
        // root. CopyFolders moves the bar forward once for each node below the root.
        this.progressBar.Maximum = this.sourceTreeView.GetNodeCount(true);
        // A backup that cannot be written, such as to a destination that cannot be created, is told
        // and ends as Abort.
        this.exportThread = new Thread(() =>
        {
            try
            {
                this.RunExport();
            }
            catch (Exception exception)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    MessageBox.Show(this, exception.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.DialogResult = DialogResult.Abort;
                }));
            }
        });
        this.exportThread.Start();
    }

    private void RunExport()
    {
        // The directory of the backup path is created first. CreateDirectory does nothing if the
        // directory already exists.
        Directory.CreateDirectory(Path.GetDirectoryName(this.backupFilePath));
        // The finally block below disposes the storage even when copying throws, and the exception
        // then reaches the catch in ExportProgressForm_Load.
        PersonalStorage storage = PersonalStorage.Create(this.backupFilePath, FileFormatVersion.Unicode);
        try
        {
            storage.Store.ChangeDisplayName(Path.GetFileNameWithoutExtension(this.pstPath));
            this.CopyFolders(this.sourceTreeView.Nodes[0], storage.RootFolder);
        }
        finally
        {
            storage.Dispose();
        }
        // Reached only when the copy finished or stopped on request. After a cancel request the
        // result is Cancel, and the partly written file is left on disk.
        this.Invoke(new MethodInvoker(() => this.DialogResult = this.cancelRequested ? DialogResult.Cancel : DialogResult.OK));
    }

    // Checked folders are copied with their messages inside the date range; with preserveFolders each
    // one becomes a subfolder of the copy of its parent, else all messages go into the root folder.
    private void CopyFolders(TreeNode parentNode, FolderInfo parent)
    {
        foreach (TreeNode node in parentNode.Nodes)
        {
            // Cancellation is checked before each node. A request therefore stops after the
            // current folder's messages, and each level of the recursion returns in turn.
            if (this.cancelRequested)
                return;
            // Unchecked nodes, and nodes whose tag is not a FolderInfo, keep the parent's target.
            // Their checked descendants are still copied, into that target.
            FolderInfo target = parent;
            FolderInfo folder = node.Tag as FolderInfo;
            if (node.Checked && folder != null)
            {
                string name = folder.DisplayName;
                foreach (char invalidChar in this.invalidFileNameChars)
                    name = name.Replace(invalidChar, '-');
                if (this.preserveFolders)
                    target = parent.AddSubFolder(name);
                this.Invoke(new MethodInvoker(() => this.statusLabel.Text = name));
                foreach (MapiMessage message in folder.EnumerateMapiMessages())
                {
                    // Only calendar dates are compared, so both ends are inclusive. For example,
                    // with start and end both on the 3rd, a message delivered late on the 3rd
                    // still passes.
                    if (message.DeliveryTime.Date >= this.startDate.Date && message.DeliveryTime.Date <= this.endDate.Date)
                        target.AddMessage(message);
                }
            }
            // The progress bar moves once per node, whether the node is checked or not.
            this.Invoke(new MethodInvoker(() => this.progressBar.Value += 1));
            this.CopyFolders(node, target);
        }
    }

    private void CancelButton_Click(object sender, EventArgs e)
    {
        // This only sets a flag, and the worker sees it at its next check in CopyFolders.
        this.cancelRequested = true;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }
}
