/*
 * Holds a latitude or longitude as whole degrees, minutes, seconds and a direction letter. It
 * parses these from colon-separated text and turns them back into several text forms or a signed
 * decimal degree value. The parser and the formatters share the four public fields, so a value
 * parsed from one form can be printed in another.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace DallaRa
{
    public struct LatLongType
    {
        public int Deg, Min, Sec;
        public char Direction;
        /// <summary>
        /// Takes the last character as the direction and splits the rest on ':'. For example,
        /// "12:30:15N" gives Deg 12, Min 30, Sec 15 and Direction 'N'. More than four parts leaves
        /// the fields unchanged, and an empty string throws from Substring.
        /// </summary>
        public void StrToLatLongType(string str)
        {
            try
            {
                Direction = Convert.ToChar(str.Substring(str.Length - 1, 1));
                string s = str.Substring(0, str.Length - 1);
                char[] chrs = new char[1];
                chrs[0] = ':';
                string[] v = s.Split(chrs);
                switch (v.Length)
                {
                    case 1:
                        Deg = Convert.ToInt32(v[0]);
                        Min = 0;
                        Sec = 0;
                        break;
                    case 2:
                        Deg = Convert.ToInt32(v[0]);
                        Min = Convert.ToInt32(v[1]);
                        Sec = 0;
                        break;
                    case 3:
                        Deg = Convert.ToInt32(v[0]);
                        Min = Convert.ToInt32(v[1]);
                        // An empty third part comes from text like "12:30:N", where the colon
                        // before the direction leaves nothing after it, so seconds become 0.
                        if (v[2] != "")
                        {
                            Sec = Convert.ToInt32(v[2]);
                        }
                        else
                        {
                            Sec = 0;
                        }
                        break;
                    // Four parts come from the LatLongToStrFull form "12:30:15:N", whose trailing
                    // colon adds an empty fourth part that is ignored.
                    case 4:
                        Deg = Convert.ToInt32(v[0]);
                        Min = Convert.ToInt32(v[1]);
                        if (v[2] != "")
                        {
                            Sec = Convert.ToInt32(v[2]);
                        }
                        else
                        {
                            Sec = 0;
                        }
                        break;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        public void StrToLatLong(string str, int len)
        {
        }
        public double StrDeg()
        {
            // Only 'N' and 'E' count as positive and any other letter negates, so 12:30:00 S gives
            // -(12 + 0.5) = -12.5.
            int Km = ((Direction == 'N') || (Direction == 'E')) ? 1 : -1;
            return Km * (Deg + Min / 60.0 + Sec / 3600.0);
        }
        public string LatLongToStrFull()
        {
            // D2 pads each number to at least two digits, so 5 prints as 05.
            return string.Format("{0:D2}:{1:D2}:{2:D2}:{3}", Deg, Min, Sec, Direction);
        }
        public string LatLongToStrMuhurat()
        {
            return string.Format("{0:D2}:{1:D2}:{2:D2}{3}", Deg, Min, Sec, Direction);
        }
        public string LatLongToStrShort()
        {
            return string.Format("{0:D2}:{1:D2}:{2:D2}", Deg, Min, Sec);
        }
        public string LatLongToStr1()
        {
            return string.Format("{0:D2}:{1:D2}", Deg, Min);
        }
        public string LatLongToStr2()
        {
            return string.Format("{0:D2}:{1:D2}{2}", Deg, Min, Direction);
        }
    }
}
