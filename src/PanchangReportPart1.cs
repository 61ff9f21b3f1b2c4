/*
 * Renders the panchang report page. It validates the query string, builds a SetClass for the
 * place, and installs it as the global GlobalFunction.ActiveSet. It then asks
 * Panchang.CallPanchangReport for sixteen hashtables, one per column, keyed by row index. Each
 * value is formatted by column: the weekday as a name, sunrise and sunset as clock times, and day
 * length and the ending columns as durations.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Web.UI.WebControls;

namespace DallaRa
{
    /// <summary>
    /// The work of the PanchangReport page (site/PanchangReport.aspx): the month's panchang from the given day at the
    /// given place, one table row for each row that Panchang.CallPanchangReport returns.
    /// </summary>
    public class PanchangReportPart1 : System.Web.UI.Page
    {
        protected Label Message;
        protected Table Report;

        protected void Page_Load(object sender, EventArgs e)
        {
            string date = Request.QueryString["date"], latitude = Request.QueryString["latitude"];
            string longitude = Request.QueryString["longitude"], zone = Request.QueryString["zone"];
            // Degrees may carry optional minutes and seconds, followed by a hemisphere letter. Any
            // invalid or missing parameter stops the page with only the usage message.
            if (!DateTime.TryParseExact(date, "d/M/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out _)
                || !Regex.IsMatch(latitude ?? "", @"^\d+(:\d+){0,2}[NS]$")
                || !Regex.IsMatch(longitude ?? "", @"^\d+(:\d+){0,2}[EW]$") || !Regex.IsMatch(zone ?? "", @"^\d+(:\d+){0,2}[EW]$"))
            {
                Message.Text = "Give a date and a place: ?date=01/01/2024&latitude=28:36:00N&longitude=77:12:00E&zone=82:30:00E "
                    + "(date as dd/mm/yyyy; the zone as the longitude of its meridian, 82:30:00E for +5:30).";
                return;
            }
            SetClass set = new SetClass();
            set.DOB.StrToDtType(date);
            set.Latitude.StrToLatLongType(latitude);
            set.Longitude.StrToLatLongType(longitude);
            set.Zone.StrToLatLongType(zone);
            // Panchang reads the place from this global, which SetTemporaryLocation also swaps, so
            // it must be set before the report call.
            GlobalFunction.ActiveSet = set;
            // The sixteen tables line up with the sixteen header cells.
            Hashtable[] c = new Hashtable[16];
            int rows = new Panchang().CallPanchangReport(set.DOB, out c[0], out c[1], out c[2], out c[3], out c[4], out c[5], out c[6],
                out c[7], out c[8], out c[9], out c[10], out c[11], out c[12], out c[13], out c[14], out c[15]);
            AddRow("Day", "Weekday", "Sunrise", "Sunset", "Day length", "Paksha", "Tithi", "ends", "Nakshatra", "ends", "Yoga", "ends",
                "Karan", "ends", "Rashi", "from");
            for (int row = 0; row < rows; row++)
            {
                string[] cells = new string[c.Length];
                for (int column = 0; column < c.Length; column++)
                {
                    object value = c[column][row];
                    double number = Convert.ToDouble(value);
                    // Columns 7, 9, 11, 13 and 15 count as endings.
                    bool ending = column > 5 && column % 2 == 1;
                    TmType time = new TmType();
                    if (value == null || ending && number == 0)   // 0: the ending is not before the next sunrise
                        cells[column] = "";
                    else if (column == 1)
                        cells[column] = ((DayOfWeek)(int)number).ToString();
                    else if (column == 2 || column == 3)
                        cells[column] = time.TimeStr(number);
                    else if (column == 4 || ending)
                    {
                        time.NumToTmType(number);
                        cells[column] = time.TimeToStr();
                    }
                    else
                        cells[column] = Convert.ToString(value);
                }
                AddRow(cells);
            }
        }

        /// <summary>
        /// Adds one cell per string to a new row at the end of Report.
        /// </summary>
        void AddRow(params string[] cells)
        {
            TableRow row = new TableRow();
            foreach (string cell in cells)
            {
                row.Cells.Add(new TableCell { Text = cell });
            }
            Report.Rows.Add(row);
        }
    }
}
