/*
 * Collects export options for a list of messages: a naming option, a destination folder, one of
 * six formats and an optional date range. It then opens ExportForm with those options and closes
 * itself when ExportForm returns OK. The static helpers GetFormat and GetDestination are also
 * called by TreeExportOptionsForm, so changing them affects both dialogs.
 */
using Aspose.Email.Outlook;
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

public sealed partial class MessageDetailsForm : Form
{
    /// <summary>
    /// When exporting, optionComboBox.SelectedItem is cast to string, so any entry chosen from
    /// these must be a string.
    /// </summary>
    internal static readonly object[] NamingOptions = new object[8] { LocalizedStrings._515, LocalizedStrings._517, LocalizedStrings._521, LocalizedStrings._523, LocalizedStrings._525, LocalizedStrings._527, LocalizedStrings._528, LocalizedStrings._529 };
    /// <summary>
    /// Ordered to match the format radio buttons, because GetFormat uses the position of the
    /// checked button as the index into this array.
    /// </summary>
    private static readonly string[] formats = new string[6] { LocalizedStrings._509, LocalizedStrings._530, LocalizedStrings._532, LocalizedStrings._534, LocalizedStrings._536, LocalizedStrings._538 };
    private bool IsUpgraded { get; set; }
    private IContainer components = null;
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

    private void ExportButton_Click(object sender, EventArgs e)
    {
        string destination = GetDestination(this, this.destinationTextBox);
        if (destination == null)
            return;
        // The date-filter flag and both picker values are passed through unchanged, and ExportForm
        // decides how to use them.
        if (new ExportForm(this.messages, (string)this.optionComboBox.SelectedItem, destination, GetFormat(this.formatRadioButton1, this.formatRadioButton2, this.formatRadioButton3, this.formatRadioButton4, this.formatRadioButton5, this.formatRadioButton6), this.dateFilterCheckBox.Checked, this.startDatePicker.Value, this.endDatePicker.Value).ShowDialog() == DialogResult.OK)
            this.Close();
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

    internal static string GetFormat(params RadioButton[] formatRadioButtons)
    {
        // Returns the entry at the position of the first checked button; for example, the third
        // button checked gives formats[2]. If no button is checked, FindIndex gives -1 and the
        // indexing throws IndexOutOfRangeException.
        return formats[Array.FindIndex(formatRadioButtons, radioButton => radioButton.Checked)];
    }

    // ExportForm puts each file name right after the destination, so it ends with a separator.
    internal static string GetDestination(Form owner, TextBox destinationTextBox)
    {
        // Text made only of whitespace counts as empty. A warning is shown and null tells the
        // caller to stop.
        if (destinationTextBox.Text.Trim() == string.Empty)
        {
            MessageBox.Show(owner, "Please choose a destination folder.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return null;
        }
        // Trailing separators are stripped and exactly one is added back, so C:\Out\\ becomes
        // C:\Out\. The text is otherwise not trimmed, so leading spaces remain.
        return destinationTextBox.Text.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }
}
