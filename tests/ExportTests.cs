/*
 * Drives the two export option forms through reflection and checks the files they write. Export
 * fills the fields both forms share, shows the form and clicks its handler while Dialogs.Answer
 * closes and collects message boxes. NewFolder gives a random temp path that is not created
 * beforehand. Folder tests build TreeExportOptionsForm on the tree of the viewer from
 * ViewerTests.OpenViewer and read the backup back with PersonalStorage.FromFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Aspose.Email.Outlook;
using Aspose.Email.Outlook.Pst;
using Xunit;

public class ExportTests
{
    // Sets the options that MessageDetailsForm and TreeExportOptionsForm share, clicks Export and
    // returns the message box texts; the destination is a new folder.
    private static List<string> Export(Form form, string destination, int format, DateTime? start = null, DateTime? end = null)
    {
        // Fields are found by name at run time, so a renamed field fails here with a
        // NullReferenceException rather than at compile time.
        Dialogs.Get<TextBox>(form, "destinationTextBox").Text = destination;
        // The tests expect format 1 to write mail-backup.pst, and formats 2, 3 and 6 to write
        // files named _516, then the subject, then _531, _533 or _539.
        Dialogs.Get<RadioButton>(form, "formatRadioButton" + format).Checked = true;
        Dialogs.Get<CheckBox>(form, "dateFilterCheckBox").Checked = start != null;
        if (start != null)
        {
            Dialogs.Get<DateTimePicker>(form, "startDatePicker").Value = start.Value;
            // end must be given whenever start is, since end.Value throws on null.
            Dialogs.Get<DateTimePicker>(form, "endDatePicker").Value = end.Value;
        }
        form.Show();
        return Dialogs.Answer(() => Dialogs.Click(form, "ExportButton_Click"));
    }

    private static string NewFolder()
    {
        return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    }

    private static List<MapiMessage> Messages(params string[] subjects)
    {
        // Message i is dated 1 March 2024 plus i days at midnight, except the third at 23:59, so
        // Before, Start, End and After fall on 1 March 00:00, 2 March 00:00, 3 March 23:59 and 4
        // March 00:00.
        return subjects.Select((subject, i) => ViewerTests.Message(subject, new DateTime(2024, 3, 1 + i, i == 2 ? 23 : 0, i == 2 ? 59 : 0, 0))).ToList();
    }

    private static bool Holds(string path, string text, Encoding encoding)
    {
        return encoding.GetString(File.ReadAllBytes(path)).Contains(text);
    }

    [Fact]
    public void ExportsSelectedMessagesAsEmlxAndMsg()
    {
        string emlx = NewFolder(), msg = NewFolder();
        Export(new MessageDetailsForm(Messages("First", "Second"), false), emlx, 2);
        Export(new MessageDetailsForm(Messages("First", "Second"), false), msg, 3);
        Assert.Equal(2, Directory.GetFiles(emlx).Length);
        Assert.True(Holds(Path.Combine(emlx, "_516Second_531"), "Subject: Second", Encoding.ASCII));
        Assert.True(Holds(Path.Combine(emlx, "_516Second_531"), "Body of Second", Encoding.ASCII));
        Assert.Equal(2, Directory.GetFiles(msg).Length);
        Assert.True(Holds(Path.Combine(msg, "_516First_533"), "Body of First", Encoding.Unicode));
    }

    [Fact]
    public void DateFilterKeepsBothEndDays()
    {
        string folder = NewFolder();
        // Start (2 March 00:00) lies before the 12:00 start time and End (3 March 23:59) after the
        // midnight end time, yet both are kept, so whole days are compared with both ends
        // included.
        Export(new MessageDetailsForm(Messages("Before", "Start", "End", "After"), false), folder, 6, new DateTime(2024, 3, 2, 12, 0, 0), new DateTime(2024, 3, 3));
        Assert.Equal(new[] { "_516End_539", "_516Start_539" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));
        Assert.True(Holds(Path.Combine(folder, "_516End_539"), "Body of End", Encoding.UTF8));
        // FileShare.None fails while any handle on the file is open, so this checks that the
        // export closed it.
        using (File.Open(Path.Combine(folder, "_516End_539"), FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
    }

    [Fact]
    public void MessagesWithTheSameNameAreBothWritten()
    {
        string folder = NewFolder();
        Export(new MessageDetailsForm(Messages("Same", "Same"), false), folder, 4);
        Assert.Equal(2, Directory.GetFiles(folder).Length);
    }

    // A message that cannot be saved, and a destination that cannot be created, are told and the
    // options stay open.
    [Fact]
    public void ExportFailuresAreTold()
    {
        string folder = NewFolder(), file = NewFolder();
        // A directory where First's file would go makes only that save fail.
        Directory.CreateDirectory(Path.Combine(folder, "_516First_539"));
        MessageDetailsForm form = new MessageDetailsForm(Messages("First", "Second"), false);
        Assert.Equal(new[] { "1 message(s) could not be exported." }, Export(form, folder, 6));
        Assert.True(form.Visible);
        Assert.True(File.Exists(Path.Combine(folder, "_516Second_539")));
        File.WriteAllText(file, "");
        // A destination under a file cannot be created, so both messages count as failed.
        Assert.Equal(new[] { "2 message(s) could not be exported." }, Export(new MessageDetailsForm(Messages("First", "Second"), false), Path.Combine(file, "out"), 2));
        Assert.Single(Export(CheckedFolders("Inbox"), Path.Combine(file, "out"), 1));
    }

    [Fact]
    public void EmptyDestinationIsTold()
    {
        Assert.Equal(new[] { "Please choose a destination folder." }, Export(new MessageDetailsForm(Messages("First"), false), " ", 2));
    }

    private static TreeExportOptionsForm CheckedFolders(params string[] names)
    {
        TreeExportOptionsForm form = new TreeExportOptionsForm(Dialogs.Get<TreeView>(ViewerTests.OpenViewer(out string folder), "folderTreeView"), false);
        foreach (TreeNode node in ViewerTests.FileNode(Dialogs.Get<TreeView>(form, "folderTreeView"), "mail.pst").Nodes[0].Nodes)
            node.Checked = names.Contains(node.Text);
        return form;
    }

    [Fact]
    public void ExportsCheckedFoldersAsPstBackup()
    {
        string folder = NewFolder();
        Export(CheckedFolders("Inbox", "Sent"), folder, 1);
        using (PersonalStorage backup = PersonalStorage.FromFile(Path.Combine(folder, "mail-backup.pst")))
        {
            Assert.Equal(new[] { "Inbox", "Sent" }, backup.RootFolder.GetSubFolders().Select(f => f.DisplayName));
            // Order survives the round trip because the stub writes 1.eml, 2.eml and so on, and
            // Load sorts by path length first, so 10.eml follows 9.eml.
            Assert.Equal(new[] { "First", "Second", "Third" }, backup.RootFolder.GetSubFolders()[0].EnumerateMapiMessages().Select(m => m.Subject));
            Assert.Equal("notes.txt", backup.RootFolder.GetSubFolders()[0].EnumerateMapiMessages().First().Attachments.Single().LongFileName);
        }
    }

    [Fact]
    public void ExportsCheckedFoldersAsMsgFiles()
    {
        string folder = NewFolder();
        Export(CheckedFolders("Sent"), folder, 3);
        Assert.Equal("_516Reply_533", Path.GetFileName(Directory.GetFiles(folder).Single()));
    }

    [Fact]
    public void DateFilterLimitsPstBackup()
    {
        string folder = NewFolder();
        // Sent stays as the second subfolder even though none of its messages falls in the range.
        Export(CheckedFolders("Inbox", "Sent"), folder, 1, new DateTime(2024, 3, 2), new DateTime(2024, 3, 3));
        using (PersonalStorage backup = PersonalStorage.FromFile(Path.Combine(folder, "mail-backup.pst")))
        {
            Assert.Equal(new[] { "Second", "Third" }, backup.RootFolder.GetSubFolders()[0].EnumerateMapiMessages().Select(m => m.Subject));
            Assert.Empty(backup.RootFolder.GetSubFolders()[1].EnumerateMapiMessages());
        }
    }

    [Fact]
    public void NothingCheckedIsTold()
    {
        string folder = NewFolder();
        Assert.Equal(new[] { "Please check the folders to export." }, Export(CheckedFolders(), folder, 1));
        // With nothing checked, the destination is never created.
        Assert.False(Directory.Exists(folder));
    }
}
