/*
 * Exports a list of MAPI messages to a folder on a worker thread while a small dialog shows
 * progress and offers a cancel button. The constructor stores the messages and options, and
 * loading the form starts a thread that runs RunExport. RunExport either adds every message in the
 * date range to one newly created personal storage file, or names and saves each message on its
 * own through ExportMessage, SaveMessage and GetUniqueFileName. The worker and the UI share
 * failedCount and the progress bar, and the worker reaches controls only through Invoke.
 * CompleteExport reports the tally and sets DialogResult.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Aspose.Email.Outlook.Pst;
using System.Text.RegularExpressions;
using Aspose.Email.Mail;
using Aspose.Email.Outlook;
using System.Threading;

public sealed class ExportForm : Form
{
	private List<MapiMessage> messages;
	private string outputFolder;
	private string saveFormat;
	private bool filterByDate;
	private DateTime startDate;
	private DateTime endDate;
	private string namingConvention;
	/// <summary>
	/// Each of these characters is replaced by '-' in the subject and sender parts of a file name.
	/// </summary>
	private char[] invalidFileNameChars = new char[14] {'\\', '/', ':', '*', '?', '\"', '<', '>', '|', '[', ']', '^', '`', '~'};
	private char[] duplicateSuffixChars = new char[13] {'0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '(', ')', ' '};
	private IContainer components = null;
	private Thread exportThread = null;
	/// <summary>
	/// Incremented on the worker for each message that fails, set to the full message count when
	/// the whole export fails, and read on the UI thread by CompleteExport.
	/// </summary>
	private int failedCount = 0;
	private ProgressBar progressBar;
	private Label statusLabel;
	private Button cancelButton;
	private PictureBox logoPictureBox;
	private Label bottomLabel;
	private Label middleLabel;
	private Label topLabel;


	/// <summary>
	/// InitializeComponent runs first, so the controls exist before the load handler can start the
	/// worker.
	/// </summary>
	public ExportForm(List<MapiMessage> messages, string namingConvention, string outputFolder, string saveFormat, bool filterByDate, DateTime startDate, DateTime endDate)
	{
		InitializeComponent();
		this.messages = messages;
		this.outputFolder = outputFolder;
		this.namingConvention = namingConvention;
		this.saveFormat = saveFormat;
		this.filterByDate = filterByDate;
		this.startDate = startDate;
		this.endDate = endDate;
	}

	private void ExportForm_Load(object sender, EventArgs e)
	{
		// The export runs on a worker thread so the dialog stays responsive; every control update
		// from it goes through Invoke. A failure outside one message's save, such as a destination
		// that cannot be created, counts every message as failed.
		exportThread = new Thread(delegate()
		{
			try
			{
				RunExport();
			}
			catch (Exception exception) when (!(exception is ThreadAbortException))
			{
				failedCount = messages.Count;
				Invoke(new MethodInvoker(CompleteExport));
			}
		});
		exportThread.Start();
	}

	/// <summary>
	/// ResetProgress runs first so that Maximum is set before any increment. CreateDirectory does
	/// nothing if the folder already exists.
	/// </summary>
	private void RunExport()
	{
	    Invoke(new MethodInvoker(ResetProgress) );
		Directory.CreateDirectory(outputFolder);
		if (saveFormat == LocalizedStrings._509)
		{
			// Colons from the current time are replaced by '-' because Windows file names cannot
			// contain ':'.
			PersonalStorage storage = PersonalStorage.Create(outputFolder + LocalizedStrings._510 + DateTime.Now.ToLongTimeString().Replace(':', '-') + LocalizedStrings._511, FileFormatVersion.Unicode);
			try
			{
				storage.Store.ChangeDisplayName(LocalizedStrings._512);
				FolderInfo folder = storage.CreatePredefinedFolder(LocalizedStrings._513, StandardIpmFolder.Inbox);
				foreach(MapiMessage message in messages)
				{
					// The date filter compares calendar dates only and keeps both ends. With a
					// range of 1 to 3 March, a message delivered on 3 March at 23:59 is kept, and
					// one delivered on 4 March at 00:01 is skipped.
					if (filterByDate && (message.DeliveryTime.Date < startDate.Date || message.DeliveryTime.Date > endDate.Date))
						continue;
					folder.AddMessage(message);
					Invoke(new MethodInvoker(delegate {progressBar.Value += 1;}));
				}
			}
			finally
			{
				// Disposing in finally closes the storage file even if AddMessage throws. The
				// exception then reaches the handler in ExportForm_Load.
				if (storage != null)
					storage.Dispose();
			}
		}
		else
		{
			foreach(MapiMessage message in messages)
			{
				if (filterByDate && (message.DeliveryTime.Date < startDate.Date || message.DeliveryTime.Date > endDate.Date))
					continue;
				ExportMessage(message);
				Invoke(new MethodInvoker(delegate {progressBar.Value += 1;}));
			}
		}
		Invoke(new MethodInvoker(CompleteExport));
	}

	private void ExportMessage(MapiMessage message)
	{
        Invoke(new MethodInvoker(delegate {
            statusLabel.Text = message.Subject;
        }));
		// Any failure while naming or saving one message is counted, that message is skipped and
		// the loop goes on with the next.
		try
		{
			// A subject longer than 25 characters is cut to its first 24. A subject of 25
			// characters or fewer is kept whole.
			string name = message.Subject != null && message.Subject.Length > 25 ? message.Subject.Substring(0, 24) : message.Subject;
			if (name == string.Empty || name == null)
				name = LocalizedStrings._514;
			else
			{
				foreach(char invalidChar in invalidFileNameChars)
					name = name.Replace(invalidChar, '-');
			}
			// A null sender is concatenated as an empty string in the sender-based names below.
			string sender = message.SentRepresentingName;
			if (!string.IsNullOrEmpty(sender))
			{
				foreach(char invalidChar in invalidFileNameChars)
					sender = sender.Replace(invalidChar, '-');
			}
			// The convention sets the order of subject, sender and delivery time. Each case
			// replaces ':' in the assembled part, and date formats using _522 also have '/'
			// replaced. The default case builds the same name as the _521 case.
			switch (namingConvention)
			{
				case LocalizedStrings._515:
					SaveMessage(message, outputFolder + LocalizedStrings._516 + name, saveFormat);
					break;
				case LocalizedStrings._517:
					// Substring(0, 10) keeps the first ten characters of the formatted delivery
					// time. A shorter result throws, and the catch below counts that message as
					// failed.
					SaveMessage(message, outputFolder + LocalizedStrings._516 + (name + LocalizedStrings._518 + message.DeliveryTime.ToString(LocalizedStrings._519).Substring(0, 10) + LocalizedStrings._520).Replace(':', '-'), saveFormat);
					break;
				case LocalizedStrings._521:
					SaveMessage(message, outputFolder + LocalizedStrings._516 + (name + LocalizedStrings._518 + message.DeliveryTime.ToString(LocalizedStrings._522).Replace('/', '-') + LocalizedStrings._520).Replace(':', '-'), saveFormat);
					break;
				case LocalizedStrings._523:
					SaveMessage(message, outputFolder + LocalizedStrings._516 + (LocalizedStrings._518 + message.DeliveryTime.ToString(LocalizedStrings._519).Substring(0, 10) + LocalizedStrings._524 + name).Replace(':', '-'), saveFormat);
					break;
				case LocalizedStrings._525:
					SaveMessage(message, outputFolder + LocalizedStrings._516 + (sender + LocalizedStrings._526 + name + LocalizedStrings._518 + message.DeliveryTime.ToString(LocalizedStrings._522).Replace('/', '-') + LocalizedStrings._520).Replace(':', '-'), saveFormat);
					break;
				case LocalizedStrings._527:
					SaveMessage(message, outputFolder + LocalizedStrings._516 + (sender + LocalizedStrings._526 + name + LocalizedStrings._518 + message.DeliveryTime.ToString(LocalizedStrings._519).Substring(0, 10) + LocalizedStrings._520).Replace(':', '-'), saveFormat);
					break;
				case LocalizedStrings._528:
					SaveMessage(message, outputFolder + LocalizedStrings._516 + (LocalizedStrings._518 + message.DeliveryTime.ToString(LocalizedStrings._522).Replace('/', '-') + LocalizedStrings._524 + sender + LocalizedStrings._526 + name).Replace(':', '-'), saveFormat);
					break;
				case LocalizedStrings._529:
					SaveMessage(message, outputFolder + LocalizedStrings._516 + (LocalizedStrings._518 + message.DeliveryTime.ToString(LocalizedStrings._519).Substring(0, 10) + LocalizedStrings._524 + sender + LocalizedStrings._526 + name).Replace(':', '-'), saveFormat);
					break;
				default:
					SaveMessage(message, outputFolder + LocalizedStrings._516 + (name + LocalizedStrings._518 + message.DeliveryTime.ToString(LocalizedStrings._522).Replace('/', '-') + LocalizedStrings._520).Replace(':', '-'), saveFormat);
					break;
			}
		}
		catch (Exception)
		{
			failedCount++;
		}
	}

	/// <summary>
	/// The interpreter chosen by message class turns the MapiMessage into a MailMessage. The format
	/// selects the extension and save options, and any unmatched format is saved the same way as
	/// _532. Every target path goes through GetUniqueFileName, so existing files are not
	/// overwritten.
	/// </summary>
	private void SaveMessage(MapiMessage message, string basePath, string format)
	{
		MailMessageInterpretor interpretor = MailMessageInterpretorFactory.Instance.GetIntepretor(message.MessageClass);
		MailMessage mailMessage = interpretor.Interpret(message);
		switch (format)
		{
			case LocalizedStrings._530:
				mailMessage.Save(GetUniqueFileName(basePath + LocalizedStrings._531, LocalizedStrings._531), new EmlSaveOptions(MailMessageSaveType.EmlxFormat));
				break;
			case LocalizedStrings._532:
				mailMessage.Save(GetUniqueFileName(basePath + LocalizedStrings._533, LocalizedStrings._533), SaveOptions.DefaultMsg);
				break;
			case LocalizedStrings._534:
				mailMessage.Save(GetUniqueFileName(basePath + LocalizedStrings._535, LocalizedStrings._535), SaveOptions.DefaultHtml);
				break;
			case LocalizedStrings._536:
				mailMessage.Save(GetUniqueFileName(basePath + LocalizedStrings._537, LocalizedStrings._537), SaveOptions.DefaultMhtml);
				break;
			case LocalizedStrings._538:
				// The plain-text branch writes only the body; the stream and writer are closed
				// once it is written.
				using (FileStream stream = new FileStream(GetUniqueFileName(basePath + LocalizedStrings._539, LocalizedStrings._539), FileMode.Create))
				using (TextWriter writer = new StreamWriter(stream))
				{
					writer.Write(mailMessage.Body);
					writer.Flush();
				}
				break;
			default:
				mailMessage.Save(GetUniqueFileName(basePath + LocalizedStrings._533, LocalizedStrings._533), SaveOptions.DefaultMsg);
				break;
		}
	}

	/// <summary>
	/// Returns the path unchanged when no such file exists. Otherwise it removes any counter
	/// already in the name and counts upward until it finds a free path. For example, if the
	/// existing name carries counter 2, the search tries 3 first.
	/// </summary>
	private string GetUniqueFileName(string path, string extension)
	{
		if (File.Exists(path))
		{
			string directory = Path.GetDirectoryName(path);
			string fileName = Path.GetFileNameWithoutExtension(path);
			string fileExtension = string.Empty;
			// An empty extension argument means the extension is taken from the path itself.
			if (extension == string.Empty)
				fileExtension = Path.GetExtension(path);
			else
				fileExtension = extension;
			int counter = 0;
			Regex counterRegex = new Regex(LocalizedStrings._540);
			Match match = counterRegex.Match(fileName);
			string separator = LocalizedStrings._541;
			if (match.Success)
			{
				// When the name already had a counter, the separator is dropped because the format
				// string places the counter again.
				separator = string.Empty;
				string counterText = match.Groups[1].Captures[0].Value;
				// int.Parse throws if the capture is not a number. ExportMessage then counts that
				// message as failed.
				counter = int.Parse(counterText);
				fileName = fileName.Replace(LocalizedStrings._542 + counterText + LocalizedStrings._520, string.Empty);
			}
			do
			{
				counter++;
				// The format string receives the name, counter, extension and separator in that
				// order. The loop ends at the first path that does not exist.
				path = Path.Combine(directory, string.Format(LocalizedStrings._544, fileName, counter, fileExtension, separator));
			}
			while (File.Exists(path));
		}
		return path;
	}

	private void cancelButton_MouseEnter(object sender, EventArgs e)
	{
		cancelButton.BackColor =  Color.FromArgb(67, 130, 197);
		cancelButton.ForeColor =  Color.White;
	}

	private void cancelButton_MouseLeave(object sender, EventArgs e)
	{
		cancelButton.BackColor = Color.White;
		cancelButton.ForeColor =  Color.FromArgb(67, 130, 197);
	}

	private void cancelButton_Click(object sender, EventArgs e)
	{
		// The load handler's exception filter excludes ThreadAbortException, so cancelling does
		// not also produce the failure report.
		exportThread.Abort();
		MessageBox.Show(LocalizedStrings._545, LocalizedStrings._546, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		Close();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds a fixed-size dialog: the minimum and maximum sizes are equal and the maximize and
	/// minimize boxes are off. Wiring Load here is what starts the export when the form is shown.
	/// </summary>
	private void InitializeComponent()
	{
		ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportForm));
        progressBar = new ProgressBar();
        statusLabel = new Label();
        cancelButton = new Button();
        this.logoPictureBox = new PictureBox();
        bottomLabel = new Label();
        middleLabel = new Label();
        topLabel = new Label();
		((ISupportInitialize)(this.logoPictureBox)).BeginInit();
		this.SuspendLayout();
		this.progressBar.Location = new Point(16, 165);
		this.progressBar.Name = LocalizedStrings._547;
		this.progressBar.Size = new Size(521, 23);
		this.progressBar.TabIndex = 0;
		this.statusLabel.Font = new Font(LocalizedStrings._548, 11.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.statusLabel.Location = new Point(19, 15);
		this.statusLabel.Name = LocalizedStrings._549;
		this.statusLabel.Size = new Size(518, 42);
		this.statusLabel.TabIndex = 19;
		this.statusLabel.Text = LocalizedStrings._550;
		this.cancelButton.BackColor = Color.White;
		this.cancelButton.FlatStyle = FlatStyle.Flat;
		this.cancelButton.Font = new Font(LocalizedStrings._551, 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.cancelButton.ForeColor = Color.FromArgb(67, 130, 197);
		this.cancelButton.Location = new Point(228, 205);
		this.cancelButton.Name = LocalizedStrings._552;
		this.cancelButton.Size = new Size(105, 31);
		this.cancelButton.TabIndex = 21;
		this.cancelButton.Text = LocalizedStrings._553;
		this.cancelButton.UseVisualStyleBackColor = false;
		this.cancelButton.Click += new EventHandler(cancelButton_Click);
		this.cancelButton.MouseEnter += new EventHandler(cancelButton_MouseEnter);
		this.cancelButton.MouseLeave += new EventHandler(cancelButton_MouseLeave);
		this.logoPictureBox.Image =  ImageResources.GetBitmap81();
		this.logoPictureBox.Location = new Point(18, 60);
		this.logoPictureBox.Name = LocalizedStrings._554;
		this.logoPictureBox.Size = new Size(81, 82);
		this.logoPictureBox.TabIndex = 22;
		this.logoPictureBox.TabStop = false;
		this.bottomLabel.AutoSize = true;
		this.bottomLabel.Font = new Font(LocalizedStrings._551, 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.bottomLabel.Location = new Point(127, 127);
		this.bottomLabel.Name = LocalizedStrings._556;
		this.bottomLabel.Size = new Size(70, 15);
		this.bottomLabel.TabIndex = 25;
		this.bottomLabel.Text = LocalizedStrings._557;
		this.middleLabel.AutoSize = true;
		this.middleLabel.Location = new Point(127, 95);
		this.middleLabel.Name = LocalizedStrings._558;
		this.middleLabel.Size = new Size(50, 13);
		this.middleLabel.TabIndex = 23;
		this.middleLabel.Text = LocalizedStrings._559;
		this.topLabel.AutoSize = true;
		this.topLabel.Location = new Point(127, 65);
		this.topLabel.Name = LocalizedStrings._560;
		this.topLabel.Size = new Size(56, 13);
		this.topLabel.TabIndex = 26;
		this.topLabel.Text = LocalizedStrings._561;
		this.AutoScaleDimensions = new SizeF(6f, 13f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new Size(551, 246);
		this.Controls.Add(this.topLabel);
		this.Controls.Add(this.bottomLabel);
		this.Controls.Add(this.middleLabel);
		this.Controls.Add(this.logoPictureBox);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.statusLabel);
		this.Controls.Add(this.progressBar);
		this.Icon = ((Icon)(resources.GetObject(LocalizedStrings._562)));
		this.MaximizeBox = false;
		this.MaximumSize = new Size(567, 285);
		this.MinimizeBox = false;
		this.MinimumSize = new Size(567, 285);
		this.Name = LocalizedStrings._563;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = LocalizedStrings._564;
		this.Load += new EventHandler(ExportForm_Load);
		((ISupportInitialize)(this.logoPictureBox)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
	/// <summary>
	/// Runs on the UI thread through Invoke. Maximum is the full message count, even when the date
	/// filter leaves some messages out.
	/// </summary>
	private void ResetProgress()
	{
		progressBar.Value = 0;
		progressBar.Maximum = messages.Count;
	}

	private void CompleteExport()
	{
		// Sets the bar to full whether or not every message passed the filter. Messages that could
		// not be saved are told, and the export then ends as Abort, not OK.
		progressBar.Value = progressBar.Maximum;
		statusLabel.Text = LocalizedStrings._713;
		if (failedCount > 0)
			MessageBox.Show(this, failedCount + " message(s) could not be exported.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		// A single failed message is enough to make the result Abort.
		this.DialogResult = failedCount > 0 ? DialogResult.Abort : DialogResult.OK;
	}
}
