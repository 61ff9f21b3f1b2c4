/*
 * Computes calendar elements (tithi, nakshatra, yoga, karan, month, paksh, weekday, samvat) from
 * Sun and Moon longitudes, finds when each element ends by iterative search, and builds sidereal
 * time, midheaven and ascendant tables. CalcPanchang reads the active set's planet degrees,
 * recomputes them at sunrise of the active day, then calls CalculateTransit once per ending.
 * CallPanchangCalc packs the results into arrays and reruns CalcPanchang only when the active
 * degrees differ from the ones it last used. State moves through instance fields, static end-time
 * fields and GlobalFunction settings, which several methods overwrite. CallMidHevenTime and
 * CallAscTable step from SidTmBack by MinNextSet minutes, and FillBinaryData loads timeline
 * records into DTBinaryFile.
 */
using System;
using System.Linq;
using System.Data;
using System.Web;


namespace DallaRa
{
    public partial class Panchang
    {
        /// <summary>
        /// Working Sun and Moon longitudes. CalcPanchang and CalculateTransit overwrite both during
        /// their searches, so after a call they hold the last point evaluated, not the birth
        /// values.
        /// </summary>
        public double SunDeg;
        public double MonDeg;
        public double AscDeg;
        /// <summary>
        /// Minutes between successive rows of the midheaven and ascendant tables. The default of 10
        /// gives 24 rows spanning 4 hours.
        /// </summary>
        public sbyte MinNextSet = 10;
        /// <summary>
        /// birthSunDeg and birthMonDeg are the degrees CalcPanchang last started from.
        /// CallPanchangCalc compares them with the active set to decide whether to recompute.
        /// </summary>
        internal double searchDay = 0, nextSunRiseDay = 0, birthSunDeg = 0, birthMonDeg = 0;
        double[] sunRasiNxChanges = new double[2];
        double[] monRasiNxChanges = new double[3];
        double[] karanEnds = new double[3];
        double[] yogaEnds = new double[2];
        double[] tithiEnds = new double[4];
        double[] eclipseChanges = new double[3];
        double[] vishtiBounds = new double[2];
        public double MyDaysBkp = 0;
        int calendarSamvat;
        string eventGroupIds = string.Empty;
        internal short birthTithi = 0, birthNakshatra = 0, birthYoga = 0, birthKaran = 0, curTithi = 0, curNakshatra = 0, curYoga = 0, curKaran = 0, secondKaran = 0;
        /// <summary>
        /// These end times and ghati values are static, so every Panchang instance shares them.
        /// Whichever CalcPanchang ran last determines what any instance's CallPanchangCalc returns.
        /// </summary>
        internal static double moonRasiEndTime;
        internal static double yogaEndTime;
        internal static double nakshatraEndTime;
        internal static double karanEndTime;
        internal static double secondKaranEndTime;
        internal static double tithiEndTime;
        internal static double tithiEndGhati;
        internal static double nakshatraEndGhati;
        internal static double yogaEndGhati;
        internal static double karanEndGhati;
        public ushort TrDaysToAdd;
        /// <summary>
        /// One-shot flag for CalculateTransit. When it is 1, the next search skips the forward-gap
        /// first step and starts directly with signed corrections, and the flag is then cleared.
        /// </summary>
        internal ushort skipTransitFirstStep = 0;
        internal int chaitradiSamvat = 0, chaitradiSaka = 0, moonRasiNo = 0;
        internal int kartikadiSamvat = 0, kartikadiSaka = 0;
        internal short adhikFlag = 0, curPaksh = 0, chaitradiMah = 0, weekdayIndex = 0, kartikadiPaksh = 0, kartikadiMah = 0;
        internal byte avf = 0;
        int calendarTithi = 0, calendarSaka = 0, calendarMonthDays = 0, calendarAdhik = 0, calendarMah = 0, calendarPaksh = 0, tithiRepeatKind = 0;
        byte stateTithi = 0, stateMah = 0, stateYoga = 0, stateKaran = 0, stateEclipse = 0, stateSunRasiNx = 0, stateMonRasiNx = 0, stateSansarp = 0;
        double stateEndDays = 0, calendarScratch = 0;
        byte monRasiNxChangeCount = 0, karanEndCount = 0, yogaEndCount = 0, tithiEndCount = 0, eclipseChangeCount = 0, vishtiBoundCount = 0, monthYearFlag = 0;

