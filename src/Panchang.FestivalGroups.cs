#region "Imports"
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Collections;
#endregion
namespace DallaRa
{
    public partial class Panchang
    {
        /// <summary>
        /// Finds the festivals of a single event group around the given day and returns their
        /// count; the five hashtables are filled by CalcFestivals. It returns 0 early when that
        /// day's sunrise lies outside the StartDate–EndDate range read from TransitHeader.
        /// pMonthYearFlag picks the span: 0 the day itself, 1 a month, 2 a year, 3 sixteen months.
        /// </summary>
        public int PanchangGroupWise(DtType piday, string PanchangFestivals, byte pMonthYearFlag, int groupID,out Hashtable strFestival, out Hashtable strDate, out Hashtable strFestivalEventVal, out Hashtable strFestivalType, out Hashtable strFestivalVaar, byte langcode)
        {
            strFestival = new Hashtable();
            strDate = new Hashtable();
            strFestivalEventVal = new Hashtable();
            strFestivalType = new Hashtable();
            strFestivalVaar = new Hashtable();
            // festivalTable is rebuilt on every call with the same nine columns, so earlier rows
            // are dropped.
            festivalTable = new DataTable();
            festivalTable.Columns.AddRange(new DataColumn[9] { new DataColumn("GroupID", typeof(int)), new DataColumn("GroupName", typeof(string)), new DataColumn("Day", typeof(int)), new DataColumn("Month", typeof(int)), new DataColumn("Year", typeof(int)), new DataColumn("Vaar", typeof(int)), new DataColumn("FestName", typeof(string)), new DataColumn("Rule", typeof(string)), new DataColumn("Type", typeof(string)) });

            int count = 0;
            int startEventDay;
            Astronomy ast;
            try
            {
                TmType Tob = new TmType();
                // A fixed noon time is used only to turn piday into a day number for the sunrise
                // lookup.
                Tob.StrToTmType("12:00:00");
                ast = new Astronomy();
                double dayRise = ast.SunRise(ast.Days(piday, Tob));
                string qry = "Select StartDate from TransitHeader";
                double startDate = Convert.ToDouble(DBModule.GetExecuteScalar(qry, "LeoMaster", true));
                double holiDayStartDate = ast.SunRise(startDate);
                // Both ends of the range are compared at sunrise, so a day is accepted whenever
                // its sunrise falls inside the range.
                if (dayRise < holiDayStartDate)
                {
                    startEventDay = count;
                    return startEventDay;
                }
                qry = "Select EndDate from TransitHeader";
                double endDate = Convert.ToDouble(DBModule.GetExecuteScalar(qry, "LeoMaster", true));
                endDate = ast.SunRise(endDate);
                if (dayRise > endDate)
                {
                    startEventDay = count;
                    return startEventDay;
                }
                // Sub-events are loaded for the language before CalcFestivals runs.
                FillSubEvents(PanchangFestivals, langcode);
                DtType StartDate = new DtType();
                DateTime StartDatesp;
                DateTime EndDate;
                DateTime EndDatesp;

                // Lmt1 is derived from Lmt, giving 10964 here; both are shared static settings
                // that later calculations read.
                GlobalFunction.Lmt = 12964;
                GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;

                StartDate.Day = piday.Day;
                // With any nonzero flag the span begins on the first of piday's month.
                if (pMonthYearFlag >= 1)
                    StartDate.Day = 1;

                StartDate.Month = piday.Month;
                StartDate.Year = piday.Year;
                DateTime BaseDate = new DateTime(StartDate.Year, StartDate.Month, StartDate.Day);
                // The padded start is two days before the span start, so events near the edge are
                // still computed.
                StartDatesp = BaseDate.AddDays(-2);

                BaseDate = new DateTime(StartDate.Year, StartDate.Month, StartDate.Day);
                // EndDate is the day after the span (span start plus month, year or sixteen
                // months) plus two days. With flag 0 the span adds nothing, so the window is piday
                // minus two to piday plus two.
                if (pMonthYearFlag == 1)
                    BaseDate = BaseDate.AddMonths(1);
                else if (pMonthYearFlag == 2)
                    BaseDate = BaseDate.AddYears(1);
                else if (pMonthYearFlag == 3)
                    BaseDate = BaseDate.AddMonths(16);

                EndDate = BaseDate.AddDays(2);

                // EndDatesp is the unpadded span start, unlike StartDatesp.
                EndDatesp = new DateTime(StartDate.Year, StartDate.Month, StartDate.Day);

                BaseDate = new DateTime(StartDate.Year, StartDate.Month, StartDate.Day);
                // BaseDate ends up as the last day of the span; with flag 0 it stays on the start
                // day.
                if (pMonthYearFlag == 1)
                {
                    BaseDate = BaseDate.AddMonths(1);
                    BaseDate = BaseDate.AddDays(-1);
                }
                else if (pMonthYearFlag == 2)
                {
                    BaseDate = BaseDate.AddYears(1);
                    BaseDate = BaseDate.AddDays(-1);
                }
                else if (pMonthYearFlag == 3)
                {
                    BaseDate = BaseDate.AddMonths(16);
                    BaseDate = BaseDate.AddDays(-1);
                }
                // StartDate is overwritten with the padded start here, because it is passed by ref
                // to CalcFestivals and used for the data range below.
                StartDate.Day = StartDatesp.Day; StartDate.Month = StartDatesp.Month; StartDate.Year = StartDatesp.Year;
                DtType tempDate = new DtType();
                tempDate.Day = EndDate.Day; tempDate.Month = EndDate.Month; tempDate.Year = EndDate.Year;
                // Data is filled for the whole padded window, from two days before to two days
                // after.
                FillBinaryData(StartDate, tempDate);
                string groups = eventGroupIds;
                // eventGroupIds is a shared field; it is narrowed to the one group for
                // CalcFestivals and then set back to its saved value.
                eventGroupIds = groupID.ToString();
                count = CalcFestivals(ref piday, out strFestival, out strDate, out strFestivalEventVal, out strFestivalType, out strFestivalVaar, langcode, ref StartDate, StartDatesp, EndDate, EndDatesp, BaseDate);
                eventGroupIds = groups;
            }
            catch (Exception)
            {
                throw;
            }
            return count;
        }
        /// <summary>
        /// Returns the start value of the first listed step whose end value, divided by 30 and
        /// floored, equals tithiNo minus 1; it returns 0 when none matches. For example, an end
        /// value of 45 gives 1 and matches tithiNo 2.
        /// </summary>
        private double findDate(DateTime pStartDate, DateTime pEndDate, int tithiNo)
        {
            byte pLanguageCode = 1;
            Astronomy ast = new Astronomy();
            TmType tm = GlobalFunction.ActiveSet.TOB;
            GlobalFunction.Lmt = 12964;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
            DtType dtTemp = new DtType();
            dtTemp.Day = pStartDate.Day;
            dtTemp.Month = pStartDate.Month;
            dtTemp.Year = pStartDate.Year;
            double daysnoStDate = ast.Days(dtTemp, tm);
            dtTemp = new DtType();
            dtTemp.Day = pEndDate.Day;
            dtTemp.Month = pEndDate.Month;
            dtTemp.Year = pEndDate.Year;
            double daysnoEndDate = ast.Days(dtTemp, tm);
            int count = 12;
            Hashtable StartDateOfRasi = new Hashtable();
            Hashtable EndDateOfRasi = new Hashtable();
            Hashtable RasiNo = new Hashtable();
            Hashtable TithiVal = new Hashtable();
            double retValue = 0;
            // The end day number is passed before the start day number, and the returned count
            // replaces the initial 12.
            count = ListStepsWithStations(pLanguageCode, daysnoEndDate, daysnoStDate, out StartDateOfRasi, out EndDateOfRasi, out TithiVal, false, 0);
            for (int i = 0; i < count; i++)
            {

                if (((pLanguageCode < 8) || (pLanguageCode > 9)) && (Convert.ToInt32(TithiVal[i]) == 0))
                {
                    // With pLanguageCode fixed at 1 this always applies when TithiVal is 0; it
                    // moves an end exactly on a boundary into the earlier bucket, so 60 gives 1
                    // rather than 2.
                    EndDateOfRasi[i] = Convert.ToDouble(EndDateOfRasi[i]) - 0.0001;
                }
                RasiNo[i] = Convert.ToByte(Math.Floor(Convert.ToDouble(EndDateOfRasi[i]) / 30));
                if (Convert.ToInt32(RasiNo[i]) == tithiNo - 1)
                {
                    retValue = Convert.ToDouble(StartDateOfRasi[i]);
                    break;
                }
            }
            return retValue;
        }
    }
}
