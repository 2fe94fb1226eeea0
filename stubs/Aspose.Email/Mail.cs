// Stand-in for the paid mail library, which no registry serves: a mail message and the files it saves
// (EML/EMLX and MHTML with MimeKit, MSG with MsgKit, HTML as its HTML body), and a License that
// applies nothing and unlocks nothing.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using MimeKit;

namespace Aspose.Email
{
    public class License
    {
        /// <summary>
        /// The name is ignored and nothing is checked, so a missing or invalid licence file passes
        /// silently, whereas Aspose's SetLicense throws.
        /// </summary>
        public void SetLicense(string name)
        {
        }
    }
}

namespace Aspose.Email.Mail
{
    public enum MailMessageSaveType
    {
        EmlxFormat,
        OutlookMessageFormatUnicode,
        MHtmlFormat,
        HtmlFormat
    }

    public class SaveOptions
    {
        internal SaveOptions(MailMessageSaveType saveType)
        {
            SaveType = saveType;
        }

        internal MailMessageSaveType SaveType { get; }
        public static SaveOptions DefaultMsg => new SaveOptions(MailMessageSaveType.OutlookMessageFormatUnicode);
        public static SaveOptions DefaultHtml => new SaveOptions(MailMessageSaveType.HtmlFormat);
        public static SaveOptions DefaultMhtml => new SaveOptions(MailMessageSaveType.MHtmlFormat);
    }

    public class EmlSaveOptions : SaveOptions
    {
        public EmlSaveOptions(MailMessageSaveType saveType) : base(saveType)
        {
        }
    }

    public class Attachment
    {
        internal readonly byte[] data;

        internal Attachment(string name, byte[] data)
        {
            Name = name;
            this.data = data;
        }

        public string Name { get; }

        public void Save(string path)
        {
            File.WriteAllBytes(path, data);
        }
    }

    public class MailMessage
    {
        private readonly MimeMessage mime;

        /// <summary>
        /// This constructor is internal, so outside this assembly a message comes only from
        /// Interpret; Aspose's MailMessage has a public constructor and a static Load.
        /// </summary>
        internal MailMessage(MimeMessage mime, List<Attachment> attachments)
        {
            this.mime = mime;
            Attachments = attachments;
        }

        public string Subject => mime.Subject;
        public string Body => mime.TextBody;
        public string HtmlBody => mime.HtmlBody;
        public List<Attachment> Attachments { get; }

        public void Save(string path, SaveOptions options)
        {
            string html = HtmlBody ?? "<pre>" + WebUtility.HtmlEncode(Body) + "</pre>";
            switch (options.SaveType)
            {
                case MailMessageSaveType.EmlxFormat:
                    MemoryStream eml = new MemoryStream();
                    mime.WriteTo(eml);
                    using (FileStream file = File.Create(path))
                    {
                        byte[] count = Encoding.ASCII.GetBytes(eml.Length + "\n");
                        byte[] plist = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<plist version=\"1.0\">\n<dict>\n\t<key>flags</key>\n\t<integer>0</integer>\n</dict>\n</plist>\n");
                        file.Write(count, 0, count.Length);
                        eml.WriteTo(file);
                        file.Write(plist, 0, plist.Length);
                    }
                    break;
                case MailMessageSaveType.HtmlFormat:
                    File.WriteAllText(path, html);
                    break;
                case MailMessageSaveType.MHtmlFormat:
                    MimeMessage mhtml = new MimeMessage(mime.From, mime.To, Subject, new TextPart("html") { Text = html });
                    mhtml.Date = mime.Date;
                    mhtml.WriteTo(path);
                    break;
                case MailMessageSaveType.OutlookMessageFormatUnicode:
                    MailboxAddress from = mime.From.Mailboxes.First();
                    using (MsgKit.Email msg = new MsgKit.Email(new MsgKit.Sender(from.Address, from.Name), Subject))
                    {
                        foreach (MailboxAddress to in mime.To.Mailboxes)
                            msg.Recipients.AddTo(to.Address, to.Name);
                        msg.BodyText = Body;
                        msg.BodyHtml = HtmlBody;
                        msg.SentOn = mime.Date.UtcDateTime;
                        foreach (Attachment attachment in Attachments)
                            msg.Attachments.Add(new MemoryStream(attachment.data), attachment.Name);
                        msg.Save(path);
                    }
                    break;
            }
        }
    }
}
