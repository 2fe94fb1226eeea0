using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email.Mail;
using Aspose.Email.Outlook;

public sealed partial class OutlookViewerForm : Form
{
    private List<MapiMessage> messages;
    private List<Aspose.Email.Mail.Attachment> attachments = new List<Aspose.Email.Mail.Attachment>();
    private Thread loadThread;
    private Thread exportThread;
    private MapiMessage selectedMessage;
    private string selectedFilePath;
    private int messageCount = 0;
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
    private IContainer components = (IContainer)null;
    private MenuStrip mainMenuStrip;
    private ToolStripMenuItem mainMenuItem1;
    private ToolStripMenuItem mainMenuItem2;
    private FileSystemWatcher fileSystemWatcher;
    private ToolStrip mainToolStrip;
    private ToolStripButton toolStripButton1;
    private ToolStripButton toolStripButton2;
    private ToolStripButton fullVersionButton1;
    private ToolStripButton fullVersionButton2;
    private ImageList treeImageList;
    private ImageList listImageList;
    private ContextMenuStrip treeContextMenu;
    private ToolStripMenuItem treeMenuItem1;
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
    private Label headerLabel1;
    private Label headerLabel2;
    private Label headerLabel3;
    private Label headerLabel4;
    private TreeView folderTreeView;
    private SplitContainer messageSplitContainer;
    private ListView messageListView;
    private ColumnHeader messageColumn1;
    private ColumnHeader messageColumn2;
    private ColumnHeader messageColumn3;
    private ColumnHeader messageColumn4;
    private ColumnHeader messageColumn5;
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
    private ToolStripStatusLabel statusLabel1;
    private ToolStripStatusLabel statusLabel2;
    private LinkLabel linkLabel;
    private ListView attachmentListView;
    private ImageList imageList1;
    private ImageList imageList2;
    private ImageList imageList3;
    private ToolStripButton toolStripButton3;
    private FolderBrowserDialog folderBrowserDialog;
    private ToolStripMenuItem menuItem1;
    private ToolStripMenuItem menuItem2;
    private ToolStripMenuItem menuItem3;
    private ToolStripMenuItem menuItem4;
    private ToolStripMenuItem menuItem5;
    private ToolStripMenuItem menuItem6;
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
        Aspose.Email.License license = new Aspose.Email.License();
        license.SetLicense(LocalizedStrings.GetString(5667316));
        this.messages = new List<MapiMessage>();
        this.previewTabControl.Location = new Point(0, 110);
        this.previewTabControl.Height = 535;
        this.headerPanel.Size = new Size(450, 120);
        this.computerNode = new TreeNode(Environment.MachineName, 0, 0);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }
}
