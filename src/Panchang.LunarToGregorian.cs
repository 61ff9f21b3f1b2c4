using System;  
using System.Collections; 
using System.Data; 

namespace DallaRa
{
    public partial class Panchang
    {

        /// <summary>
        /// Runs CallAfterCalanderChange on piday and keeps the month, adhik, tithi and paksh
        /// outputs; the two other outputs are dropped.
        /// </summary>
        public void GetMah(DtType piday, out int pCalendarMah, out int pCalendarAdhik, out int pCalendarTithi, 
            out int pCalendarPaksh)
        {
            int pCalendarChaughadiya=0; int pCalendarHora;
            CallAfterCalanderChange(piday, out pCalendarPaksh,out pCalendarTithi,out pCalendarChaughadiya, out pCalendarHora,out pCalendarMah, out pCalendarAdhik);
        }
        /// <summary>
        /// Same call as GetMah, but here the fourth and fifth outputs are returned as samvat and
        /// saka, and the rest are dropped.
        /// </summary>
        public void GetSamvat(DtType piday,out int pCalendarSamvat,out int pCalendarSaka)
        {
            int pCalendarAdhik, pCalendarTithi, pCalendarPaksh, pCalendarMah;
            CallAfterCalanderChange(piday, out pCalendarPaksh, out pCalendarTithi, out pCalendarSamvat, out pCalendarSaka, out pCalendarMah, out pCalendarAdhik);
            return;


        }

