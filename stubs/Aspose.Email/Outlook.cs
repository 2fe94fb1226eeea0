// Stand-in for the paid mail library, which no registry serves: MAPI messages, read from and written
// to MIME with MimeKit; only the members the program calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MimeKit;

namespace Aspose.Email.Outlook
{
    public class MapiAttachment
    {
        public string LongFileName { get; set; }
        public byte[] BinaryData { get; set; }
    }

    public class MapiAttachmentCollection : List<MapiAttachment>
    {
        public void Add(string name, byte[] data)
        {
            Add(new MapiAttachment { LongFileName = name, BinaryData = data });
        }
    }

    public class MapiMessage
    {
        public MapiMessage(string from, string to, string subject, string body)
        {
            SenderEmailAddress = from;
            SenderName = from;
            DisplayTo = to;
            Subject = subject;
            Body = body;
        }

        public string Subject { get; set; }
        public string SenderName { get; set; }
        public string SenderEmailAddress { get; set; }
        public string SentRepresentingName => SenderName;
        public string DisplayTo { get; set; }
        public DateTime DeliveryTime { get; set; }
        public string Body { get; set; }
        public string BodyHtml { get; set; }
        public string MessageClass { get; set; } = "IPM.Note";
        public MapiAttachmentCollection Attachments { get; } = new MapiAttachmentCollection();

        internal static MapiMessage FromMime(MimeMessage mime)
        {
            MailboxAddress from = mime.From.Mailboxes.FirstOrDefault();
            MapiMessage message = new MapiMessage(from?.Address, mime.Headers[HeaderId.To], mime.Subject, mime.TextBody);
            message.SenderName = string.IsNullOrEmpty(from?.Name) ? from?.Address : from.Name;
            message.BodyHtml = mime.HtmlBody;
            message.DeliveryTime = mime.Date.DateTime;
            foreach (MimeEntity part in mime.BodyParts.Where(p => p.IsAttachment || p is MessagePart))
            {
                MemoryStream data = new MemoryStream();
                if (part is MessagePart attached)
                    attached.Message.WriteTo(data);
                else
                    ((MimePart)part).Content.DecodeTo(data);
                message.Attachments.Add(part.ContentDisposition?.FileName ?? (part as MessagePart)?.Message.Subject + ".eml", data.ToArray());
            }
            return message;
        }

        internal MimeMessage ToMime()
        {
            BodyBuilder body = new BodyBuilder { TextBody = Body, HtmlBody = BodyHtml };
            foreach (MapiAttachment attachment in Attachments)
                body.Attachments.Add(attachment.LongFileName, attachment.BinaryData);
            MimeMessage mime = new MimeMessage { Subject = Subject ?? string.Empty, Body = body.ToMessageBody() };
            mime.From.Add(new MailboxAddress(SenderName, SenderEmailAddress ?? string.Empty));
            if (!string.IsNullOrEmpty(DisplayTo))
                mime.Headers.Add(HeaderId.To, DisplayTo);
            if (DeliveryTime != DateTime.MinValue)
                mime.Date = DeliveryTime;
            return mime;
        }
    }

    public class MailMessageInterpretor
    {
        public Mail.MailMessage Interpret(MapiMessage message)
        {
            return new Mail.MailMessage(message.ToMime(), message.Attachments.Select(a => new Mail.Attachment(a.LongFileName, a.BinaryData)).ToList());
        }
    }

    public class MailMessageInterpretorFactory
    {
        public static MailMessageInterpretorFactory Instance { get; } = new MailMessageInterpretorFactory();

        /// <summary>
        /// The message class is ignored and every call returns a new plain-mail interpretor,
        /// whereas Aspose chooses the interpretor by message class.
        /// </summary>
        public MailMessageInterpretor GetIntepretor(string messageClass)
        {
            return new MailMessageInterpretor();
        }
    }
}
