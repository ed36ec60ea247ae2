/*
 * Describes one email to send: recipient, subject, body, optional bank, and an attachment held as
 * a string with its name, extension and image size.
 */
using System;
using Framework.Definitions.Transform;

namespace Common.Message.UserMessages
{
    public class SendEmailReq : TransformRequestBase
    {
        public string EmailTo { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        public Int64? BankId { get; set; }

        public String EmailAttachment { get; set; }

        /// <summary>
        /// ImageWidth and ImageHeight are ints that default to 0 when not set.
        /// </summary>
        public int ImageWidth { get; set; }

        public int ImageHeight { get; set; }

        public string ReceiptNo { get; set; }

        public string AttachedFileExtension { get; set; }

        public string AttachedFileName { get; set; }
    }
}