        /// <summary>
        /// Re-reads the lunar state of piday, moves it to month pCalendarMah (adjusting samvat when
        /// the move crosses month 1), and returns the Gregorian date of that month's tithi. The
        /// result is left unset if any step throws.
        /// </summary>
        public DtType CalendarLunarToGregorian(DtType piday,int pCalendarMah,int pNextMonth)
        {
            DtType GregorianDate= new DtType ();
            double d, D, n; double x, y;
            try
            {
                Astronomy L2 = new Astronomy();
                TmType L1 = new TmType();
                L1.Hour = 12;
                L1.Minute = 0;
                L1.Second = 0;
                // CalcPurnimantMonth runs on piday at 12:00:00 before the shared calendar fields
                // are read below.
                CalcPurnimantMonth(piday, L1);
                // Moving forward from the second paksh of month 1 (not adhik) to a later month
                // counts as the next samvat.
                if ((calendarMah == 1 && calendarPaksh == 2 && calendarAdhik == 0) && pCalendarMah > 1) calendarSamvat = calendarSamvat + 1;
                // Going back to month 1 from a later month lowers the samvat by one, unless
                // pNextMonth is non-zero.
                if (pCalendarMah == 1 && calendarMah > 1 && pNextMonth == 0) calendarSamvat = calendarSamvat - 1;
                // An adhik value above 1 applies only to the month it was read for, so it is
                // cleared when the target month differs.
                if (calendarMah != pCalendarMah && calendarAdhik > 1) calendarAdhik = 0;
                calendarMah = pCalendarMah;
                if (GlobalFunction.OptCalanderMode == 6)
                {
                    // First guess of the day number: 365.2564 days per samvat counted from 2057,
                    // plus an offset and 30.5 days per month. For example, in mode 6 with samvat
                    // 2057 and month 3, d = 104 + 30.5 = 134.5.
                    d = ((calendarSamvat - 2057) * 365.2564) + 104 + 30.5 * Astronomy.Modulo(calendarMah - 2, 12);
                    // In mode 6, the first paksh of month 1 is placed one year earlier than the
                    // guess above.
                    if (calendarMah == 1 && calendarPaksh == 1) d = d - 365.2560;
                }
                else
                {
                    d = ((calendarSamvat - 2057) * 365.2564) + 74 + 30.5 * Astronomy.Modulo(calendarMah - 1, 12);
                }
                // Target SunDeg is 30 degrees per month, with month 2 at 0 degrees; month 3, for
                // example, targets 30.
                calendarScratch = Astronomy.Modulo(calendarMah - 2, 12) * 30;
                SunDeg = L2.CalcDegree(1, d);
                D = (SunDeg - calendarScratch);
                // Newton-style search for the day on which SunDeg equals the target. The loop runs
                // at most 10 times; setting x1 to 99 ends it once the error is below 0.0001
                // degrees, and if it never gets there d keeps its last estimate.
                for (short x1 = 1; x1 <= 10; x1++)
                {
                    // Each degree of error moves d by 365.2564/360, about 1.015 days; an error of
                    // 2 degrees moves it back about 2.03 days.
                    d = d - (D * 365.2564 / 360);
                    SunDeg = L2.CalcDegree(1, d);
                    D = (SunDeg - calendarScratch);
                    // Wraps the error into -180..180 so that a crossing near 0/360 is approached
                    // the short way.
                    if (D > 180) D = D - 360;
                    else if (D < -180) D = D + 360;
                    if (Math.Abs(D) < 0.0001) x1 = 99;
                }
                // n is the MonDeg-to-SunDeg gap (mod 360) at the crossing; x keeps the crossing
                // day because d is reused below.
                MonDeg = L2.CalcDegree(2, d);
                n = Astronomy.Modulo(MonDeg - SunDeg, 360);
                x = d;
                // If no adhik is set and the gap at this crossing is under 30 degrees, the next
                // 30-degree crossing is checked as well.
                if (calendarAdhik == 0 && n < 30 )
                {
                    calendarScratch = Astronomy.Modulo(calendarScratch + 30, 360);
                    // Starting with an error of -30 makes the first step jump about 30.4 days
                    // forward, to the following crossing.
                    D = -30;
                    for (short x1 = 1; x1 <= 10; x1++)
                    {
                        d = d - (D * 365.2564 / 360);
                        SunDeg = L2.CalcDegree(1, d);
                        D = (SunDeg - calendarScratch);
                        if (D > 180) D = D - 360;
                        else if (D < -180) D = D + 360;
                        if (Math.Abs(D) < 0.0001) x1 = 99;
                    }
                    MonDeg = L2.CalcDegree(2, d);
                    D = Astronomy.Modulo(MonDeg - SunDeg, 360);
                    // A gap under 60 degrees at the next crossing sets calendarAdhik to 1; this
                    // stays in the field for later calls.
                    if (D < 60) calendarAdhik = 1;
                }
                if (GlobalFunction.OptCalanderMode == 6)
                {
                    // Target gap is 12 degrees per tithi. Paksh 2 subtracts 180 in mode 6 and adds
                    // 180 otherwise, so tithi 15 of paksh 2 gives 14*12 - 180 = -12 here and 14*12
                    // + 180 = 348 in other modes.
                    calendarScratch = (calendarTithi - 1) * 12 - (calendarPaksh - 1) * 180;
                }
                else
                {
                    calendarScratch = (calendarTithi - 1) * 12 + (calendarPaksh - 1) * 180;
                }
                // Initial gap error measured against the gap at x, less one full cycle. With n =
                // 10 and target 180, D = -530, so the first step moves d about 43.5 days forward.
                D = n - calendarScratch - 360;
                // calendarAdhik 2 pushes the target one more cycle, about 29.53 days later.
                if (calendarAdhik == 2) D = D - 360;
                d = x;
                for (short x1 = 1; x1 <= 10; x1++)
                {
                    // Each degree of gap error moves d by 29.53/360, about 0.082 days; the exit
                    // rule is the same as in the SunDeg loop.
                    d = d - (D * 29.53 / 360);
                    SunDeg = L2.CalcDegree(1, d);
                    MonDeg = L2.CalcDegree(2, d);
                    D = -Astronomy.Modulo(SunDeg - MonDeg, 360) - calendarScratch;
                    if (D > 180) D = 360 - D;
                    else if (D < -180) D = D + 360;
                    if (Math.Abs(D) < 0.0001) x1 = 99;
                }
                // y is SunRise(d) when that is later than d, otherwise one day after it.
                y = L2.SunRise(d) > d ? L2.SunRise(d) : L2.SunRise(d) + 1;
                // A tithi spans 12 degrees of gap. If at y the gap is 12 or more past the target
                // (mod 360), y falls back to d itself.
                if (Astronomy.Modulo(L2.CalcDegree(2, y) - L2.CalcDegree(1, y) - calendarScratch, 360) >= 12) y = d;
                GregorianDate.NumToDateType(y);
            }
            catch (Exception)
            {
            }
            // Returned even after an exception, in which case NumToDateType was never reached.
            return GregorianDate;
        }
        