        public bool FillSubEventFlag = false;
        int binaryRowIndex = 0;
        double scanDaySunRise = 0;
        public System.Data.DataTable DTBinaryFile = new System.Data.DataTable();
        System.Data.DataTable subEventTable = null;
        System.Data.DataTable awr = null;
        string[] karanNames = null,
                 yogaNames = null,
                 rasiNames3 = null,
                 rasiNames = null,
                 nakshatraNames = null;
        public DtType bakDOB;
        public TmType bakTOB;
        public TmType PanchtxtTime;
        public TmType TOBForRetro;
        AccessingBinaryFile binaryFileReader;
        System.Data.DataTable festivalTable = null;
        string savedLatitude = "", savedLongitude = "", savedZone = "";

        public sbyte HrNextSet;
        public bool HrMinNextSetFlag;
        /// <summary>
        /// Creates the four base columns. FillBinaryData adds the remaining seven on first use, so
        /// rows have the full layout only after that call.
        /// </summary>
        public Panchang()
        {
            DTBinaryFile.Columns.AddRange(new DataColumn[] { new DataColumn("SRDays", typeof(double)), new DataColumn("Mah", typeof(int)), new DataColumn("Tithi", typeof(int)), new DataColumn("Vaar", typeof(int)) });
        }
        /// <summary>
        /// Fills DTBinaryFile with the panchang state records from the one that holds at the sunrise of fromDate to
        /// the first that ends 1.5 days after the sunrise of toDate. SRDays is the day number at which a record's state
        /// ends; SrNo numbers the rows from 0.
        /// </summary>
        public void FillBinaryData(DtType fromDate, DtType toDate)
        {
            // Using noon of each date gives SunRise a day number inside that date, so the sunrise
            // it finds belongs to that date.
            Astronomy astronomy = new Astronomy();
            TmType noon = new TmType { Hour = 12 };
            string[] columns = { "SunRasiNx", "MoonRasiNx", "Eclipse", "Yoga", "Karan", "SrNo", "Sansarp" };
            // Columns are added only if absent, so repeated calls don't throw on duplicate names.
            // SrNo is long to match the row counter.
            foreach (string column in columns.Where(c => !DTBinaryFile.Columns.Contains(c)))
            {
                DTBinaryFile.Columns.Add(column, column == "SrNo" ? typeof(long) : typeof(int));
            }
            // Rows are cleared on every call, so the table holds only the latest range.
            DTBinaryFile.Rows.Clear();
            double fromDay = astronomy.SunRise(astronomy.Days(fromDate, noon));
            double toDay = astronomy.SunRise(astronomy.Days(toDate, noon));
            long row = 0;
            // Records run up to 1.5 days past the last sunrise, so the final day's states and
            // their ends are included.
            foreach (AccessingBinaryFile.TransitRecord record in AccessingBinaryFile.Timeline(fromDay, toDay + 1.5))
            {
                // Weekday index 0..6, from the day number shifted by the zone (dZone/360 of a day)
                // and taken modulo 7. CalcPanchang uses the same formula for weekdayIndex.
                int vaar = (int)Astronomy.Modulo(record.Date + GlobalFunction.ActiveSet.dZone / 360 - 1, 7);
                // Tithi is derived from the karan count, two karans per tithi. For example, Karan
                // 15 gives 15/2+1 = 8 in integer division.
                DTBinaryFile.Rows.Add(record.Date, record.Mah, record.Karan / 2 + 1, vaar, record.SunRasiNx, record.MonRasiNx, record.Eclipse, record.Yoga, record.Karan, row++, record.Sansarp);
            }
        }

        public double SidTmBack = 0;
        internal static DtType awl = default(DtType);
        internal static DtType awm = default(DtType);

        /// <summary>
        /// Computes the birth elements from the active planet degrees, then the current elements at
        /// sunrise of the active day, the lunar month with its adhik flag, paksh and samvat, and
        /// finally each element's end time. Any exception is swallowed, so the fields keep whatever
        /// had been written up to that point.
        /// </summary>
        internal void CalcPanchang(DtType d)
        {
            short tithi = 0, nakshatra = 0;
            TmType sunriseTm = default(TmType);
            try
            {
                Astronomy astro = new Astronomy();
                sunriseTm.Hour = 12;
                sunriseTm.Minute = 0;
                sunriseTm.Second = 0;

                SunDeg = GlobalFunction.ActiveSet.PlanetDegree[1];
                MonDeg = GlobalFunction.ActiveSet.PlanetDegree[2];
                birthSunDeg = SunDeg;
                birthMonDeg = MonDeg;

                // Tithi index 0..29 is the Moon-Sun elongation divided into 12° parts (180/15 is
                // integer 12). For example, Moon 100° and Sun 10° give 90/12 = 7.5, floor 7, so
                // birthTithi = 7%15+1 = 8.
                tithi = (short)(System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / (180 / 15)));

                // Nakshatra index 0..26 uses 13°20' parts (×3/40). Moon 100° gives 7.5, floor 7,
                // so birthNakshatra = 8.
                nakshatra = (short)(System.Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3 / 40));

