/*
 * Writes a .pst in a temporary folder with Aspose.Email, opens that folder in OutlookViewerForm,
 * and drives the viewer's tree, message list, preview and attachment saving through members
 * reached by name with Dialogs. OpenViewer creates the files and selects the .pst node. Select
 * waits on the viewer's loadThread, so every assertion sees a finished load. FileNode and Folder
 * walk the tree from the computer node to a file node, then through that file's root folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aspose.Email.Outlook;
using Aspose.Email.Outlook.Pst;
using Xunit;

public class ViewerTests
{
    /// <summary>
    /// SenderName is set because the preview's "From: Ann" assertion reads it rather than the
    /// sender address.
    /// </summary>
    internal static MapiMessage Message(string subject, DateTime delivered)
    {
        MapiMessage message = new MapiMessage("ann@example.test", "bob@example.test", subject, "Body of " + subject);
        message.SenderName = "Ann";
        message.DeliveryTime = delivered;
        return message;
    }

    // A folder holding one .pst written through the stand-in (Inbox with three messages, the first
    // with an attachment, and Sent with one) and one unreadable .ost; the viewer opens it and loads the .pst.
    internal static OutlookViewerForm OpenViewer(out string folder)
    {
        // A random subfolder of the temp path keeps each run's files apart. The attachment test
        // saves its output into this same folder.
        folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        File.WriteAllText(Path.Combine(folder, "broken.ost"), "not a pst");
        // The using block disposes the storage before the viewer opens the folder, so the .pst is
        // fully written when it is read.
        using (PersonalStorage storage = PersonalStorage.Create(Path.Combine(folder, "mail.pst"), FileFormatVersion.Unicode))
        {
            FolderInfo inbox = storage.RootFolder.AddSubFolder("Inbox");
            MapiMessage first = Message("First", new DateTime(2024, 3, 1, 9, 0, 0));
            // These three bytes are what the attachment test expects to read back from the saved
            // file.
            first.Attachments.Add("notes.txt", new byte[] { 1, 2, 3 });
            inbox.AddMessage(first);
            inbox.AddMessage(Message("Second", new DateTime(2024, 3, 2, 0, 0, 0)));
            inbox.AddMessage(Message("Third", new DateTime(2024, 3, 3, 23, 59, 0)));
            storage.RootFolder.AddSubFolder("Sent").AddMessage(Message("Reply", new DateTime(2024, 3, 4)));
        }
        OutlookViewerForm viewer = new OutlookViewerForm(false);
        viewer.Show();
        Dialogs.Call(viewer, "OpenFolder", folder);
        // Select returns only after the load ends, so callers find the file's folder nodes already
        // filled in.
        Select(viewer, FileNode(Dialogs.Get<TreeView>(viewer, "folderTreeView"), "mail.pst"));
        return viewer;
    }

    // The node of an opened file, under the computer node at the tree's root.
    internal static TreeNode FileNode(TreeView tree, string name)
    {
        return tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == name);
    }

    internal static TreeNode Folder(OutlookViewerForm viewer, string name)
    {
        // Nodes[0] under the file node is the store's root folder. Inbox and Sent are its
        // children.
        return FileNode(Dialogs.Get<TreeView>(viewer, "folderTreeView"), "mail.pst").Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == name);
    }

    internal static void Select(OutlookViewerForm viewer, TreeNode node)
    {
        Dialogs.Get<TreeView>(viewer, "folderTreeView").SelectedNode = node;
        // Setting SelectedNode can start a load on loadThread. DoEvents keeps the UI thread
        // pumping messages until the thread ends. The null check covers selections that start no
        // thread.
        while (Dialogs.Get<System.Threading.Thread>(viewer, "loadThread") != null && Dialogs.Get<System.Threading.Thread>(viewer, "loadThread").IsAlive)
            Application.DoEvents();
        // One final pass handles anything queued just before the thread finished.
        Application.DoEvents();
    }

    [Fact]
    public void OpensFolderBrowsesAndReadsMessage()
    {
        OutlookViewerForm viewer = OpenViewer(out string folder);
        // Both files get nodes, even the unreadable .ost. Sorting makes the check independent of
        // listing order.
        Assert.Equal(new[] { "broken.ost", "mail.pst" }, Dialogs.Get<TreeView>(viewer, "folderTreeView").Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t));
        Select(viewer, Folder(viewer, "Inbox"));
        // SubItems[1] is the subject column.
        Assert.Equal(new[] { "First", "Second", "Third" }, Dialogs.Get<ListView>(viewer, "messageListView").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
        Assert.Equal("3 messages", Dialogs.Get<ToolStripStatusLabel>(viewer, "messageCountLabel").Text);
        Dialogs.Get<ListView>(viewer, "messageListView").Items[0].Selected = true;
        Assert.Equal("Subject: First", Dialogs.Get<Label>(viewer, "subjectLabel").Text);
        Assert.Equal("From: Ann", Dialogs.Get<Label>(viewer, "fromLabel").Text);
        Assert.Equal("notes.txt", Dialogs.Get<ListView>(viewer, "attachmentListView").Items.Cast<ListViewItem>().Single().Text);
        string saved = Path.Combine(folder, "saved.txt");
        Dialogs.Get<TabControl>(viewer, "previewTabControl").SelectedIndex = 1;
        Dialogs.Get<ListView>(viewer, "attachmentListView").Items[0].Selected = true;
        // The callback acts only on the Save As dialog. It finds the file-name box by its
        // suggested text notes.txt, replaces that text with the target path and clicks Save.
        Dialogs.Answer(() => Dialogs.Click(viewer, "AttachmentListView_DoubleClick"), form =>
        {
            if (form.Text != "Save As")
                return;
            form.Controls.OfType<ComboBox>().Single(c => c.Text == "notes.txt").Text = saved;
            form.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
        });
        Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(saved));
    }

    [Fact]
    public void UnreadableFileIsToldAndViewerStaysUsable()
    {
        OutlookViewerForm viewer = OpenViewer(out string folder);
        TreeNode broken = FileNode(Dialogs.Get<TreeView>(viewer, "folderTreeView"), "broken.ost");
        // Selecting the .ost must produce exactly one message text and leave its node without
        // children.
        string shown = Assert.Single(Dialogs.Answer(() => Select(viewer, broken)));
        Assert.StartsWith("Not a readable .pst/.ost file", shown);
        Assert.Empty(broken.Nodes);
        // Loading the .pst's Sent folder afterwards shows that the failed .ost load left the
        // viewer usable. The count label keeps the plural wording even for one message.
        Select(viewer, Folder(viewer, "Sent"));
        Assert.Equal("1 messages", Dialogs.Get<ToolStripStatusLabel>(viewer, "messageCountLabel").Text);
    }
}