        /// <summary>
        /// Same search as the piday overload, but without CalcPurnimantMonth or any samvat
        /// adjustment: samvat, paksh, tithi and adhik must already be set in the fields.
        /// </summary>
        public DtType CalendarLunarToGregorian(int pCalendarMah)
        {
            DtType GregorianDate = new DtType();
            double d, x, y, D, n;
            short x1;
            try
            {
                Astronomy L2 = new Astronomy();
                calendarMah = pCalendarMah;
                // A single wrap into 1..12, so 13 becomes 1 and 0 becomes 12; values beyond
                // -11..24 are left out of range.
                if (calendarMah < 1)
                {
                    calendarMah += 12;
                }
                else if (calendarMah > 12)
                {
                    calendarMah -= 12;
                }
                //to calculate months based on hindu calender
                if (GlobalFunction.OptCalanderMode == 6)
                {
                    d = ((calendarSamvat - 2057) * 365.2564) + 104 + 30.5 * Astronomy.Modulo(calendarMah - 2, 12);
                    if (calendarMah == 1 && calendarPaksh == 1) d = d - 365.2560;
                }
                else
                {
                    d = ((calendarSamvat - 2057) * 365.2564) + 74 + 30.5 * Astronomy.Modulo(calendarMah - 1, 12);
                }

                calendarScratch = Astronomy.Modulo(calendarMah - 2, 12) * 30;
                SunDeg = L2.CalcDegree(1, d);
                D = SunDeg - calendarScratch;
                x1 = 1;
                for (; x1 <= 10; x1++)
                {
                    d = d - (D * 365.2564 / 360);
                    SunDeg = L2.CalcDegree(1, d);
                    D = SunDeg - calendarScratch;
                    if (D > 180) D = D - 360; else if (D < -180) D = D + 360;
                    if (Math.Abs(D) < 0.0001) x1 = 99;
                }
                MonDeg = L2.CalcDegree(2, d);
                n = Astronomy.Modulo(MonDeg - SunDeg, 360);
                x = d;
                // As in the piday overload, this may set calendarAdhik to 1, which persists into
                // the caller's later conversions.
                if (calendarAdhik == 0 && n < 30)
                {
                    calendarScratch = Astronomy.Modulo(calendarScratch + 30, 360);
                    D = -30; x1 = 1;
                    for (; x1 <= 10; x1++)
                    {
                        d = d - (D * 365.2564 / 360);
                        SunDeg = L2.CalcDegree(1, d);
                        D = SunDeg - calendarScratch;
                        if (D > 180) D = D - 360; else if (D < -180) D = D + 360;
                        if (Math.Abs(D) < 0.0001) x1 = 99;
                    }
                    MonDeg = L2.CalcDegree(2, d);
                    D = Astronomy.Modulo(MonDeg - SunDeg, 360.0);
                    if (D < 60) calendarAdhik = 1;
                }
                if (GlobalFunction.OptCalanderMode == 6)
                {
                    calendarScratch = (calendarTithi - 1) * 12 - (calendarPaksh - 1) * 180;
                }
                else
                {
                    calendarScratch = (calendarTithi - 1) * 12 + (calendarPaksh - 1) * 180;
                }
                D = n - calendarScratch - 360;
                if (calendarAdhik == 2) D = D - 360;
                d = x;
                for (x1 = 1; x1 <= 10; x1++)
                {
                    d = d - (D * 29.53 / 360);
                    SunDeg = L2.CalcDegree(1, d);
                    MonDeg = L2.CalcDegree(2, d);
                    D = -Astronomy.Modulo(SunDeg - MonDeg, 360.0) - calendarScratch;
                    if (D > 180) D = 360 - D; else if (D < -180) D = D + 360;
                    if (Math.Abs(D) < 0.0001) x1 = 99;
                }
                y = L2.SunRise(d) > d ? L2.SunRise(d) : L2.SunRise(d) + 1;
                if (Astronomy.Modulo(L2.CalcDegree(2, y) - L2.CalcDegree(1, y) - calendarScratch, 360) >= 12) y = d;
								// Sunrise snapping and the 12-degree tithi check match the piday
								// overload.
								GregorianDate.NumToDateType(y);
                
            }
            catch (Exception)
            {
            }
            // Left unset when any step throws.
            return GregorianDate;
        }
        
        
        /// <summary>
        /// Runs the same month/tithi search as the int overload but returns the raw day number from
        /// the final loop plus one, with no sunrise snapping.
        /// </summary>
        public void CalendarLunarToGregorian(int pCalendarMah, out double MyDays1)
        {
            double d = 0.0, x, D, n;
            short x1;
            try
            {
                Astronomy L2 = new Astronomy();
                calendarMah = pCalendarMah;
                if (calendarMah < 1)
                {
                    calendarMah += 12;
                }
                else if (calendarMah > 12)
                {
                    calendarMah -= 12;
                }
                if (GlobalFunction.OptCalanderMode == 6)
                {
                    d = ((calendarSamvat - 2057) * 365.2564) + 104 + 30.5 * Astronomy.Modulo(calendarMah - 2, 12);
                    if (calendarMah == 1 && calendarPaksh == 1) d = d - 365.2560;
                }
                else
                {
                    d = ((calendarSamvat - 2057) * 365.2564) + 74 + 30.5 * Astronomy.Modulo(calendarMah - 1, 12);
                }
                calendarScratch = Astronomy.Modulo(calendarMah - 2, 12) * 30;
                SunDeg = L2.CalcDegree(1, d);
                D = SunDeg - calendarScratch;
                x1 = 1;
                for (; x1 <= 10; x1++)
                {

                    d = d - (D * 365.2564 / 360);
                    SunDeg = L2.CalcDegree(1, d);
                    D = SunDeg - calendarScratch;
                    if (D > 180) D = D - 360; else if (D < -180) D = D + 360;
                    if (Math.Abs(D) < 0.0001) x1 = 99;
                }
                MonDeg = L2.CalcDegree(2, d);
                n = Astronomy.Modulo(MonDeg - SunDeg, 360.0);
                x = d;

                if (calendarAdhik == 0 && n < 30)
                {
                    calendarScratch = Astronomy.Modulo(calendarScratch + 30, 360);
                    D = -30;
                    x1 = 1;
                    for (; x1 <= 10; x1++)
                    {
                        d = d - (D * 365.2564 / 360);
                        SunDeg = L2.CalcDegree(1, d);
                        D = SunDeg - calendarScratch;
                        if (D > 180) D = D - 360; else if (D < -180) D = D + 360;
                        if (Math.Abs(D) < 0.0001) x1 = 99;
                    }
                    MonDeg = L2.CalcDegree(2, d);
                    D = Astronomy.Modulo(MonDeg - SunDeg, 360.0);
                    if (D < 60) calendarAdhik = 1;
                }
                if (GlobalFunction.OptCalanderMode == 6)
                {
                    calendarScratch = (calendarTithi - 1) * 12 - (calendarPaksh - 1) * 180;
                }
                else
                {
                    calendarScratch = (calendarTithi - 1) * 12 + (calendarPaksh - 1) * 180;
                }
                D = n - calendarScratch - 360;
                if (calendarAdhik == 2) D = D - 360;
                d = x;
                x1 = 1;
                for (; x1 <= 10; x1++)
                {
                    d = d - (D * 29.53 / 360);
                    SunDeg = L2.CalcDegree(1, d);
                    MonDeg = L2.CalcDegree(2, d);
                    D = -Astronomy.Modulo(SunDeg - MonDeg, 360.0) - calendarScratch;
                    if (D > 180) D = 360 - D; else if (D < -180) D = D + 360;
                    if (Math.Abs(D) < 0.0001) x1 = 99;
                }

            }
            catch (Exception)
            {
            }
            // Assigned after the catch, so a failure before the first estimate gives 1.0 (d starts
            // at 0.0) and a later failure gives the last estimate plus one.
            MyDays1 = d + 1;
        }
        /// <summary>
        /// Finds the lunar month pCalendarMah in effect around piday, from its start date to tithi
        /// 15 of its second paksh, and runs CalcFestivals over that span. Returns 0 when piday lies
        /// outside the TransitHeader range or anything throws.
        /// </summary>
        public int PanchangMahWise(DtType piday,string PanchangFestivals, out Hashtable strFestival, out Hashtable strDate, out Hashtable strFestivalEventVal, out Hashtable strFestivalType, out Hashtable strFestivalVaar, out DtType pStartDate, out DtType pEndDate, int pCalendarMah, byte langcode)
        {
            strFestival = new Hashtable();
            strDate = new Hashtable();
            pStartDate = new DtType();
            pEndDate = new DtType();
            strFestivalEventVal = new Hashtable();		
            strFestivalType = new Hashtable();		
            strFestivalVaar = new Hashtable();	
                        
	
            // Replaces festivalTable on each call with an empty nine-column table.
            this.festivalTable = new DataTable();
            DataColumnCollection dataColumns =this.festivalTable.Columns;
            dataColumns.AddRange(new DataColumn[9] { 
                                                    new DataColumn("GroupID" , typeof(int)), 
                                                    new DataColumn("GroupName", typeof(string)),
                                                    new DataColumn("Day", typeof(int)),
                                                    new DataColumn("Month", typeof(int)),
                                                    new DataColumn("Year", typeof(int)), 
                                                    new DataColumn("Vaar", typeof(int)),
                                                    new DataColumn("FestName", typeof(string)),
                                                    new DataColumn("Rule", typeof(string)),
                                                    new DataColumn("Type", typeof(string))
                                                });

            int retValue = 0;

            try
            {

                TmType ptm = new TmType();
                ptm.StrToTmType("12:00:00");

                Astronomy k;
                k = new Astronomy();

                double x; x=k.SunRise(k.Days(piday,ptm));
                string s= "Select StartDate from TransitHeader";
                double startUTCDGiven = Convert.ToDouble (DBModule.GetExecuteScalar(s,"LeoMaster",true));
                double startFest = k.SunRise(startUTCDGiven);
                // Dates before sunrise of the stored start day or after sunrise of the stored end
                // day produce no festivals.
                if(x < startFest) return retValue;
                s= "Select EndDate from TransitHeader";
                double endUTCDGiven = Convert.ToDouble (DBModule.GetExecuteScalar(s,"LeoMaster",true));
                endUTCDGiven=k.SunRise(endUTCDGiven);
                if(x > endUTCDGiven) return retValue;

                FillSubEvents(PanchangFestivals,langcode);
                DtType aDt = new DtType();
                
                System.DateTime currDate= new System.DateTime() ,preSDate=new System.DateTime(),preEDate=new System.DateTime(),postEDate=new System.DateTime();

                // Sets process-wide GlobalFunction limits; 12964 and 12964 - 2000 = 10964 stay in
                // place for later callers.
                GlobalFunction.Lmt = 12964;
                GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;

                int Calendarsamvat=0,Calendarsaka=0;
                // Samvat and saka of piday seed the fields before tithi 1 of paksh 2 of the month
                // is converted.
                GetSamvat(piday, out Calendarsamvat, out Calendarsaka);
                calendarSaka = Calendarsaka;
                calendarSamvat = Calendarsamvat;
                calendarTithi = 1;
                calendarPaksh = 2;
                calendarMah = pCalendarMah ;
                aDt = CalendarLunarToGregorian(calendarMah);
                // The DateTime constructor throws on an invalid year, month or day, which ends the
                // method with 0; valid fields are copied back unchanged.
                currDate=new System.DateTime(aDt.Year,aDt.Month,aDt.Day);
                aDt.Day=currDate.Day;
                aDt.Month=currDate.Month;
                aDt.Year=currDate.Year;
                
                preSDate = new System.DateTime(aDt.Year,aDt.Month,aDt.Day);
                // Twenty days after the month start lies inside the month, so GetSamvat there
                // picks up the samvat in force when the next month begins.
                preSDate=preSDate.AddDays(20);
                aDt.Day = preSDate.Day; aDt.Month = preSDate.Month; aDt.Year = preSDate.Year; 
                GetSamvat(aDt, out Calendarsamvat, out Calendarsaka);
                calendarSaka = Calendarsaka;
                calendarSamvat = Calendarsamvat;
                calendarTithi = 1;
                calendarPaksh = 2;
                // pCalendarMah 12 gives 13, which the int overload wraps to 1.
                calendarMah = pCalendarMah+1 ;
                aDt = CalendarLunarToGregorian(calendarMah);
                preSDate = new System.DateTime(aDt.Year,aDt.Month,aDt.Day);
                // The day before the next month's first tithi is the last Gregorian day of the
                // requested month.
                preSDate=preSDate.AddDays(-1);
                aDt.Day = preSDate.Day; aDt.Month = preSDate.Month; aDt.Year = preSDate.Year; 
                CalcPurnimantMonth(aDt,ptm);
                // Re-reads the lunar state at that day and converts it back through the piday
                // overload, with pNextMonth 0.
                aDt = CalendarLunarToGregorian(aDt,calendarMah,0);


                double currUTCDay=0,prevUTCDay=0;
                int margin=calendarTithi;
                // Tithi 15 means the month already ends on aDt; otherwise the end is searched
                // forward.
                if (calendarTithi == 15)
                {
                    preEDate = new System.DateTime(aDt.Year, aDt.Month, aDt.Day);
                }
                else
                {
                    // Days still needed to reach tithi 15; tithi 13, for example, gives a margin
                    // of 2.
                    margin = 15 - calendarTithi;
                    currUTCDay = k.Days(aDt, ptm);
                    prevUTCDay = k.SunRise(currUTCDay + margin);
                    // Tithi index 0 to 29 at sunrise margin days ahead, by whole 12-degree steps
                    // of the gap.
                    calendarScratch = (int)(Astronomy.Modulo(k.CalcDegreePanchang(2, prevUTCDay) - k.CalcDegreePanchang(1, prevUTCDay), 360) / 12);
                    // Difference between the expected and found tithi, mod 15, mapped into -7..7.
                    // With tithi 13, margin 2 and index 14 this is 0; with index 13 it is 1.
                    calendarScratch = Astronomy.Modulo((calendarTithi - 1) + margin - calendarScratch, 15);
                    if (calendarScratch > 7.0) calendarScratch = calendarScratch - 15;
                    aDt.Day=aDt.Day+(margin +(int)calendarScratch);
                    // When the shift was 1, the sunrise of the new day is checked again, and the
                    // day moves back one if tithi 15 is not yet reached there.
                    if (calendarScratch == 1)
                    {
                        currUTCDay = k.Days(aDt, ptm);
                        prevUTCDay = k.SunRise(currUTCDay);
                        calendarScratch = (int)(Astronomy.Modulo(k.CalcDegreePanchang(2, prevUTCDay)  - k.CalcDegreePanchang(1, prevUTCDay), 360) / 12);
                        calendarScratch = Astronomy.Modulo((calendarTithi - 1) + margin - calendarScratch, 15);
                        if (calendarScratch > 0) aDt.Day = aDt.Day - 1;
                    }
                    // Day can now exceed the month (for example 30 + 3); NormalDate runs before
                    // the DateTime constructor, which would throw on such a day.
                    GlobalFunction.NormalDate(ref aDt.Day, ref aDt.Month, ref aDt.Year);
                    preEDate = new System.DateTime(aDt.Year, aDt.Month, aDt.Day);
                }
                // The data window runs from two days before the month start to two days after its
                // end.
                preSDate=currDate.AddDays(-2);
                postEDate=preEDate.AddDays(2);
                aDt.Day=preSDate.Day;aDt.Month=preSDate.Month;aDt.Year=preSDate.Year;
                DtType bDt = new DtType();
                bDt.Day = postEDate.Day; bDt.Month = postEDate.Month; bDt.Year = postEDate.Year; 
                // aDt now holds the window start, not the converted date, and is passed by ref
                // into CalcFestivals.
                FillBinaryData(aDt, bDt);

                pStartDate.Day =currDate.Day ;
                pStartDate.Month =currDate.Month ;
                pStartDate.Year =currDate.Year ;

                pEndDate.Day =preEDate.Day ;
                pEndDate.Month =preEDate.Month ;
                pEndDate.Year =preEDate.Year ;
	
                // CalcFestivals gets the window bounds and the month bounds; its return value
                // becomes this method's result.
                retValue=CalcFestivals(ref  piday,out  strFestival,out  strDate,out  strFestivalEventVal,out  strFestivalType,out  strFestivalVaar,langcode,ref aDt,preSDate,postEDate,currDate,preEDate);

            }
            catch (Exception)
            {
            }
            // 0 on the early range exits or after any exception; out tables may then be empty.
            return retValue;
        }