                // Yoga uses the same 13°20' parts on the sum of the two longitudes. A sum of 110°
                // gives 8.25, so birthYoga = 9.
                short yoga = (short)(System.Math.Floor(Astronomy.Modulo(MonDeg + SunDeg, 360) * 3 / 40));

                // Karan index 0..59 uses 6° parts of elongation. It is remapped below into the
                // numbering stored in birthKaran.
                int karana = (int)System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 6);

                moonRasiNo = (short)(System.Math.Floor(MonDeg / (360 / 12)) + 1);

                birthTithi = (short)(tithi % 15 + 1);

                birthNakshatra = (short)(nakshatra + 1);

                birthYoga = (short)(yoga + 1);
                // Remapping: 0 becomes 10, giving karan 11; 57..59 become 7..9, giving 8..10;
                // anything else cycles through 0..6 as (k-1)%7. For example, k = 15 gives 0, so
                // karan 1.
                if (karana == 0)
                {
                    karana = 10;
                }
                else if (karana > 56)
                {
                    karana = karana - 50;
                }
                else
                {
                    karana = (short)((karana - 1) % 7);
                }
                birthKaran = (short)(karana + 1);

                // These global settings stay changed after this method returns, so later sunrise
                // and degree calculations elsewhere run with them too.
                GlobalFunction.Lmt1 = 10964;
                GlobalFunction.ActiveSet.OptSunRise = false;
                // The current elements are computed at this sunrise, not at the birth moment, so
                // cur* values describe the day while birth* values describe the birth time.
                searchDay = astro.SunRise(GlobalFunction.ActiveSet.DayNum);
                sunriseTm.NumToTimeType(searchDay);

                // Adding 1.5 days puts the search past the current sunrise, so this yields the
                // following sunrise.
                nextSunRiseDay = astro.SunRise(searchDay + 1.5);

                SunDeg = astro.CalcDegreePanchang(1, searchDay);
                MonDeg = astro.CalcDegreePanchang(2, searchDay);

