/*
 * Builds the panchang festival report for a day, month, year or span of months, and converts
 * between transit-table rows and tithi numbers. PanchangYearlyFestivalReport first checks that the
 * day's sunrise lies within the StartDate/EndDate span of TransitHeader. It then derives a padded
 * scan range and an unpadded report window, loads data for the scan range with FillBinaryData, and
 * lets CalcFestivals fill the five hashtables. SetTemporaryLocation and RestoreLocation swap the
 * global GlobalFunction.ActiveSet place and must be called as a pair, since the saved values live
 * in one set of fields. GetMahOnTithi scans transit rows between two sunrises for a given tithi.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;

namespace DallaRa
{
  public partial class Panchang
  {
    /// <summary>
    /// pMonthYearFlag picks the span: 1 a month, 2 a year, 3 sixteen months, any other value that
    /// many months without padding. Returns 0 when the day falls outside the transit data or when
    /// anything throws.
    /// </summary>
    public int PanchangYearlyFestivalReport(DtType piday, string PanchangFestivals, byte pMonthYearFlag, out Hashtable strFestival, out Hashtable strDate, out Hashtable strFestivalEventVal, out Hashtable strFestivalType, out Hashtable strFestivalVaar, byte langcode)
    {
      // The out tables are created before any early return, so callers always receive non-null
      // tables, even if those tables are empty.
      strFestival = new Hashtable();
      strDate = new Hashtable();
      strFestivalEventVal = new Hashtable();
      strFestivalType = new Hashtable();
      strFestivalVaar = new Hashtable();
      // Each call replaces the shared festivalTable field with a new, empty nine-column table.
      this.festivalTable = new DataTable();
      DataColumnCollection columns = this.festivalTable.Columns;
      DataColumn[] dataColumns = new DataColumn[9]
      {
        new DataColumn("GroupID", typeof (int)),
        new DataColumn("GroupName", typeof (string)),
        new DataColumn("Day", typeof (int)),
        new DataColumn("Month", typeof (int)),
        new DataColumn("Year", typeof (int)),
        new DataColumn("Vaar", typeof (int)),
        new DataColumn("FestName", typeof (string)),
        new DataColumn("Rule", typeof (string)),
        new DataColumn("Type", typeof (string))
      };
      columns.AddRange(dataColumns);
      int result = 0;
      try
      {
        TmType pidt = new TmType();
        pidt.StrToTmType("12:00:00");
        Astronomy objAstronomy = new Astronomy();
        // Both sides of the range check compare sunrises, so the time of day within piday does not
        // matter.
        double daySunRise = objAstronomy.SunRise(objAstronomy.Days(piday, pidt));
        string strCommandText = "Select StartDate from TransitHeader";
        double transitSunRise = objAstronomy.SunRise(Convert.ToDouble(DBModule.GetExecuteScalar(strCommandText, "LeoMaster", true)));
        if (daySunRise < transitSunRise)
          return result;
        strCommandText = "Select EndDate from TransitHeader";
        transitSunRise = objAstronomy.SunRise(Convert.ToDouble(DBModule.GetExecuteScalar(strCommandText, "LeoMaster", true)));
        if (daySunRise > transitSunRise)
          return result;
        // Sub-events are loaded before the data and the festival calculation, which come after it.
        this.FillSubEvents(PanchangFestivals, langcode);
        DtType fromDate = new DtType();
        DateTime rangeStart;
        DateTime rangeEnd;
        DateTime reportStart;
        DateTime reportEnd;
        // These globals are shared state, and GetMahOnTithi sets the same pair.
        GlobalFunction.Lmt = 12964.0;
        GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000.0;
        fromDate.Day = piday.Day;
        // Every positive flag starts the period on the first of the month, so only flag 0 keeps
        // the given day.
        if (pMonthYearFlag >= 1)
          fromDate.Day = 1;
        fromDate.Month = piday.Month;
        fromDate.Year = piday.Year;
        DateTime periodStart = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day);
        if (pMonthYearFlag == 1)
        {
          // Example: flag 1 with 15/3/2024 gives periodStart 1/3/2024, a range from 25/2/2024 to
          // 6/4/2024, and a report window ending 31/3/2024.
          rangeStart = periodStart.AddDays(-5.0);
          rangeEnd = periodStart.AddMonths(1).AddDays(5.0);
        }
        else if (pMonthYearFlag == 2)
        {
          rangeStart = periodStart.AddDays(-5.0);
          rangeEnd = periodStart.AddYears(1).AddDays(5.0);
        }
        else if (pMonthYearFlag == 3)
        {
          rangeStart = periodStart.AddDays(-5.0);
          rangeEnd = periodStart.AddMonths(16).AddDays(5.0);
        }
        else
        {
          rangeStart = periodStart.AddDays(0.0);
          // Example: flag 6 with 15/3/2024 gives a range of 1/3/2024 to 31/8/2024, with no
          // padding.
          rangeEnd = periodStart.AddMonths(pMonthYearFlag).AddDays(-1.0);
        }
        // The report window has no five-day padding, and CalcFestivals receives both the window
        // and the range.
        reportStart = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day);
        if (pMonthYearFlag == 1)
          reportEnd = reportStart.AddMonths(1).AddDays(-1.0);
        else if (pMonthYearFlag == 2)
          reportEnd = reportStart.AddYears(1).AddDays(-1.0);
        else if (pMonthYearFlag == 3)
          reportEnd = reportStart.AddMonths(16).AddDays(-1.0);
        else
          reportEnd = reportStart.AddMonths(pMonthYearFlag).AddDays(-1.0);
        // fromDate is reused and now holds the padded start. It goes to CalcFestivals by ref.
        fromDate.Day = rangeStart.Day;
        fromDate.Month = rangeStart.Month;
        fromDate.Year = rangeStart.Year;
        DtType toDate = new DtType();
        toDate.Day = rangeEnd.Day;
        toDate.Month = rangeEnd.Month;
        toDate.Year = rangeEnd.Year;
        // Data must cover the padded range before CalcFestivals runs.
        this.FillBinaryData(fromDate, toDate);
        result = this.CalcFestivals(ref piday, out strFestival, out strDate, out strFestivalEventVal, out strFestivalType, out strFestivalVaar, langcode, ref fromDate, rangeStart, rangeEnd, reportStart, reportEnd);
      }
      catch (Exception)
      {
      }
      // If CalcFestivals throws, the method still returns 0.
      return result;
    }

    /// <summary>
    /// Only the text forms of the current place are kept, so calling this twice before
    /// RestoreLocation loses the first saved place. The degree fields are re-derived from the new
    /// text.
    /// </summary>
    private void SetTemporaryLocation(string latitude, string longitude, string zone)
    {
      this.savedLatitude = GlobalFunction.ActiveSet.Latitude.LatLongToStrFull();
      this.savedLongitude = GlobalFunction.ActiveSet.Longitude.LatLongToStrFull();
      this.savedZone = GlobalFunction.ActiveSet.Zone.LatLongToStrFull();
      GlobalFunction.ActiveSet.Latitude.StrToLatLongType(latitude);
      GlobalFunction.ActiveSet.Longitude.StrToLatLongType(longitude);
      GlobalFunction.ActiveSet.Zone.StrToLatLongType(zone);
      GlobalFunction.ActiveSet.dZone = GlobalFunction.ActiveSet.Zone.StrDeg();
      GlobalFunction.ActiveSet.dLongitude = GlobalFunction.ActiveSet.Longitude.StrDeg();
      GlobalFunction.ActiveSet.dLatitude = GlobalFunction.ActiveSet.Latitude.StrDeg();
    }

    /// <summary>
    /// Re-parses the saved text and recomputes dZone, dLongitude and dLatitude so they match it
    /// again.
    /// </summary>
    private void RestoreLocation()
    {
      GlobalFunction.ActiveSet.Latitude.StrToLatLongType(this.savedLatitude);
      GlobalFunction.ActiveSet.Longitude.StrToLatLongType(this.savedLongitude);
      GlobalFunction.ActiveSet.Zone.StrToLatLongType(this.savedZone);
      GlobalFunction.ActiveSet.dZone = GlobalFunction.ActiveSet.Zone.StrDeg();
      GlobalFunction.ActiveSet.dLongitude = GlobalFunction.ActiveSet.Longitude.StrDeg();
      GlobalFunction.ActiveSet.dLatitude = GlobalFunction.ActiveSet.Latitude.StrDeg();
    }

    public int GetMahOnTithi(DtType piday, DtType pEndDate, int pTithi)
    {
      Astronomy objAstronomy = new Astronomy();
      TmType pidt = new TmType();
      pidt.StrToTmType("12:00:00");
      DtType date = new DtType();
      GlobalFunction.Lmt = 12964.0;
      GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000.0;
      date.Day = piday.Day;
      date.Month = piday.Month;
      date.Year = piday.Year;
      double days = objAstronomy.Days(date, pidt);
      this.scanDaySunRise = objAstronomy.SunRise(days);
      // When the sunrise found for noon lies after noon, the previous day's sunrise is used, so
      // the scan starts at the sunrise on or before that noon.
      if (this.scanDaySunRise > days)
        this.scanDaySunRise = objAstronomy.SunRise(days - 1.0);
      date.Day = pEndDate.Day;
      date.Month = pEndDate.Month;
      date.Year = pEndDate.Year;
      days = objAstronomy.Days(date, pidt);
      double endSunRise = objAstronomy.SunRise(days);
      if (endSunRise > days)
        endSunRise = objAstronomy.SunRise(days - 1.0);
      // The bounds are formatted invariantly so the decimal point survives any culture. Rows come
      // in Sno order.
      string str = "Select * from TransitMasterRec1_2000  where Date>=" + this.scanDaySunRise.ToString(CultureInfo.InvariantCulture) + "  and Date<=" + endSunRise.ToString(CultureInfo.InvariantCulture) + " Order By Sno";
      DataTable dataTable = DBModule.GetDataTable(str, "LeoMaster", true);
      bool found = false;
      for (int index = 0; index < dataTable.Rows.Count; ++index)
      {
        Convert.ToDouble(dataTable.Rows[index]["Date"]);
        Convert.ToInt32(Astronomy.Modulo(this.scanDaySunRise + 0.25, 7.0));
        // Value is a comma-separated list of at least seven numbers, in the order read below.
        string[] strArray = dataTable.Rows[index]["Value"].ToString().Split(',');
        this.stateSunRasiNx = Convert.ToByte(strArray[0]);
        this.stateMonRasiNx = Convert.ToByte(strArray[1]);
        this.stateKaran = Convert.ToByte(strArray[2]);
        // The tithi comes from the karan by integer division. For example, karan 5 gives 5 / 2 + 1
        // = 3.
        this.stateTithi = (byte) (this.stateKaran / 2 + 1);
        this.stateYoga = Convert.ToByte(strArray[3]);
        this.stateMah = Convert.ToByte(strArray[4]);
        this.stateEclipse = Convert.ToByte(strArray[5]);
        this.stateSansarp = Convert.ToByte(strArray[6]);
        // The first matching row stops the scan. If no row matches, the state fields keep the last
        // row read.
        if (this.stateTithi == pTithi)
        {
          found = true;
          break;
        }
      }
      // Returns -1 when no row in the span has the tithi.
      return found ? (int) this.stateMah : -1;
    }
  }
}
