/*
 * Builds one list-view row for a message held in a MailData, using the same columns as IMailItem:
 * date as Text, then sender, subject, the body's FileCount and the UID. There is no repair
 * fallback, so a body that fails to parse ends the constructor with that exception.
 */
using System;
using System.Net.Mail;
using System.Web;
using System.Windows.Forms;

using SMTP = DRADETEC.Net.SMTP;
using Form = System.Windows.Forms.Form;
using Point = System.Drawing.Point;
using DRADETEC;
using DRADETEC.Net;
using DRADETEC.Reader;
using DRADETEC.Reader.Header;
using ProgressBar = System.Windows.Forms.ProgressBar;

namespace vallerex
{
    public class MailItem : ListViewItem
    {
        public readonly MailData MailData;

        public MailItem(MailData MailData)
        {
            this.MailData = MailData;
            // On a failed body read the item keeps no text or subitems.
            if (!this.MailData.ReadBody())
            {
                return;
            }
            // This parse is not wrapped, so any exception reaches whoever creates the item.
            MailReader bodyMr = new MailReader(this.MailData.DataStream, false);
            if (!this.MailData.ReadHeader())
            {
                return;
            }

            MailReader headerMr = new MailReader(this.MailData.HeaderStream, false);

            //---------日付---------
            System.DateTime date = new DRADETEC.Reader.Header.DateTime(headerMr).Value;
            this.Text = date.ToString("yyyy/MM/dd HH:mm");
            //----------送信者---------
            String sender = headerMr.HeaderCollection["From"];
            // An empty From header shows the fixed "UnKnown sender." text instead.
            if (sender != "")
            {
                this.SubItems.Add(headerMr.HeaderCollection["From"]);
            }
            else
            {
                //UnKnwon senderになる一つ目の条件
                this.SubItems.Add("UnKnown sender.");
            }
            //----------件名-------------
            String subject = headerMr.HeaderCollection["Subject"];
            // A subject that is only "\n" counts as missing, like an empty one.
            if (subject == "" || subject == "\n")
            {
                //No subjectになる二つ目の条件
                this.SubItems.Add("No subject");
            }
            else
            {
                this.SubItems.Add(headerMr.HeaderCollection["Subject"]);
            }

            // FileCount comes from the body reader, not from the header reader.
            this.SubItems.Add(Convert.ToString(bodyMr.FileCount));
            this.SubItems.Add(MailData.UID);
        }
    }
}
