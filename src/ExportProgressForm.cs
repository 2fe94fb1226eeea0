using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email.Outlook;

public sealed partial class ExportProgressForm : Form
{
    private string pstPath;
    private string startupPath;
    private bool isUpgraded;
    private DateTime startDate;
    private DateTime endDate;
    private bool preserveFolders;
    private bool cancelRequested = false;
    private TreeView sourceTreeView = new TreeView();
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
    private IContainer components = (IContainer)null;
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
        this.sourceTreeView.Nodes.Add((TreeNode)Source.Nodes[0].Clone());
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }
}
