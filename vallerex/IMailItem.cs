/*
 * Builds one list-view row for a message held in an IMailData: it reads the body and header,
 * parses each with MailReader, and fills the row with the date, sender, subject, the body's
 * FileCount and the UID. If the body stream throws while parsing, its bytes are saved to a file in
 * the per-user application data folder, read back as Shift_JIS, and every "=0A" is turned into a
 * line break. The result is written to a second file and parsed from there. Both files are deleted
 * on the two exits that follow the body parse.
 */
using System;
using System.IO;
using System.Text;
using System.Net.Mail;
using System.Web;
using System.Windows.Forms;
using System.Globalization;

using SMTP = DRADETEC.Net.SMTP;
using Form = System.Windows.Forms.Form;
using Point = System.Drawing.Point;
using DRADETEC;
using DRADETEC.Net;
using DRADETEC.Reader;
using DRADETEC.Reader.Header;
using ProgressBar = System.Windows.Forms.ProgressBar;
using File = System.IO.File;

namespace vallerex
{
    /// <summary>
    /// The constructor fills columns in this order: date as Text, then sender, subject, FileCount
    /// and UID as subitems; a failed ReadBody or ReadHeader returns the item without them.
    /// </summary>
    public class IMailItem : ListViewItem
    {
        public readonly IMailData IMailData;

        public IMailItem(IMailData IMailData)
        {
            this.IMailData = IMailData;
            // Both paths start as the folder; each gets a file name only inside the catch below.
            string repairedPath = Application.LocalUserAppDataPath;
            string rawPath = Application.LocalUserAppDataPath;
            if (!this.IMailData.ReadBody())
            {
                return;
            }

            MailReader bodyMr;
            try
            {
                // An exception of any type here selects the repair path.
                bodyMr = new MailReader(IMailData.DataStream, false);
            }
            catch
            {
                // When the body fails to parse, the raw bytes are saved, read back as Shift_JIS,
                // repaired and parsed again from a file.
                // DataStream is a new stream from byte 0 on each read; all of it is copied.
                System.IO.MemoryStream raw = new System.IO.MemoryStream();
                IMailData.DataStream.CopyTo(raw);
                rawPath += "\\Imap_stream.dat";
                System.IO.File.WriteAllBytes(rawPath, raw.ToArray());
                System.IO.StreamReader sr = new System.IO.StreamReader(rawPath, Encoding.GetEncoding("Shift_JIS")); String s = sr.ReadToEnd();
                sr.Close();
                CompareInfo c = System.Globalization.CultureInfo.CurrentCulture.CompareInfo;
                // OrdinalIgnoreCase also matches "=0a". For example, "ab=0Acd" becomes "ab\r\ncd".
                // Each pass searches again from the start, and the inserted CRLF cannot form a new
                // "=0A", so the loop ends.
                int num = c.IndexOf(s, "=0A", CompareOptions.OrdinalIgnoreCase);
                if (num >= 0)
                {
                    do
                    {
                        s = s.Substring(0, num) + "\r\n" + s.Substring(num + 3);
                        num = c.IndexOf(s, "=0A", CompareOptions.OrdinalIgnoreCase);
                    } while (num >= 0);
                }
                repairedPath += "\\decode_stream.dat";
                System.IO.StreamWriter sw = new System.IO.StreamWriter(repairedPath, false, Encoding.GetEncoding("shift_jis"));
                sw.Write(s); sw.Close();
                // From here the body is read from the repaired file, not from the stream.
                bodyMr = new MailReader(repairedPath, false);
            }

            if (!this.IMailData.ReadHeader())
            {
                // Both temp files are removed on this early exit as well, keyed only on the
                // repaired file existing.
                if (File.Exists(repairedPath)) { File.Delete(repairedPath); File.Delete(rawPath); }
                return;
            }

            MailReader headerMr = new MailReader(this.IMailData.HeaderStream, false);

            //---------日付---------
            System.DateTime date = new DRADETEC.Reader.Header.DateTime(headerMr).Value;
            // "/" in this custom format is replaced by the current culture's date separator.
            this.Text = date.ToString("yyyy/MM/dd HH:mm");
            //----------送信者---------
            String sender = headerMr.HeaderCollection["From"];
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

            this.SubItems.Add(Convert.ToString(bodyMr.FileCount));
            this.SubItems.Add(IMailData.UID);

            // repairedPath names a file only after the fallback ran. Otherwise it is the folder itself,
            // so nothing is deleted.
            if (File.Exists(repairedPath))
            {
                File.Delete(repairedPath);
                File.Delete(rawPath);
            }
        }
    }
}
