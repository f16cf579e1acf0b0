/*
 * Parses the Date header with one pattern into day, month name, year, time and an optional zone.
 * It turns the zone into a minute offset and stores the result as local time. When the header is
 * missing or does not match, the value stays DateTime.MinValue.
 */
using System;
using System.Text.RegularExpressions;

namespace DRADETEC.Reader.Header
{
	/// <summary>
	/// The Date header of a message.
	/// </summary>
	public class DateTime
	{
		private System.DateTime value = System.DateTime.MinValue;

		/// <summary>
		/// Reads the Date header; a missing or unreadable one gives DateTime.MinValue.
		/// </summary>
		public DateTime(MailReader Reader)
		{
			Match m = Regex.Match(Reader.HeaderCollection["Date"] ?? "", @"(\d{1,2})\s+([A-Za-z]{3})\w*\s+(\d{2,4})\s+(\d{1,2}):(\d{2})(?::(\d{2}))?\s*([+-]\d{4}|[A-Za-z]+)?");
			// Each abbreviation is three characters long, so the found index divided by 3 gives
			// the month: "Mar" at index 6 gives 3.
			int month = "JanFebMarAprMayJunJulAugSepOctNovDec".IndexOf(m.Groups[2].Value, StringComparison.OrdinalIgnoreCase) / 3 + 1;
			if(!m.Success || month < 1){
				return;
			}
			int year = int.Parse(m.Groups[3].Value);
			if(year < 100){
				// Two-digit years are split at 50: "99" becomes 1999 and "07" becomes 2007.
				year += year < 50 ? 2000 : 1900;
			}
			string zone = m.Groups[7].Value.ToUpper();
			int offset = 0;
			if(zone.StartsWith("+") || zone.StartsWith("-")){
				// A numeric zone is hours then minutes: "+0930" gives 9*60+30 = 570 minutes.
				offset = (zone[0] == '-' ? -1 : 1) * (int.Parse(zone.Substring(1, 2)) * 60 + int.Parse(zone.Substring(3, 2)));
			}else{
				int i = "JST EDT EST CDT CST MDT MST PDT PST".IndexOf(zone);
				if(zone.Length == 3 && i >= 0){
					// Each name and its space take four characters, so i / 4 picks the entry:
					// "EST" at index 8 gives entry 2, -300 minutes.
					offset = new int[]{ 540, -240, -300, -300, -360, -360, -420, -420, -480 }[i / 4];
				}
			}
			int second = m.Groups[6].Success ? int.Parse(m.Groups[6].Value) : 0;
			value = new DateTimeOffset(year, month, int.Parse(m.Groups[1].Value), int.Parse(m.Groups[4].Value), int.Parse(m.Groups[5].Value), second, TimeSpan.FromMinutes(offset)).LocalDateTime;
		}

		/// <summary>
		/// The date as local time.
		/// </summary>
		public System.DateTime Value{
			get{ return value; }
		}
	}
}