        /// <summary>
        /// Covers a whole samvat, from tithi 1 of paksh 1 of month 1 to an end date that depends on
        /// the calendar mode, and runs CalcFestivals over it.
        /// </summary>
        public int PanchangSamvatWise(string PanchangFestivals, out Hashtable strFestival, out Hashtable strDate, out Hashtable strFestivalEventVal, out Hashtable strFestivalType, out Hashtable strFestivalVaar, out DtType pStartDate, int pSamvat, byte langcode)
        {
            strFestival = new Hashtable();
            strDate = new Hashtable();
            pStartDate = new DtType();
            strFestivalEventVal = new Hashtable();		
            strFestivalType = new Hashtable();		
            strFestivalVaar = new Hashtable();		

            this.festivalTable = new DataTable();
            DataColumnCollection dataColumns =this.festivalTable.Columns;
            dataColumns.AddRange(new DataColumn[9] { 
                                                    new DataColumn("GroupID" , typeof(int)), 
                                                    new DataColumn("GroupName", typeof(string)),
                                                    new DataColumn("Day", typeof(int)),
                                                    new DataColumn("Month", typeof(int)),
                                                    new DataColumn("Year", typeof(int)), 
                                                    new DataColumn("Vaar", typeof(int)),
                                                    new DataColumn("FestName", typeof(string)),
                                                    new DataColumn("Rule", typeof(string)),
                                                    new DataColumn("Type", typeof(string))
                                                });
	
	
            int retValue = 0;

            try
            {

                TmType ptm = new TmType();
                ptm.StrToTmType("12:00:00");

                Astronomy k;
                k = new Astronomy();

                GlobalFunction.Lmt = 12964;
                GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
                // calendarAdhik is not set here, so the value left by earlier calls feeds the
                // adhik checks in the conversions.
                calendarSamvat = pSamvat;
                calendarPaksh = 1;
                calendarMah = 1;
                calendarTithi = 1;
                DtType sDt=new DtType();
                // In mode 6 this start lookup (month 1, paksh 1) takes the one-year step back from
                // the first guess.
                sDt=CalendarLunarToGregorian(calendarMah);
                GlobalFunction.NormalDate(ref sDt.Day,ref sDt.Month,ref sDt.Year);
                double x=k.SunRise(k.Days(sDt,ptm));
                string s= "Select StartDate from TransitHeader";
                double startUTCDGiven = Convert.ToDouble (DBModule.GetExecuteScalar(s,"LeoMaster",true));

                double startFest = k.SunRise(startUTCDGiven);
                if(x < startFest) return retValue;
                s= "Select EndDate from TransitHeader";
                double endUTCDGiven = Convert.ToDouble (DBModule.GetExecuteScalar(s,"LeoMaster",true));
                endUTCDGiven=k.SunRise(endUTCDGiven);
                if(x > endUTCDGiven) return retValue;

                DtType aDt = new DtType();
                System.DateTime currDate= new System.DateTime() ;
                currDate=new System.DateTime(sDt.Year,sDt.Month,sDt.Day);
                System.DateTime preSDate=new System.DateTime(),preEDate=new System.DateTime(),postEDate=new System.DateTime();

                calendarPaksh = 2;
                calendarTithi = 15;
                // Other modes end at tithi 15 of paksh 2 of month 12. Mode 6 passes calendarMah,
                // which is 1 after the first call, and its paksh 2 target is 14*12 - 180 = -12
                // degrees.
                aDt = CalendarLunarToGregorian(GlobalFunction.OptCalanderMode == 6 ? calendarMah : 12);
                GlobalFunction.NormalDate(ref aDt.Day, ref aDt.Month, ref aDt.Year);
                preEDate = new System.DateTime(aDt.Year, aDt.Month, aDt.Day);
                // Same two-day margins as in PanchangMahWise.
                preSDate=currDate.AddDays(-2);
                postEDate=preEDate.AddDays(2);
                aDt.Day=preSDate.Day;aDt.Month=preSDate.Month;aDt.Year=preSDate.Year;	

                // Here FillSubEvents runs only after the range check has passed.
                FillSubEvents(PanchangFestivals,langcode);
                DtType bDt = new DtType();
                bDt.Day = postEDate.Day; bDt.Month = postEDate.Month; bDt.Year = postEDate.Year; 
                FillBinaryData(aDt, bDt);

                pStartDate.Day =currDate.Day ;
                pStartDate.Month =currDate.Month ;
                pStartDate.Year =currDate.Year ;

                DtType piday = new DtType();
                piday.Day =currDate.Day ;
                piday.Month =currDate.Month ;
                piday.Year =currDate.Year ;

                // piday is built from the samvat start date and passed by ref along with the
                // window start in aDt.
                retValue=CalcFestivals(ref  piday,out  strFestival,out  strDate,out  strFestivalEventVal,out  strFestivalType,out  strFestivalVaar,langcode,ref aDt,preSDate,postEDate,currDate,preEDate);

            }
            catch (Exception)
            {
            }
            return retValue;
        }
    }
}