                tithi = (short)(System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / (180 / 15)));
                nakshatra = (short)(System.Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3 / 40));
                yoga = (short)(System.Math.Floor(Astronomy.Modulo(MonDeg + SunDeg, 360) * 3 / 40));

                karana = (int)(System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 6));

                curTithi = (short)(tithi % 15 + 1);
                curNakshatra = (short)(nakshatra + 1);
                curYoga = (short)(yoga + 1);
                if (karana == 0)
                {
                    karana = 10;
                }
                else if (karana > 56)
                {
                    karana = karana - 50;
                }
                else
                {
                    karana = (short)((karana - 1) % 7);
                }
                curKaran = (short)(karana + 1);

                // Recomputes the raw 0..59 karan index, because the remapping above overwrote
                // karana. The karan end search needs the raw index.
                karana = (int)(System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 6));

                // Elongation folded into -180..180, so the Newton-style step below moves to the
                // nearest new moon.
                double angle = Astronomy.Modulo(MonDeg - SunDeg, 360);
                if (angle > 180)
                {
                    angle = angle - 360;
                }
                double newMoonDays = searchDay;
                // Each step moves back by elongation × 29.5/360 days and re-measures, for at most
                // 10 steps or until the elongation is under 0.0001°. For example, 90° gives a
                // first step of about 7.4 days back.
                for (short iter = 1; iter <= 10; iter++)
                {
                    newMoonDays = newMoonDays - (angle * 29.5 / 360);
                    SunDeg = astro.CalcDegreePanchang(1, newMoonDays);
                    MonDeg = astro.CalcDegreePanchang(2, newMoonDays);
                    angle = MonDeg - SunDeg;
                    if (angle > 180)
                    {
                        angle = angle - 360;
                    }
                    else if (angle < -180)
                    {
                        angle = angle + 360;
                    }
                    if (System.Math.Abs(angle) < 0.0001) break;
                }
                // The Sun's sign at this new moon gives the lunar month.
                double sunSign = System.Math.Floor(SunDeg / 30);
                adhikFlag = 0;
                double signDeg = SunDeg - (sunSign * 30);
                // Only when the Sun is past 27° of its sign is the previous new moon checked.
                // Starting prevAngle at 360 makes the first step a full 29.5 days back, and the
                // loop then converges there.
                if (signDeg > 27)
                {
                    double prevAngle = 360;
                    for (short iter = 1; iter <= 10; iter++)
                    {
                        newMoonDays = newMoonDays - (prevAngle * 29.5 / 360);
                        SunDeg = astro.CalcDegreePanchang(1, newMoonDays);
                        MonDeg = astro.CalcDegreePanchang(2, newMoonDays);
                        prevAngle = MonDeg - SunDeg;
                        if (prevAngle > 180)
                        {
                            prevAngle = prevAngle - 360;
                        }
                        else if (prevAngle < -180)
                        {
                            prevAngle = prevAngle + 360;
                        }
                        if (System.Math.Abs(prevAngle) < 0.0001) break;
                    }
                    // If the Sun is in the same sign at both new moons, the month is flagged adhik
                    // (adhikFlag = 1).
                    if (sunSign == System.Math.Floor(SunDeg / 30))
                    {
                        adhikFlag = 1;
                    }
                }

                // Raw tithi 0..14 gives paksh 0 and 15..29 gives 1. Both are shifted to 1-based
                // below.
                curPaksh = (short)(System.Math.Floor(tithi / 15.0));

                // Month is the sign after the Sun's sign, made 1-based below. For example, sign
                // index 11 gives (11+1)%12 = 0, so month 1.
                chaitradiMah = (short)((sunSign + 1) % 12);

                // Fills chaitradiSamvat, from which the saka year below is derived by subtracting
                // 135.
                CallForSamvat(d, out chaitradiSamvat);

                chaitradiMah = (short)(chaitradiMah + 1);
                curPaksh = (short)(curPaksh + 1);

                chaitradiSaka = chaitradiSamvat - 135;

                weekdayIndex = (short)Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360 - 1, 7);

                // Every search starts from sunrise. The moon rasi search starts a hair earlier, so
                // a change exactly at sunrise is still found ahead.
                tithiEndTime = searchDay;
                nakshatraEndTime = searchDay;
                yogaEndTime = searchDay;
                karanEndTime = searchDay;
                moonRasiEndTime = searchDay - 0.00001;


                // The target is the next tithi boundary in elongation. For example, tithi 7
                // targets 8 × 12 = 96°, and index 29 wraps to 0°.
                double degree1 = Astronomy.Modulo(tithi + 1, 30);
                double transit1 = CalculateTransit(tithiEndTime, degree1 * 360 / 30, 3, 1);
                tithiEndTime = ToLocalHours(ref transit1);
                AdjustAfterMidnight(ref tithiEndTime);
                // Ghati is the days elapsed from sunrise times 60. It uses transit1 as it stands
                // after the by-ref ToLocalHours call.
                tithiEndGhati = (transit1 - searchDay) * 60.0;

                // Next nakshatra boundary in Moon longitude (×40/3 = 13°20' per part). Index 26
                // wraps to 0°.
                double degree2 = Astronomy.Modulo(nakshatra + 1, 27);
                double transit2 = CalculateTransit(nakshatraEndTime, degree2 * 40 / 3, 2, 1);
                nakshatraEndTime = ToLocalHours(ref transit2);
                AdjustAfterMidnight(ref nakshatraEndTime);
                nakshatraEndGhati = (transit2 - searchDay) * 60.0;


                // Next yoga boundary in the Sun+Moon sum. Mode 4 searches that sum.
                double degree3 = Astronomy.Modulo(yoga + 1, 27);
                double transit3 = CalculateTransit(yogaEndTime, degree3 * 40 / 3, 4, 1);
                yogaEndTime = ToLocalHours(ref transit3);
                AdjustAfterMidnight(ref yogaEndTime);
                yogaEndGhati = (transit3 - searchDay) * 60.0;

                // Next 6° karan boundary in elongation, from the raw 0..59 index.
                double degree4 = Astronomy.Modulo(karana + 1, 60);
                double transit4 = CalculateTransit(karanEndTime, degree4 * 360 / 60.0, 3, 1);
                karanEndTime = ToLocalHours(ref transit4);
                AdjustAfterMidnight(ref karanEndTime);
                karanEndGhati = (transit4 - searchDay) * 60.0f;

                // Target is degree5 × 30° of Moon longitude, with degree5 = (moonRasiNo - 1) mod
                // 12. For example, moonRasiNo 4 gives a target of 90°.
                double degree5 = Astronomy.Modulo(moonRasiNo - 1d, 360 / 30.0);
                double transit5 = CalculateTransit(moonRasiEndTime, degree5 * 360 / 12.0, 2, 1);
                moonRasiEndTime = ToLocalHours(ref transit5);
                AdjustAfterMidnight(ref moonRasiEndTime);

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Searches from MyDateTime for the day at which a quantity reaches EndDegree. Pno 1 is Sun
        /// longitude, 2 is Moon longitude, 3 is Moon-Sun elongation and 4 is Moon+Sun sum. Each
        /// pass converts the remaining degree gap into days via daysPerDeg, advances and
        /// re-evaluates, for at most 9 passes or until the step falls under 0.00001 day. It returns
        /// the day reached, including when an exception stops the search early.
        /// </summary>
        public double CalculateTransit(double MyDateTime, double EndDegree, short Pno, short Dir)
        {
            double minTransitTm = 0, diff = 0, daysPerDeg = 0;
            short step = 0;
            try
            {
                Astronomy astro = new Astronomy();

                minTransitTm = 0;
                diff = 0;
                daysPerDeg = 0;

                step = 0;

                if (skipTransitFirstStep == 1)
                {

                    step = 1;
                    skipTransitFirstStep = 0;
                }

                // Both longitudes are loaded from the start day, except that Pno 1 never reads the
                // Moon.
                SunDeg = astro.CalcDegreePanchang(1, MyDateTime);
                if (Pno != 1)
                {
                    MonDeg = astro.CalcDegreePanchang(2, MyDateTime);
                }

                // Per-mode scale from degrees of gap to days. Any other Pno leaves it 0, so the
                // first step is 0 and the loop ends at once, returning the start day.
                if (Pno == 1)
                {
                    daysPerDeg = 1.0145616666666668;
                }
                else if (Pno == 2)
                {
                    daysPerDeg = 0.07589350416666667;
                }
                else if (Pno == 3)
                {
                    daysPerDeg = 0.08203055555555555;
                }
                else if (Pno == 4)
                {
                    daysPerDeg = 0.07055555555555555;
                }

                for (var li = 1; li < 10; li++)
                {
                    step++;
                    if (Pno == 3)
                    {
                        if (step >= 2)
                        {
                            // After the first step, the gap is signed and folded into -180..180,
                            // so overshoots are corrected backwards rather than by a whole extra
                            // cycle.
                            diff = EndDegree - Astronomy.Modulo(MonDeg - SunDeg, 360);
                            if (diff > 180)
                            {
                                diff = diff - 360;
                            }
                            else if (diff < -180)
                            {
                                diff = 360 + diff;
                            }
                            minTransitTm = diff * daysPerDeg;
                        }
                        else
                        {
                            // On the first step, the gap is the forward distance 0..360, so the
                            // search always heads to the next occurrence. For example, target 96°
                            // from 90° gives 6° × 0.08203 ≈ 0.49 day.
                            minTransitTm = Astronomy.Modulo(EndDegree - Astronomy.Modulo(MonDeg - SunDeg, 360), 360);
                        }
                    }
                    else if (Pno == 4)
                    {
                        if (step >= 2)
                        {
                            diff = EndDegree - Astronomy.Modulo(MonDeg + SunDeg, 360);
                            if (diff > 180)
                            {
                                diff = diff - 360;
                            }
                            else if (diff < -180)
                            {
                                diff = 360 + diff;
                            }
                            minTransitTm = diff * daysPerDeg;
                        }
                        else
                        {
                            minTransitTm = Astronomy.Modulo(EndDegree - Astronomy.Modulo(MonDeg + SunDeg, 360), 360);
                        }
                    }
                    else if (Pno == 2)
                    {
                        if (step >= 2)
                        {
                            diff = EndDegree - MonDeg;
                            if (diff > 180)
                            {
                                diff = diff - 360;
                            }
                            else if (diff < -180)
                            {
                                diff = 360 + diff;
                            }
                            minTransitTm = diff * daysPerDeg;
                        }
                        else
                        {
                            minTransitTm = Astronomy.Modulo(EndDegree - MonDeg, 360);
                        }
                    }
                    else if (Pno == 1)
                    {
                        if (step >= 2)
                        {
                            diff = EndDegree - SunDeg;
                            if (diff > 180)
                            {
                                diff = diff - 360;
                            }
                            else if (diff < -180)
                            {
                                diff = 360 + diff;
                            }
                            minTransitTm = diff * daysPerDeg;
                        }
                        else
                        {
                            minTransitTm = Astronomy.Modulo(EndDegree - SunDeg, 360);
                        }
                    }

                    // Dir -1 turns the first step into a backward move of 360 minus the forward
                    // gap. A non-zero Tr360 replaces the first step entirely with Tr360 degrees'
                    // worth of days in direction Dir.
                    if (step == 1)
                    {
                        if (Dir == -1)
                        {
                            minTransitTm = (360 - minTransitTm) * daysPerDeg * -1;
                        }
                        else
                        {
                            minTransitTm = minTransitTm * daysPerDeg;
                        }
                        if (GlobalFunction.ActiveSet.Tr360 != 0)
                        {
                            minTransitTm = GlobalFunction.ActiveSet.Tr360 * daysPerDeg * Dir;
                        }
                    }
                    if (!(System.Math.Abs(minTransitTm) > 0.00001)) break;
                    MyDateTime = MyDateTime + minTransitTm;
                    // Pno 2 normally skips recomputing the Sun and Pno 1 skips the Moon, since
                    // they don't enter those gaps. Package type 8 with avf 3 recomputes both.
                    if (Pno != 2 || (GlobalFunction.gPackageType == 8 && avf == 3))
                    {
                        SunDeg = astro.CalcDegreePanchang(1, MyDateTime);
                    }
                    if (Pno != 1 || (GlobalFunction.gPackageType == 8 && avf == 3))
                    {
                        MonDeg = astro.CalcDegreePanchang(2, MyDateTime);
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return MyDateTime;
        }

        /// <summary>
        /// Returns the calendar elements as a fixed 18-slot array. It reruns CalcPanchang only when
        /// the active Sun or Moon degree differs from the one last used, so a different piday with
        /// identical degrees returns the earlier results.
        /// </summary>
        public void CallPanchangCalc(DtType piday, out double[] pPanchangArray)
        {
            pPanchangArray = new double[18];
            try
            {
                if (GlobalFunction.ActiveSet.PlanetDegree[1] != birthSunDeg || GlobalFunction.ActiveSet.PlanetDegree[2] != birthMonDeg)
                {
                    CalcPanchang(piday);
                }
                // Slots 0-1 hold the absolute samvat and saka. Slots 2, 3, 9, 11, 12, 14, 15 and
                // 17 hold 1-based values made 0-based. Slots 4 and 6 stay 1..15, and 5, 10, 13 and
                // 16 are end times.
                pPanchangArray[0] = (double)Math.Abs(chaitradiSamvat);
                pPanchangArray[1] = (double)Math.Abs(chaitradiSaka); ;
                pPanchangArray[2] = chaitradiMah - 1;
                pPanchangArray[3] = curPaksh - 1;
                pPanchangArray[4] = curTithi;
                pPanchangArray[5] = tithiEndTime;
                pPanchangArray[6] = birthTithi;
                pPanchangArray[7] = weekdayIndex;
                // Birth weekday from the active day number, corrected by the zone (dZone/360 day)
                // and by TCor hours (/24), then taken modulo 7.
                pPanchangArray[8] = (short)Astronomy.Modulo((GlobalFunction.ActiveSet.DayNum + (GlobalFunction.ActiveSet.dZone / 360.0 - GlobalFunction.ActiveSet.TCor / 24.0) - 1), 7);
                pPanchangArray[9] = curNakshatra - 1;
                pPanchangArray[10] = nakshatraEndTime;
                pPanchangArray[11] = birthNakshatra - 1;
                pPanchangArray[12] = curYoga - 1;
                pPanchangArray[13] = yogaEndTime;
                pPanchangArray[14] = birthYoga - 1;
                pPanchangArray[15] = curKaran - 1;
                pPanchangArray[16] = karanEndTime;
                pPanchangArray[17] = birthKaran - 1;

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Same as the overload above, and also returns the four ending ghati values in tithi,
        /// nakshatra, yoga, karan order.
        /// </summary>
        public void CallPanchangCalc(DtType piday, out double[] pPanchangArray, out double[] pEndingGhati)
        {
            pPanchangArray = new double[18];
            pEndingGhati = new double[4];

            try
            {
                if (GlobalFunction.ActiveSet.PlanetDegree[1] != birthSunDeg || GlobalFunction.ActiveSet.PlanetDegree[2] != birthMonDeg)
                {
                    CalcPanchang(piday);
                }
                pPanchangArray[0] = (double)Math.Abs(chaitradiSamvat);
                pPanchangArray[1] = (double)Math.Abs(chaitradiSaka); ;
                pPanchangArray[2] = chaitradiMah - 1;
                pPanchangArray[3] = curPaksh - 1;
                pPanchangArray[4] = curTithi;
                pPanchangArray[5] = tithiEndTime;
                pPanchangArray[6] = birthTithi;
                pPanchangArray[7] = weekdayIndex;
                pPanchangArray[8] = (short)Astronomy.Modulo((GlobalFunction.ActiveSet.DayNum + (GlobalFunction.ActiveSet.dZone / 360.0 - GlobalFunction.ActiveSet.TCor / 24.0) - 1), 7);
                pPanchangArray[9] = curNakshatra - 1;
                pPanchangArray[10] = nakshatraEndTime;
                pPanchangArray[11] = birthNakshatra - 1;
                pPanchangArray[12] = curYoga - 1;
                pPanchangArray[13] = yogaEndTime;
                pPanchangArray[14] = birthYoga - 1;
                pPanchangArray[15] = curKaran - 1;
                pPanchangArray[16] = karanEndTime;
                pPanchangArray[17] = birthKaran - 1;
                pEndingGhati[0] = tithiEndGhati;
                pEndingGhati[1] = nakshatraEndGhati;
                pEndingGhati[2] = yogaEndGhati;
                pEndingGhati[3] = karanEndGhati;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Builds 12 rows for 12 consecutive days from piday. pVal1 is the value at midnight, pVal2
        /// at noon (plus 12 hours) and pVal3 at the birth time; all are in hours and wrapped into
        /// 0..24.
        /// </summary>
        public void CallSiderialTime(DtType piday, out string[] pDates, out double[] pVal1, out double[] pVal2, out double[] pVal3)
        {
            Astronomy astro = new Astronomy();
            double days = 0, daysAtMidnight = 0, daysAtNoon = 0;
            TmType birthTm;
            birthTm = GlobalFunction.ActiveSet.TOB;
            byte month = 0;

            pDates = new string[12];
            pVal1 = new double[12];
            pVal2 = new double[12];
            pVal3 = new double[12];


            // Sets global limits that stay in effect after this call returns.
            GlobalFunction.Lmt = 12964;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;

            days = astro.Days(piday, birthTm);
            // Midnight of the birth date, found by removing the birth time in days; noon is half a
            // day later.
            daysAtMidnight = days - birthTm.StrToDec() / 24;
            daysAtNoon = daysAtMidnight + 1 / 2.0;
            for (month = 0; month < 12; month++)
            {
                pDates[month] = (piday.Day).ToString();

                // Longitude minus zone, divided by 15, gives the local offset in hours. It is
                // added to every row with TCor.
                double lDiff = (GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15;
                // Row month adds month+1 days to the day count. The day count is scaled to hours
                // by a linear formula and wrapped to 0..24.
                pVal1[month] = Astronomy.Modulo(((daysAtMidnight + Convert.ToDouble(month) + 1) / 365.2422 * 24 - 17.401211) + lDiff + GlobalFunction.ActiveSet.TCor, 24);

                pVal2[month] = Astronomy.Modulo(((daysAtNoon + Convert.ToDouble(month) + 1) / 365.2422 * 24 - 17.401211) + 12 + lDiff + GlobalFunction.ActiveSet.TCor, 24);

                double tmHrs = Convert.ToDouble(birthTm.Hour) + Convert.ToDouble(birthTm.Minute) / 60 + Convert.ToDouble(birthTm.Second) / 3600 + lDiff + GlobalFunction.ActiveSet.TCor;
                pVal3[month] = Astronomy.Modulo(((days + Convert.ToDouble(month) + 1) / 365.2422 * 24 - 17.401211) + tmHrs, 24);

                // Advances the date, so pDates shows each row's day of the month.
                piday = astro.AddDaystoDate(piday, 1);
            }
        }

        /// <summary>
        /// Builds 24 rows of sidereal time (hours) and sidereal midheaven degree, starting at
        /// SidTmBack and advancing MinNextSet minutes per row. The outer loop only splits the rows
        /// into two halves of 12 through the index half*12+row. It does not change SidTmBack.
        /// </summary>
        public void CallMidHevenTime(DtType piday, out double[] pSidTime, out double[] pDeg)
        {
            pSidTime = new double[24];
            pDeg = new double[24];

            Astronomy astro = new Astronomy();

            double days = 0, sidDeg = 0, sidRad = 0, centuries = 0;
            TmType midnightTm;

            double BeginDeg = 0;

            midnightTm = default(TmType);
            GlobalFunction.Lmt = 12964;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
            days = astro.Days(piday, midnightTm);
            BeginDeg = SidTmBack;

            byte half = 0;
            int row = 0;
            for (half = 0; half < 2; half++)
            {
                row = 0;

                for (; row < 12; row++)
                {
                    #region fixup negative sid time april 2020
                    // Wrapping keeps the time in 0..24 across midnight. For example, 23.9 h plus a
                    // 10-minute step (0.1667 h) gives 0.0667 h.
                    BeginDeg = Astronomy.Modulo(BeginDeg, 24);
                    pSidTime[half * 12 + row] = BeginDeg;
                    #endregion
                    sidDeg = BeginDeg * 15;

                    sidRad = sidDeg * (Math.PI / 180);

                    // Obliquity is a linear function of centuries from the day count. It is
                    // recomputed each row, though days is constant.
                    centuries = days / 36525d + 1;
                    double obliquity = (23.4522944 - 0.0130125 * centuries);

                    double mcDeg;
                    // Atan returns -90..90°, so for sidereal degrees strictly between 90 and 270
                    // the result is moved by 180°. For example, 135° gives atan(-1/0.917) ≈
                    // -47.5°, which becomes 132.5°.
                    mcDeg = Math.Atan(Math.Tan(sidRad) / Math.Cos((obliquity) * (Math.PI / 180)));

                    mcDeg = mcDeg * 180 / Math.PI;


                    if (sidDeg > 90 && sidDeg < 270)
                    {
                        mcDeg += 180;

                    }

                    double ayanamsa = 0;

                    // A custom ayanamsa is used when an index is set; otherwise the default
                    // ayanamsa plus nutation is used.
                    if (GlobalFunction.OptAyanamsaIndex > 0)
                    {
                        ayanamsa = astro.CalcCustomAyanamsa(days, GlobalFunction.OptAyanamsaIndex);
                    }
                    else
                    {
                        ayanamsa = astro.CalcAyanamsa(days) + astro.CalcNutation(days);
                    }

                    pDeg[half * 12 + row] = Astronomy.Modulo(mcDeg - ayanamsa, 360);

                    // 24/1440 hours per minute times MinNextSet minutes.
                    BeginDeg = BeginDeg + (24.0 / 1440) * MinNextSet;
                }
            }
        }
        /// <summary>
        /// Builds 24 rows of sidereal time and sidereal ascendant degree for the active latitude,
        /// stepping MinNextSet minutes from SidTmBack. Unlike the midheaven table, it writes each
        /// row's start time back to SidTmBack, so a following table call starts at this table's
        /// last row.
        /// </summary>
        public void CallAscTable(DtType piday, out double[] pSidTime, out double[] pDeg)
        {
            pSidTime = new double[24];
            pDeg = new double[24];

            Astronomy astro = new Astronomy();

            double days = 0, sidDeg = 0, eastLon = 0, centuries = 0;
            TmType midnightTm;

            double BeginDeg = 0;

            midnightTm = default(TmType);
            GlobalFunction.Lmt = 12964;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
            days = astro.Days(piday, midnightTm);
            BeginDeg = SidTmBack;

            byte half = 0;
            int row = 0;
            for (half = 0; half < 2; half++)
            {
                row = 0;
                for (; row < 12; row++)
                {
                    #region fixup negative sid time issue on 9 april 2020
                    BeginDeg = Astronomy.Modulo(BeginDeg, 24);

                    pSidTime[half * 12 + row] = BeginDeg;
                    #endregion
                    sidDeg = BeginDeg * 15;

                    centuries = days / 36525D + 1;

                    double obliquity = (23.4522944 - 0.0130125 * centuries);
                    double latRad = GlobalFunction.ActiveSet.dLatitude * (Math.PI / 180);
                    // The ascendant calculation starts from the ecliptic point 90° ahead of the
                    // sidereal degree. That value can reach just under 450°.
                    double eastDeg = sidDeg + 90;

                    // Atan gives -π/2..π/2, so eastLon is shifted by π when eastDeg is in (90,
                    // 270]. Above 270 the tangent's period keeps the unshifted value correct.
                    eastLon = Math.Atan((Math.Tan(eastDeg * (Math.PI / 180))) * Math.Cos(obliquity * (Math.PI / 180)));

                    if (eastDeg > 90 && eastDeg <= 270)
                    {
                        eastLon += Math.PI;
                    }

                    double sinEastDecl = Math.Sin(eastDeg * (Math.PI / 180)) * Math.Sin(obliquity * (Math.PI / 180));
                    // Atan(x/√(1-x²)) equals arcsin x, so eastDecl and poleAngle below are
                    // arcsines of their sine terms. Both are in radians.
                    double eastDecl = Math.Atan(sinEastDecl / Math.Sqrt(-sinEastDecl * sinEastDecl + 1));
                    double sinPole = Math.Sin(obliquity * (Math.PI / 180)) * Math.Cos(eastLon);
                    double poleAngle = Math.Atan(sinPole / Math.Sqrt(-sinPole * sinPole + 1));
                    // Correction added to eastLon; it depends on latitude through tan(poleAngle +
                    // latRad).
                    double ascCorrection = Math.Atan(Math.Sin(eastDecl) * Math.Tan(poleAngle + latRad));


                    double ayanamsa = 0;

                    if (GlobalFunction.OptAyanamsaIndex > 0)
                    {
                        ayanamsa = astro.CalcCustomAyanamsa(days, GlobalFunction.OptAyanamsaIndex);
                    }
                    else
                    {
                        ayanamsa = astro.CalcAyanamsa(days) + astro.CalcNutation(days);
                    }



                    // Converts the radian sum to degrees, subtracts ayanamsa and wraps into
                    // 0..360.
                    pDeg[half * 12 + row] = Astronomy.Modulo((eastLon + ascCorrection) * (180 / Math.PI) - ayanamsa, 360);

                    // Saved before the step, so after the loop SidTmBack holds row 23's sidereal
                    // time.
                    SidTmBack = BeginDeg;

                    BeginDeg = BeginDeg + (24.0 / 1440) * MinNextSet;
                }
            }
        }
    }
}
