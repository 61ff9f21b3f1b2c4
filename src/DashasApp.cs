/*
 * Computes dasha period tables from a birth moment, a degree list and a sign list, and formats
 * them for display. The CallDashaCalc and CallDashaPredictionCalc entry points first store the
 * selection in fields (DashaName, dashaLevel, nextSet). They then set BirthDateTime and
 * dashaStartDays through SetDates, SetDatesFrom, SetBirth or Days, and run CalcDasha. CalcDasha
 * writes its results into the shared DashaFillValue array and the PlanetDates boundary list.
 * FillDashaDates turns slots of DashaFillValue into date strings and lord numbers. Several
 * overloads read the PlanetDates left by the previous call to drill into one row, so the order of
 * calls on one instance matters.
 */
using System;


namespace DallaRa
{
    /// <summary>
    /// Keeps every input and result in instance fields, so one instance serves one chart at a time
    /// and each CalcDasha run overwrites the arrays that earlier callers received.
    /// </summary>
    public class DashasApp
    {
        #region "Variables"
        /// <summary>
        /// Selects the branch of the switch in CalcDasha, 0 through 12; any other value takes the
        /// default branch and keeps the initial period values.
        /// </summary>
        public int DashaName;
        /// <summary>
        /// Number of whole period lists to step away from the target: positive moves later,
        /// negative earlier. CalcDasha pushes a nonzero value one step further from zero and then
        /// moves the target once per pass. So 1 becomes 2, the first pass moves the target, and the
        /// second pass computes the moved list before the count reaches 0.
        /// </summary>
        public int OffSet;
        /// <summary>
        /// Number of periods in one cycle of the selected system; PlanetDates[0..TotN] then hold
        /// the TotN+1 boundaries of one list.
        /// </summary>
        public int TotN;
        /// <summary>
        /// Day number the tables are built around; CalcDasha finds the period that contains it and
        /// writes back the value it actually used.
        /// </summary>
        internal double dashaStartDays;
        /// <summary>
        /// Birth moment as a day number from Days or Astronomy.Days; CalcDasha clamps the target so
        /// it never falls before this value.
        /// </summary>
        public double BirthDateTime;
        /// <summary>
        /// Degree value taken from planetDegrees[2]; CalcDasha reloads it on every run before using
        /// it.
        /// </summary>
        public double MoonDeg;
        /// <summary>
        /// When set, CalcDasha targets the start of the period running at birth instead of
        /// dashaStartDays.
        /// </summary>
        public static bool FlagPrint;
        /// <summary>
        /// Positive moves the target just past the last boundary of the previous list, negative
        /// just before its first; CalcDasha resets it to 0 after reading it.
        /// </summary>
        internal sbyte nextSet;
        /// <summary>
        /// Chooses dotted or slashed zero dates in FormatDate. In CalcPredictionNow it also chooses
        /// between the birth time and the current clock as the start.
        /// </summary>
        bool useDotFormat;
        /// <summary>
        /// Local clock hours from the last Days call, shifted by (longitude - zone)/15 and TCor.
        /// </summary>
        internal double localHours;
        /// <summary>
        /// Date supplied to one CallDashaCalc overload; SetDates uses it when settingType is 2.
        /// </summary>
        private DtType selectedDate;
        /// <summary>
        /// Output of CalcDasha. Slots 0-4: deepest period length in days, years, months, days and
        /// hours; 5-9: the same for the balance at birth; 10: total years; 11 and 12: segment and
        /// quarter numbers; 13: ascending flag; 14-18: lord at birth and per level; 19-44:
        /// alternating lord and boundary for list slots 0-12, with 43-44 then set from slot TotN;
        /// 48-49: first and last sign.
        /// </summary>
        public double[] DashaFillValue = new double[50];
        /// <summary>
        /// Number of levels CalcDasha descends: 1 keeps the main periods, and 2 adds one level of
        /// sub-periods inside the period that holds the target.
        /// </summary>
        internal byte dashaLevel = 2;
        /// <summary>
        /// Boundaries of the deepest level computed: slot 0 is the start and slots 1..TotN the ends
        /// of successive periods. Slots after TotN are zeroed at the end of CalcDasha.
        /// </summary>
        public double[] PlanetDates = new double[14];
        /// <summary>
        /// Receives the time strings that FillDashaDates formats alongside the dates.
        /// </summary>
        string[] dashaTimes = new string[13];
        #endregion

        /// <summary>
        /// Reads the ten boundary dates at even slots 20..38 and the nine lord numbers at odd slots
        /// 21..37 of DashaFillValue, so it must run after CalcDasha. An exception leaves both
        /// arrays filled only up to the failing slot.
        /// </summary>
        void FillDashaDates(out string[] dates, out short[] planets)
        {
            short item, slot;
            dates = new string[10];
            planets = new short[9];
            try
            {
                slot = 0;

                for (item = 20; item <= 38; item = (short)(item + 2))
                {
                    FormatDate(DashaFillValue[item], out dates[slot], out dashaTimes[slot]);
                    slot = (short)(slot + 1);
                }

                slot = 0;
                item = 21;

                while (item <= 37)
                {
                    // Lord numbers are stored as doubles in DashaFillValue and truncated here.
                    planets[slot] = (short)DashaFillValue[item];
                    slot = (short)(slot + 1);
                    item = (short)(item + 2);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Turns a day number into date and time strings. The value -9999999999 is the mark
        /// CalcDasha writes for a boundary before birth or past the clipped end, and it shows as an
        /// all-zero date.
        /// </summary>
        internal void FormatDate(double days, out string date, out string time)
        {
            if (days == -9999999999.0d)
            {
                if (useDotFormat)
                {
                    date = "00.00.0000";
                }
                else
                {
                    date = "00/00/0000";
                }

                time = "00:00";
                return;
            }

            NumToStrings(days, out date, out time);
        }

        /// <summary>
        /// DtType and TmType each convert the same day number, one keeping the calendar date and
        /// the other the time of day.
        /// </summary>
        private void NumToStrings(double days, out string date, out string time)
        {
            DtType dateValue;
            dateValue = new DtType();
            TmType timeValue;
            timeValue = new TmType();
            dateValue.NumToDateType(days);
            timeValue.NumToTimeType(days);
            date = dateValue.DateToStr();
            time = timeValue.TimeToStr();
        }

        /// <summary>
        /// Stores the degree, then converts the birth date and time with the given Astronomy
        /// object; an exception in that conversion leaves BirthDateTime at its earlier value.
        /// </summary>
        internal void SetBirth(ref Astronomy astro, double moonDeg, DtType birthDate, TmType birthTime)
        {
            try
            {
                MoonDeg = moonDeg;
                BirthDateTime = astro.Days(birthDate, birthTime);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Resets OffSet and sets birth from planetDegrees[2]. The start comes from dashaDate's
        /// calendar day alone through Astronomy.DayNumber, with no clock time. CalcDasha and
        /// FillDashaDates then run. If an exception reaches this method, dates and planets stay
        /// null.
        /// </summary>
        internal void CalcPrediction(out string[] dates, out short[] planets, DtType birthDate, TmType birthTime, DtType dashaDate, double[] planetDegrees, byte[] rasi, byte mode)
        {
            Astronomy astro = null;
            dates = null;
            planets = null;
            try
            {
                string[] dateList = new string[10];
                short[] planetList = new short[9];
                astro = new Astronomy();
                OffSet = 0;
                SetBirth(ref astro, planetDegrees[2], birthDate, birthTime);
                DtType date = new DtType();
                date.Year = dashaDate.Year;
                date.Month = dashaDate.Month;
                date.Day = dashaDate.Day;

                dashaStartDays = astro.DayNumber(date);
                CalcDasha(planetDegrees, rasi, mode);
                FillDashaDates(out dateList, out planetList);
                dates = dateList;
                planets = planetList;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Works like CalcPrediction, but keeps the stored MoonDeg and starts from a full date and
        /// time. That is the birth moment when useDotFormat is set, otherwise the current local
        /// clock from DateTime.Now.
        /// </summary>
        internal void CalcPredictionNow(out string[] dates, out short[] planets, short settingType, DtType birthDate, TmType birthTime, DtType dashaDate, double[] planetDegrees, byte[] rasi, byte mode)
        {
            Astronomy astro = null;
            dates = null;
            planets = null;
            try
            {
                string[] dateList = new string[10];
                short[] planetList = new short[9];
                astro = new Astronomy();
                OffSet = 0;
                SetBirth(ref astro, MoonDeg, birthDate, birthTime);
                DtType date = new DtType();
                TmType time = new TmType();
                DateTime now = DateTime.Now;

                if (useDotFormat)
                {
                    date.Year = birthDate.Year;
                    date.Month = birthDate.Month;
                    date.Day = birthDate.Day;
                    time.Hour = birthTime.Hour;
                    time.Minute = birthTime.Minute;
                    time.Second = birthTime.Second;
                }
                else
                {
                    date.Day = now.Day;
                    date.Month = now.Month;
                    date.Year = now.Year;
                    time.Hour = now.Hour;
                    time.Minute = now.Minute;
                    time.Second = now.Second;
                }

                // Astronomy.Days here includes the clock time, unlike the calendar-only DayNumber
                // used in CalcPrediction.
                dashaStartDays = astro.Days(date, time);
                CalcDasha(planetDegrees, rasi, mode);
                FillDashaDates(out dateList, out planetList);
                dates = dateList;
                planets = planetList;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The switch fills, for DashaName, lords (period owners, slot 0 mirroring slot TotN),
        /// years, totalYears, spanDays (the span covered), index (the period at birth) and balance
        /// (its days left at birth). The loop then lays periods out from birth and advances whole
        /// cycles until the target falls inside. It descends dashaLevel-1 levels, each time
        /// replacing PlanetDates with the sub-periods of the period holding the target. An
        /// exception stops the work with partly written arrays.
        /// </summary>
        internal void CalcDasha(double[] planetDegrees, byte[] rasi, byte mode)
        {
            try
            {
                // saptaSequence supplies sub-period lords for DashaName 11, and signYears gives
                // per-sign years for DashaName 9. signLords, indexed by 0-based sign plus one,
                // names each sign's lord for DashaName 8. rotated is scratch space for reordering
                // the DashaName 8 years at each new cycle or level.
                int[] lords = new int[13], saptaSequence = new int[]
                {
                    1,
                    2,
                    3,
                    5,
                    1,
                    2,
                    3,
                    7,
                    6,
                    2,
                    3,
                    5,
                    9,
                    5,
                    1,
                    3,
                    6,
                    4,
                    8,
                    4,
                    7,
                    3,
                    9,
                    8,
                    7,
                    8,
                    9
                }, signYears = new int[]
                {
                    7,
                    16,
                    9,
                    21,
                    5,
                    9,
                    16,
                    7,
                    10,
                    4,
                    4,
                    10
                }, signLords = new int[]
                {
                    5,
                    3,
                    6,
                    4,
                    2,
                    1,
                    4,
                    6,
                    3,
                    5,
                    7,
                    7,
                    5
                }, rotated = new int[]
                {
                    12,
                    1,
                    2,
                    3,
                    4,
                    5,
                    6,
                    7,
                    8,
                    9,
                    10,
                    11,
                    12
                };
                // Uneven segment widths for DashaName 3. Each table has three of 53.33 degrees and
                // five of 40 degrees, summing to 360. altSpans orders them differently and is used
                // whenever the shift is not 66.67.
                double[] spans = new double[]
                {
                    80.0d / 1.5d,
                    80.0d / 2.0d,
                    80.0d / 1.5d,
                    80.0d / 2.0d,
                    80.0d / 2.0d,
                    80.0d / 2.0d,
                    80.0d / 1.5d,
                    80.0d / 2.0d
                }, altSpans = new double[]
                {
                    80.0d / 2.0d,
                    80.0d / 1.5d,
                    80.0d / 2.0d,
                    80.0d / 1.5d,
                    80.0d / 2.0d,
                    80.0d / 2.0d,
                    80.0d / 2.0d,
                    80.0d / 1.5d
                };
                // years[k] is the length of period k in years. Like lords, slot 0 is a copy of
                // slot TotN, so index 0 and index TotN name the same period.
                var years = new double[13];
                // Holds the lord number of each slot of the current list, copied to the odd
                // DashaFillValue slots at the end; the period loop rewrites slots 0..TotN+1, at
                // most up to 12.
                long[] sequence = new long[]
                {
                    4L,
                    9L,
                    472176292L,
                    0L,
                    43760L,
                    472176308L,
                    3588736L,
                    1185628L,
                    1L,
                    3560904L,
                    472176068L,
                    1L,
                    298720L
                };
                // The initial values of index, totalYears, balance and spanDays are what the
                // default branch of the switch leaves in place. step is used only for DashaName 8,
                // where it is recomputed first.
                long index = 1L, startIndex, planetNo, quarter, totalYears = 120L, ascending, firstSign = 0L, lastSign = 0L, i, j, k, level, step = 56952L, targetSign, dir, lordA, lordB, signA, signB, countA, countB, startOffset, signIndex, prevStep, temp;
                double periodYears, yearDays, rest, spanDays = 43830.0d, moonPos, remaining, balance = 1432.9508292798278d, shift, factor = 1.0d, baseDays = 1.0d, value, swap, lagnaSign;
                var degrees = new double[9];
                int pada, group, sign, pos, stepDir;
                bool conjunct, clipped, repeat, firstStronger;
                double target = 0.0d;
                byte[] forward, backward, picked;

                // Reloaded here so the degree used matches the array passed in this call, whatever
                // SetDates or SetBirth stored.
                MoonDeg = planetDegrees[2];
                yearDays = 365.25d; // number of days in a year

                ascending = 0L;
                // Clears all 50 output slots so values from a previous system or level do not
                // carry over.
                for (i = 0L; i < 50L; i += 1L)
                {
                    DashaFillValue[i] = 0.0d;
                }

                // A pending nextSet replaces the start with a point 0.001 day outside the previous
                // list, so the search lands in the neighbouring list.
                if (nextSet != 0)
                {
                    if (nextSet > 0)
                        target = PlanetDates[TotN] + 0.001d;
                    else if (nextSet < 0)
                        target = PlanetDates[0] - 0.001d;
                }
                else
                {
                    target = dashaStartDays;
                }
                // The chosen target is written back so later calls see where this run was placed.
                dashaStartDays = target;
                nextSet = 0;
                switch (DashaName)
                {
                    // Nine periods in a fixed cycle totalling 120 years, each owning a 40/3-degree
                    // segment of a 120-degree repeat. Example: MoonDeg 100 gives moonPos 100 and
                    // floor(100*3/40)=7, so index 8. remaining is 320/3-100=6.667 degrees, half a
                    // segment, so balance is 0.5*19*365.25=3469.875 days.
                    case 0:
                        {
                            totalYears = 120L;
                            TotN = 9;
                            lords[0] = 4;
                            lords[1] = 9;
                            lords[2] = 6;
                            lords[3] = 1;
                            lords[4] = 2;
                            lords[5] = 3;
                            lords[6] = 8;
                            lords[7] = 5;
                            lords[8] = 7;
                            lords[9] = 4;
                            years[0] = 17.0d;
                            years[1] = 7.0d;
                            years[2] = 20.0d;
                            years[3] = 6.0d;
                            years[4] = 10.0d;
                            years[5] = 7.0d;
                            years[6] = 18.0d;
                            years[7] = 16.0d;
                            years[8] = 19.0d;
                            years[9] = 17.0d;
                            spanDays = totalYears * yearDays;
                            moonPos = Astronomy.Modulo(MoonDeg, 120.0d);
                            // 1 % TotN is 1 for every TotN above 1, so index is the segment number
                            // plus one, 1..9.
                            index = (long)((moonPos * 3.0d) / 40.0d) + 1 % TotN;
                            remaining = (index * 40.0d) / 3.0d - moonPos;
                            balance = ((remaining * 3.0d) / 40.0d) * years[index] * yearDays;
                            break;
                        }

                    // Eight periods totalling 116 years, with moonPos measured from 93.333333
                    // degrees in a 106.666667-degree repeat of eight 40/3-degree segments.
                    // Example: MoonDeg 100 gives moonPos 6.667 and index 1, so balance is about
                    // 0.5*11*365.25=2008.875 days.
                    case 1:
                        {
                            totalYears = 116L;
                            TotN = 8;
                            lords[0] = 6;
                            lords[1] = 1;
                            lords[2] = 3;
                            lords[3] = 5;
                            lords[4] = 7;
                            lords[5] = 9;
                            lords[6] = 2;
                            lords[7] = 4;
                            lords[8] = 6;

                            years[0] = 18.0d;
                            years[1] = 11.0d;
                            years[2] = 12.0d;
                            years[3] = 13.0d;
                            years[4] = 14.0d;
                            years[5] = 15.0d;
                            years[6] = 16.0d;
                            years[7] = 17.0d;
                            years[8] = 18.0d;
                            spanDays = totalYears * yearDays;
                            moonPos = Astronomy.Modulo(MoonDeg - 93.333333d, 106.666667d);
                            index = (long)((moonPos * 3.0d) / 40.0d) + 1 % TotN;
                            remaining = (index * 40.0d) / 3.0d - moonPos;
                            balance = ((remaining * 3.0d) / 40.0d) * years[index] * yearDays;
                            break;
                        }

                    // Counts the degree backwards from 360, so remaining is taken from the segment
                    // start rather than its end. Example: MoonDeg 350 gives moonPos 10 and index
                    // 1. remaining is 10, or 0.75 of a segment, so balance is
                    // 0.75*7*365.25=1917.5625 days.
                    case 2:
                        {
                            totalYears = 112L;
                            TotN = 8;
                            lords[0] = 2;
                            lords[1] = 1;
                            lords[2] = 5;
                            lords[3] = 9;
                            lords[4] = 4;
                            lords[5] = 8;
                            lords[6] = 3;
                            lords[7] = 7;
                            lords[8] = 2;
                            years[0] = 21.0d;
                            years[1] = 7.0d;
                            years[2] = 9.0d;
                            years[3] = 11.0d;
                            years[4] = 13.0d;
                            years[5] = 15.0d;
                            years[6] = 17.0d;
                            years[7] = 19.0d;
                            years[8] = 21.0d;
                            spanDays = totalYears * yearDays;
                            moonPos = Astronomy.Modulo(360.0d - MoonDeg, 106.66666666666667d);
                            index = (long)((moonPos * 3.0d) / 40.0d) + 1 % TotN;
                            remaining = moonPos - ((index - 1) * 40.0d) / 3.0d;
                            balance = ((remaining * 3.0d) / 40.0d) * years[index] * yearDays;
                            break;
                        }

                    // Eight periods over 108 years on uneven segments. The conjunction check
                    // compares the 30-degree sign of planetDegrees[0] with those of
                    // planetDegrees[1..9], so the array needs at least ten entries.
                    case 3:
                        {
                            totalYears = 108L;
                            TotN = 8;

                            lords[0] = 6;
                            lords[1] = 1;
                            lords[2] = 2;
                            lords[3] = 3;
                            lords[4] = 4;
                            lords[5] = 7;
                            lords[6] = 5;
                            lords[7] = 8;
                            lords[8] = 6;
                            years[0] = 21.0d;
                            years[1] = 6.0d;
                            years[2] = 15.0d;
                            years[3] = 8.0d;
                            years[4] = 17.0d;
                            years[5] = 10.0d;
                            years[6] = 19.0d;
                            years[7] = 12.0d;
                            years[8] = 21.0d;
                            lagnaSign = Math.Floor(planetDegrees[0] / 30.0d);
                            conjunct = false;
                            for (i = 1L; i <= 9L; i += 1L)
                            {
                                if (lagnaSign == Math.Floor(planetDegrees[i] / 30.0d))
                                    conjunct = true;
                            }

                            spanDays = totalYears * yearDays;
                            shift = 0.0d;
                            // mode 0 shifts by 66.67 degrees and mode 1 by 26.67. mode 2 uses
                            // 66.67 only when another degree shares the sign of planetDegrees[0],
                            // otherwise 26.67. Any other mode leaves shift at 0, which differs
                            // from 66.67, so altSpans is used.
                            if (mode == 0)
                                shift = 66.66666666666667d;
                            if (mode == 1)
                                shift = 26.666666666666668d;
                            if (mode == 2)
                            {
                                if (conjunct)
                                    shift = 66.66666666666667d;
                                else
                                    shift = 26.666666666666668d;
                            }

                            moonPos = Astronomy.Modulo(MoonDeg - shift, 360.0d);
                            if (shift != 66.66666666666667d)
                            {
                                spans = altSpans;
                            }
                            i = 0L;
                            // Subtracts segment widths until moonPos fits. Example with mode 0 and
                            // MoonDeg 100: moonPos 33.33 fits the first 53.33-degree segment, so
                            // index is 1. balance is (53.33-33.33)/53.33*6*365.25=821.8125 days.
                            while (moonPos > spans[i])
                            {
                                moonPos -= spans[i];
                                i += 1L;
                            }

                            index = i + 1L;
                            balance = (spans[i] - moonPos) / spans[i] * years[index] * yearDays;
                            break;
                        }

                    // Seven periods over 105 years, with segments counted from 213.33 degrees in a
                    // 93.33-degree repeat. Example: MoonDeg 220 gives moonPos 6.667 and index 1,
                    // so balance is 0.5*12*365.25=2191.5 days.
                    case 4:
                        {
                            totalYears = 105L;
                            TotN = 7;
                            lords[0] = 5;
                            lords[1] = 1;
                            lords[2] = 4;
                            lords[3] = 7;
                            lords[4] = 3;
                            lords[5] = 6;
                            lords[6] = 2;
                            lords[7] = 5;
                            years[0] = 18.0d;
                            years[1] = 12.0d;
                            years[2] = 13.0d;
                            years[3] = 14.0d;
                            years[4] = 15.0d;
                            years[5] = 16.0d;
                            years[6] = 17.0d;
                            years[7] = 18.0d;

                            spanDays = totalYears * yearDays;
                            moonPos = Astronomy.Modulo(MoonDeg - 213.33333333333334d, 93.33333333333333d);
                            index = (long)((moonPos * 3.0d) / 40.0d) + 1 % TotN;
                            remaining = (index * 40.0d) / 3.0d - moonPos;
                            balance = ((remaining * 3.0d) / 40.0d) * years[index] * yearDays;
                            break;
                        }

                    // Seven periods over 100 years, with the degree moved forward by 40/3 before
                    // the 93.33-degree repeat. Example: MoonDeg 0 gives moonPos 13.333, one full
                    // segment, so index is 2. remaining is a whole segment, so balance is
                    // 5*365.25=1826.25 days.
                    case 5:
                        {
                            totalYears = 100L;
                            TotN = 7;
                            lords[0] = 7;
                            lords[1] = 1;
                            lords[2] = 2;
                            lords[3] = 6;
                            lords[4] = 4;
                            lords[5] = 5;
                            lords[6] = 3;
                            lords[7] = 7;
                            years[0] = 30.0d;
                            years[1] = 5.0d;
                            years[2] = 5.0d;
                            years[3] = 10.0d;
                            years[4] = 10.0d;
                            years[5] = 20.0d;
                            years[6] = 20.0d;
                            years[7] = 30.0d;

                            spanDays = totalYears * yearDays;
                            moonPos = Astronomy.Modulo(MoonDeg + 40.0d / 3.0d, 93.33333333333333d);
                            index = (long)((moonPos * 3.0d) / 40.0d) + 1 % TotN;
                            remaining = (index * 40.0d) / 3.0d - moonPos;
                            balance = ((remaining * 3.0d) / 40.0d) * years[index] * yearDays;
                            break;
                        }

                    // Same cycle and segments as DashaName 0, with every length scaled by 2/3 for
                    // 80 years in total; 17 years becomes 11.333.
                    case 6:
                        {
                            totalYears = 80L;
                            TotN = 9;
                            lords[0] = 4;
                            lords[1] = 9;
                            lords[2] = 6;
                            lords[3] = 1;
                            lords[4] = 2;
                            lords[5] = 3;
                            lords[6] = 8;
                            lords[7] = 5;
                            lords[8] = 7;
                            lords[9] = 4;
                            years[0] = 11.333333333333334d;
                            years[1] = 4.666666666666667d;
                            years[2] = 13.333333333333334d;
                            years[3] = 4.0d;
                            years[4] = 6.666666666666667d;
                            years[5] = 4.666666666666667d;
                            years[6] = 12.0d;
                            years[7] = 10.666666666666666d;
                            years[8] = 12.666666666666666d;
                            years[9] = 11.333333333333334d;

                            spanDays = totalYears * yearDays;
                            moonPos = Astronomy.Modulo(MoonDeg, 120.0d);
                            index = (long)((moonPos * 3.0d) / 40.0d) + 1 % TotN;
                            remaining = (index * 40.0d) / 3.0d - moonPos;
                            balance = ((remaining * 3.0d) / 40.0d) * years[index] * yearDays;
                            break;
                        }

                    // Eight periods of 1..8 years totalling 36, with spanDays covering three
                    // cycles. index first counts 40/3-degree segments over the full circle
                    // (1..27). Once remaining is taken, index becomes (3+index) mod 8. Example:
                    // MoonDeg 100 gives segment 8, remaining 6.667, index 11 mod 8 = 3 and balance
                    // 0.5*3*365.25=547.875 days.
                    case 7:
                        {
                            totalYears = 36L;
                            TotN = 8;
                            lords[0] = 8;
                            lords[1] = 1;
                            lords[2] = 2;
                            lords[3] = 3;
                            lords[4] = 4;
                            lords[5] = 5;
                            lords[6] = 6;
                            lords[7] = 7;
                            lords[8] = 8;

                            years[0] = 8.0d;
                            years[1] = 1.0d;
                            years[2] = 2.0d;
                            years[3] = 3.0d;
                            years[4] = 4.0d;
                            years[5] = 5.0d;
                            years[6] = 6.0d;
                            years[7] = 7.0d;
                            years[8] = 8.0d;
                            spanDays = (totalYears * yearDays) * 3.0d;
                            moonPos = Astronomy.Modulo(MoonDeg, 360.0d);
                            index = (long)((moonPos * 3.0d) / 40.0d) + 1L;
                            remaining = (index * 40.0d) / 3.0d - moonPos;
                            index = (3L + index) % TotN;
                            balance = ((remaining * 3.0d) / 40.0d) * years[index] * yearDays;
                            break;
                        }

                    // Twelve sign periods whose lengths depend on where each sign's lord sits in
                    // rasi. rasi[0] gives the starting sign, 1-based and made 0-based here.
                    // rasi[1..9] hold the 1-based signs compared against those lords.
                    case 8:
                        {
                            lords[0] = 12;
                            lords[1] = 1;
                            lords[2] = 2;
                            lords[3] = 3;
                            lords[4] = 4;
                            lords[5] = 5;
                            lords[6] = 6;
                            lords[7] = 7;
                            lords[8] = 8;
                            lords[9] = 9;
                            lords[10] = 10;
                            lords[11] = 11;
                            lords[12] = 12;
                            years[0] = 12.0d;
                            years[1] = 1.0d;
                            years[2] = 2.0d;
                            years[3] = 3.0d;
                            years[4] = 4.0d;
                            years[5] = 5.0d;
                            years[6] = 6.0d;
                            years[7] = 7.0d;
                            years[8] = 8.0d;
                            years[9] = 9.0d;
                            years[10] = 10.0d;
                            years[11] = 11.0d;
                            years[12] = 12.0d;

                            TotN = 12;
                            sign = rasi[0] - 1;
                            totalYears = 0L;
                            // step is +1 for 0-based start signs 0, 4, 5, 6, 10 and 11, and -1 for
                            // 1, 2, 3, 7, 8 and 9. For sign 0, (0+5)%6=5, 5/3 floors to 1, and
                            // 1*2-1 gives +1.
                            step = (long)Math.Floor((sign + 5) % 6 / 3.0d) * 2L - 1L;
                            for (i = 1L; i <= 12L; i += 1L)
                            {
                                // dir is +1 when sign%6 is 0..2 and -1 when it is 3..5, so the
                                // distance to the lord is counted forward or backward. The formula
                                // maps a distance d of 1..11 to d, and a lord in the sign itself
                                // to 12. Example: sign 0 with its lord in 1-based sign 5 gives
                                // (4+11)%12+1=4 years.
                                dir = 1L - (long)Math.Floor(sign % 6 / 3.0d) * 2L;
                                value = ((rasi[signLords[sign + 1]] - 1 - sign) * dir + 11L) % 12L + 1L;
                                totalYears = (long)Math.Floor(totalYears + value);
                                years[i] = value;
                                // Adding 12 before % keeps the next sign non-negative when step is
                                // -1. After twelve steps sign is back at the starting sign.
                                sign = (int)(sign + step + 12L) % 12;
                            }

                            // targetSign is the position (1..12) of 0-based sign 7 in the visiting
                            // order, counted forward or backward from the start according to step.
                            // Example with step +1 and start sign 0: (7+12)%12+1=8.
                            targetSign = (7 - sign + 12) % 12 + 1;
                            if (step == -1L)
                                targetSign = (sign - 7 + 12) % 12 + 1;
                            dir = 1L;
                            sign = 7;
                            lordA = 3L;
                            lordB = 9L;
                            repeat = true;
                            // Runs twice: for sign 7 with lords 3 and 9 counted forward, then for
                            // sign 10 with lords 7 and 8 counted backward. If lordB sits in that
                            // sign nothing changes. Otherwise lordB's distance replaces the years
                            // at targetSign, correcting totalYears by the difference. lordA wins
                            // only if it is outside the sign and has more of rasi[1..9] in its
                            // sign, or an equal count and a larger degree within its sign.
                            while (true)
                            {
                                signA = rasi[lordA] - 1L;
                                signB = rasi[lordB] - 1L;
                                if (signB != sign)
                                {
                                    firstStronger = false;
                                    if (signA != sign)
                                    {
                                        countA = 0L;
                                        countB = 0L;
                                        for (i = 1L; i <= 9L; i += 1L)
                                        {
                                            if (rasi[i] - 1 == signA)
                                                countA += 1L;
                                            if (rasi[i] - 1 == signB)
                                                countB += 1L;
                                        }

                                        firstStronger = countA > countB || (countA == countB && Astronomy.Modulo(planetDegrees[lordA], 30.0d) > Astronomy.Modulo(planetDegrees[lordB], 30.0d));
                                    }

                                    if (!firstStronger)
                                    {
                                        value = Convert.ToDouble(((rasi[lordB] - 1 - sign) * dir + 11L) % 12L + 1L);
                                        totalYears += Convert.ToInt64(value - years[targetSign]);
                                        years[targetSign] = value;
                                    }
                                }

                                if (!repeat)
                                    break;
                                repeat = false;
                                // Moves targetSign to the position of sign 10, three places after
                                // sign 7 in the visiting direction. That is +3 when step is +1 and
                                // +9 (that is, -3) when it is -1, wrapping within 1..12.
                                if (step == -1L)
                                    targetSign = (targetSign + 8L) % 12L + 1L;
                                else
                                    targetSign = (targetSign + 2L) % 12L + 1L;
                                dir = -1L;
                                sign = 10;
                                lordA = 7L;
                                lordB = 8L;
                            }

                            // Slot 0 mirrors slot 12 so index 0 can stand for the last sign.
                            years[0] = years[12];
                            spanDays = totalYears * yearDays;
                            sign = rasi[0] - 1;
                            if (step == 1L)
                                startOffset = 0L;
                            else
                                startOffset = 2L;
                            // lords[i] becomes the 1-based sign visited at position i, so lords[1]
                            // is the start sign for either step. Example with start sign 0 and
                            // step +1: lords[1]=(1+0+11)%12+1=1.
                            for (i = 0L; i <= 12L; i += 1L)
                                lords[i] = (int)(startOffset + i * step + sign + 11L) % 12 + 1;
                            // The first sign period starts at birth with nothing used up, so its
                            // full length is the balance.
                            index = 1L;
                            balance = years[index] * yearDays;
                            break;
                        }

                    // Nine sign periods chosen by where the degree falls. quarter is the
                    // 40/3-degree segment within an 80-degree repeat (0..5), and pada the
                    // 10/3-degree part within it (1..4).
                    case 9:
                        {
                            TotN = 9;
                            years[0] = 10.0d;
                            years[1] = 7.0d;
                            years[2] = 16.0d;
                            years[3] = 9.0d;
                            years[4] = 21.0d;
                            years[5] = 5.0d;
                            years[6] = 9.0d;
                            years[7] = 16.0d;
                            years[8] = 7.0d;
                            years[9] = 10.0d;
                            moonPos = Astronomy.Modulo(MoonDeg, 80.0d);
                            quarter = (long)((moonPos * 3.0d) / 40.0d);
                            pada = (int)(Astronomy.Modulo((moonPos * 3.0d) / 10.0d, 4.0d) + 1.0d);
                            // Segments 0 and 2 map to group 0, 1 to group 1, 3 to group 2, and 4
                            // or 5 to group 3. The next line adds the 10/3-degree part within the
                            // 40/3-degree segment, giving a case of 1..16. Example: MoonDeg 21
                            // gives quarter 1 and part floor(7.667*0.3)=2, so the case is
                            // 4*1+2+1=7.
                            if (quarter == 0L || quarter == 2L)
                                group = 0;
                            else if (quarter == 1L)
                                group = 1;
                            else if (quarter == 3L)
                                group = 2;
                            else
                                group = 3;

                            group = group * 4 + (int)Math.Floor(Astronomy.Modulo(MoonDeg, 13.333333333333334d) * 3.0d / 10.0d) + 1;
                            // Each case lists nine 1-based signs in lords[1..9], with lords[0]
                            // repeating lords[9].
                            switch (group)
                            {
                                case 1:
                                    {
                                        lords[0] = 9;
                                        lords[1] = 1;
                                        lords[2] = 2;
                                        lords[3] = 3;
                                        lords[4] = 4;
                                        lords[5] = 5;
                                        lords[6] = 6;
                                        lords[7] = 7;
                                        lords[8] = 8;
                                        lords[9] = 9;
                                        break;
                                    }

                                case 2:
                                    {
                                        lords[0] = 3;
                                        lords[1] = 10;
                                        lords[2] = 11;
                                        lords[3] = 12;
                                        lords[4] = 8;
                                        lords[5] = 7;
                                        lords[6] = 6;
                                        lords[7] = 4;
                                        lords[8] = 5;
                                        lords[9] = 3;
                                        break;
                                    }

                                case 3:
                                    {
                                        lords[0] = 3;
                                        lords[1] = 2;
                                        lords[2] = 1;
                                        lords[3] = 12;
                                        lords[4] = 11;
                                        lords[5] = 10;
                                        lords[6] = 9;
                                        lords[7] = 1;
                                        lords[8] = 2;
                                        lords[9] = 3;
                                        break;
                                    }

                                case 4:
                                    {
                                        lords[0] = 12;
                                        lords[1] = 4;
                                        lords[2] = 5;
                                        lords[3] = 6;
                                        lords[4] = 7;
                                        lords[5] = 8;
                                        lords[6] = 9;
                                        lords[7] = 10;
                                        lords[8] = 11;
                                        lords[9] = 12;
                                        break;
                                    }

                                case 5:
                                    {
                                        lords[0] = 12;
                                        lords[1] = 8;
                                        lords[2] = 7;
                                        lords[3] = 6;
                                        lords[4] = 4;
                                        lords[5] = 5;
                                        lords[6] = 3;
                                        lords[7] = 2;
                                        lords[8] = 1;
                                        lords[9] = 12;
                                        break;
                                    }

                                case 6:
                                    {
                                        lords[0] = 6;
                                        lords[1] = 11;
                                        lords[2] = 10;
                                        lords[3] = 9;
                                        lords[4] = 1;
                                        lords[5] = 2;
                                        lords[6] = 3;
                                        lords[7] = 4;
                                        lords[8] = 5;
                                        lords[9] = 6;
                                        break;
                                    }

                                case 7:
                                    {
                                        lords[0] = 6;
                                        lords[1] = 7;
                                        lords[2] = 8;
                                        lords[3] = 9;
                                        lords[4] = 10;
                                        lords[5] = 11;
                                        lords[6] = 12;
                                        lords[7] = 8;
                                        lords[8] = 7;
                                        lords[9] = 6;
                                        break;
                                    }

                                case 8:
                                    {
                                        lords[0] = 9;
                                        lords[1] = 4;
                                        lords[2] = 5;
                                        lords[3] = 3;
                                        lords[4] = 2;
                                        lords[5] = 1;
                                        lords[6] = 12;
                                        lords[7] = 11;
                                        lords[8] = 10;
                                        lords[9] = 9;
                                        break;
                                    }

                                case 9:
                                    {
                                        lords[0] = 4;
                                        lords[1] = 9;
                                        lords[2] = 10;
                                        lords[3] = 11;
                                        lords[4] = 12;
                                        lords[5] = 1;
                                        lords[6] = 2;
                                        lords[7] = 3;
                                        lords[8] = 5;
                                        lords[9] = 4;
                                        break;
                                    }

                                case 10:
                                    {
                                        lords[0] = 7;
                                        lords[1] = 6;
                                        lords[2] = 7;
                                        lords[3] = 8;
                                        lords[4] = 12;
                                        lords[5] = 11;
                                        lords[6] = 10;
                                        lords[7] = 9;
                                        lords[8] = 8;
                                        lords[9] = 7;
                                        break;
                                    }

                                case 11:
                                    {
                                        lords[0] = 11;
                                        lords[1] = 6;
                                        lords[2] = 5;
                                        lords[3] = 4;
                                        lords[4] = 3;
                                        lords[5] = 2;
                                        lords[6] = 1;
                                        lords[7] = 9;
                                        lords[8] = 10;
                                        lords[9] = 11;
                                        break;
                                    }

                                case 12:
                                    {
                                        lords[0] = 8;
                                        lords[1] = 12;
                                        lords[2] = 1;
                                        lords[3] = 2;
                                        lords[4] = 3;
                                        lords[5] = 5;
                                        lords[6] = 4;
                                        lords[7] = 6;
                                        lords[8] = 7;
                                        lords[9] = 8;
                                        break;
                                    }

                                case 13:
                                    {
                                        lords[0] = 4;
                                        lords[1] = 12;
                                        lords[2] = 11;
                                        lords[3] = 10;
                                        lords[4] = 9;
                                        lords[5] = 8;
                                        lords[6] = 7;
                                        lords[7] = 6;
                                        lords[8] = 5;
                                        lords[9] = 4;
                                        break;
                                    }

                                case 14:
                                    {
                                        lords[0] = 2;
                                        lords[1] = 3;
                                        lords[2] = 2;
                                        lords[3] = 1;
                                        lords[4] = 9;
                                        lords[5] = 10;
                                        lords[6] = 11;
                                        lords[7] = 12;
                                        lords[8] = 1;
                                        lords[9] = 2;
                                        break;
                                    }

                                case 15:
                                    {
                                        lords[0] = 10;
                                        lords[1] = 3;
                                        lords[2] = 5;
                                        lords[3] = 4;
                                        lords[4] = 6;
                                        lords[5] = 7;
                                        lords[6] = 8;
                                        lords[7] = 12;
                                        lords[8] = 11;
                                        lords[9] = 10;
                                        break;
                                    }

                                case 16:
                                    {
                                        lords[0] = 1;
                                        lords[1] = 9;
                                        lords[2] = 8;
                                        lords[3] = 7;
                                        lords[4] = 6;
                                        lords[5] = 5;
                                        lords[6] = 4;
                                        lords[7] = 3;
                                        lords[8] = 2;
                                        lords[9] = 1;
                                        break;
                                    }
                            }

                            // Period lengths come from signYears by sign, and their sum becomes
                            // totalYears for this chart.
                            totalYears = 0L;
                            for (i = 1L; i <= 9L; i += 1L)
                            {
                                years[i] = signYears[lords[i] - 1];
                                totalYears += (long)years[i];
                            }

                            years[0] = years[9];
                            spanDays = totalYears * yearDays;
                            // remaining divided by 10/3 is the share of the current part already
                            // passed, so balance first holds the elapsed years of the whole cycle.
                            // Example: totalYears 86 and remaining 5/3 give 0.5*86=43 elapsed
                            // years. The walk then subtracts whole periods until it reaches the
                            // one containing that point.
                            remaining = Astronomy.Modulo(MoonDeg, 3.3333333333333335d);
                            balance = remaining * totalYears * 3.0d / 10.0d;
                            index = 1L;
                            while (years[index] < balance)
                            {
                                balance -= years[index];
                                index += 1L;
                            }

                            // What is left of the containing period becomes the balance in days.
                            balance = (years[index] - balance) * yearDays;
                            // forward and backward are read nine entries at a time to pick the
                            // first and last signs stored in DashaFillValue[48] and [49].
                            forward = new byte[]
                            {
                                0,
                                1,
                                2,
                                3,
                                4,
                                5,
                                6,
                                7,
                                8,
                                9,
                                10,
                                11,
                                7,
                                6,
                                5,
                                3,
                                4,
                                2,
                                1,
                                0,
                                11,
                                10,
                                9,
                                8,
                                0,
                                1,
                                2,
                                3,
                                4,
                                5,
                                6,
                                7,
                                8,
                                9,
                                10,
                                11
                            };
                            backward = new byte[]
                            {
                                7,
                                6,
                                5,
                                3,
                                4,
                                2,
                                1,
                                0,
                                11,
                                10,
                                9,
                                8,
                                0,
                                1,
                                2,
                                3,
                                4,
                                5,
                                6,
                                7,
                                8,
                                9,
                                10,
                                11,
                                7,
                                6,
                                5,
                                3,
                                4,
                                2,
                                1,
                                0,
                                11,
                                10,
                                9,
                                8
                            };
                            picked = new byte[9];
                            // Forward reads start at 9*(pada-1): 0, 9, 18 or 27.
                            pos = 9 * (pada - 1);
                            stepDir = 0;
                            ascending = 0L;
                            if (quarter == 0L || quarter == 2L || quarter == 6L || quarter == 8L || quarter == 12L || quarter == 14L || quarter == 18L ||
                                quarter == 20L || quarter == 24L || quarter == 26L)
                            {
                                ascending = 1L;
                                stepDir = 1;
                                for (i = 0L; i <= 8L; i += 1L)
                                {
                                    if (stepDir < 0)
                                        picked[i] = backward[pos];
                                    else
                                        picked[i] = forward[pos];
                                    pos += stepDir;
                                }
                            }

                            if (quarter == 1L || quarter == 7L || quarter == 13L || quarter == 19L || quarter == 25L)
                            {
                                ascending = 1L;
                                stepDir = 1;
                                for (i = 0L; i <= 8L; i += 1L)
                                {
                                    if (stepDir < 0)
                                        picked[i] = backward[pos];
                                    else
                                        picked[i] = forward[pos];
                                    pos += stepDir;
                                }
                            }

                            // Backward reads start at 35, 26, 17 or 8 for pada 1..4 and step down
                            // through nine entries.
                            if (pada == 1)
                                pos = 35;
                            else if (pada == 2)
                                pos = 26;
                            else if (pada == 3)
                                pos = 17;
                            else
                                pos = 8;
                            if (quarter == 4L || quarter == 5L || quarter == 10L || quarter == 11L || quarter == 16L || quarter == 17L || quarter == 22L ||
                                quarter == 23L)
                            {
                                stepDir = -1;
                                for (i = 0L; i <= 8L; i += 1L)
                                {
                                    if (stepDir < 0)
                                        picked[i] = backward[pos];
                                    else
                                        picked[i] = forward[pos];
                                    pos += stepDir;
                                }
                            }

                            if (quarter == 3L || quarter == 9L || quarter == 15L || quarter == 21L)
                            {
                                stepDir = -1;
                                for (i = 0L; i <= 8L; i += 1L)
                                {
                                    if (stepDir < 0)
                                        picked[i] = backward[pos];
                                    else
                                        picked[i] = forward[pos];
                                    pos += stepDir;
                                }
                            }

                            firstSign = picked[0] + 1;
                            lastSign = picked[8] + 1;
                            // When no forward read ran, ascending stays 0 and the two signs are
                            // swapped, so firstSign comes from the lowest table position read.
                            if (ascending != 1L)
                            {
                                temp = firstSign;
                                firstSign = lastSign;
                                lastSign = temp;
                            }

                            break;
                        }

                    // Same nine lords as DashaName 0, with each length divided by 120 so the cycle
                    // is one year. The starting period is the 40/3-degree segment of
                    // GlobalFunction.MaleSet.PlanetDegree[2], plus the year gap between
                    // VarshPhalSet.DOB and MaleSet.DOB, plus one, mod 9. Example: segment 7 and 30
                    // years give 38 mod 9 = 2, so lord 6 and balance 365.25/6=60.875 days.
                    case 10:
                        {
                            totalYears = 1L;
                            TotN = 9;
                            lords[0] = 4;
                            lords[1] = 9;
                            lords[2] = 6;
                            lords[3] = 1;
                            lords[4] = 2;
                            lords[5] = 3;
                            lords[6] = 8;
                            lords[7] = 5;
                            lords[8] = 7;
                            lords[9] = 4;
                            years[0] = 0.14166666666666666d;
                            years[1] = 0.058333333333333334d;
                            years[2] = 0.16666666666666666d;
                            years[3] = 0.05d;
                            years[4] = 0.08333333333333333d;
                            years[5] = 0.058333333333333334d;
                            years[6] = 0.15d;
                            years[7] = 0.13333333333333333d;
                            years[8] = 0.15833333333333333d;
                            years[9] = 0.14166666666666666d;
                            spanDays = totalYears * yearDays;
                            index = (long)(Math.Floor(GlobalFunction.MaleSet.PlanetDegree[2] * 3.0d / 40.0d) +
                                        (GlobalFunction.VarshPhalSet.DOB.Year - GlobalFunction.MaleSet.DOB.Year) + 1.0d) %
                                 TotN;
                            balance = years[index] * yearDays;
                            break;
                        }

                    // Nine periods totalling 35 years, with spanDays covering three cycles. The
                    // first period starts in full at birth, so balance is 6*365.25=2191.5 days.
                    case 11:
                        {
                            totalYears = 35L;
                            TotN = 9;
                            lords[0] = 4;
                            lords[1] = 7;
                            lords[2] = 8;
                            lords[3] = 9;
                            lords[4] = 5;
                            lords[5] = 1;
                            lords[6] = 2;
                            lords[7] = 6;
                            lords[8] = 3;
                            lords[9] = 4;
                            years[0] = 2.0d;
                            years[1] = 6.0d;
                            years[2] = 6.0d;
                            years[3] = 3.0d;
                            years[4] = 6.0d;
                            years[5] = 2.0d;
                            years[6] = 1.0d;
                            years[7] = 3.0d;
                            years[8] = 6.0d;
                            years[9] = 2.0d;
                            spanDays = (totalYears * yearDays) * 3.0d;
                            index = 1L;
                            balance = years[index] * yearDays;
                            break;
                        }

                    // Orders planetDegrees[0..7] by degree within their 30-degree signs. Each
                    // period is the gap to the previous degree as a share of the largest, so the
                    // eight lengths add up to one year.
                    case 12:
                        {
                            totalYears = 1L;
                            TotN = 8;
                            lords[0] = 7;
                            lords[1] = 0;
                            lords[2] = 1;
                            lords[3] = 2;
                            lords[4] = 3;
                            lords[5] = 4;
                            lords[6] = 5;
                            lords[7] = 6;
                            lords[8] = 7;
                            years[0] = 7.0d;
                            years[1] = 0.0d;
                            years[2] = 1.0d;
                            years[3] = 2.0d;
                            years[4] = 3.0d;
                            years[5] = 4.0d;
                            years[6] = 5.0d;
                            years[7] = 6.0d;
                            years[8] = 7.0d;
                            for (i = 0L; i <= 7L; i += 1L)
                                degrees[i + 1L] = Astronomy.Modulo(planetDegrees[i], 30.0d);
                            // The exchange sort moves each lord number with its degree, leaving
                            // degrees[1..8] ascending.
                            for (i = 1L; i <= 7L; i += 1L)
                            {
                                for (j = i + 1L; j <= 8L; j += 1L)
                                {
                                    if (degrees[i] > degrees[j])
                                    {
                                        swap = degrees[j];
                                        degrees[j] = degrees[i];
                                        degrees[i] = swap;
                                        swap = lords[j];
                                        lords[j] = lords[i];
                                        lords[i] = (int)swap;
                                    }
                                }
                            }

                            degrees[0] = 0.0d;
                            // Example: if the lowest degree is 5 and the largest 25, the first
                            // length is 5/25=0.2 year. The shares telescope to
                            // degrees[8]/degrees[8]=1.
                            for (i = 1L; i <= 8L; i += 1L)
                                years[i] = (degrees[i] - degrees[i - 1L]) / degrees[8];
                            years[0] = years[8];
                            lords[0] = lords[8];
                            spanDays = totalYears * yearDays;
                            index = 1L;
                            balance = years[index] * yearDays;
                            break;
                        }

                    // Leaves lords and years at zero and TotN at whatever the previous run set.
                    default:
                        {
                            break;
                        }
                }

                // Splits balance into years, months of 365.25/12 days, days and hours. Example:
                // 3469.875 days gives 9 years, leaving 182.625 days. That is exactly 6 months, so
                // days and hours are 0.
                DashaFillValue[5] = balance;
                DashaFillValue[6] = (long)(balance / 365.25d);
                rest = (long)(balance / 365.25d);
                rest = balance - rest * 365.25d;
                DashaFillValue[7] = (long)(rest * 12.0d / 365.25d);
                rest -= (long)(rest * 12.0d / 365.25d) * 365.25d / 12.0d;
                DashaFillValue[8] = (long)rest;
                DashaFillValue[9] = (rest - (long)rest) * 24.0d;
                DashaFillValue[10] = totalYears;
                // Segment number 1..27 of 40/3 degrees and quarter 1..4 of 10/3 degrees; MoonDeg
                // 100 gives 8 and floor(30)%4+1=3.
                DashaFillValue[11] = (long)(MoonDeg * 3.0d / 40.0d) + 1L;

                DashaFillValue[12] = (long)(MoonDeg * 3.0d / 10.0d) % 4L + 1L;
                DashaFillValue[13] = ascending;

                // Lord at birth; slots 15-18 are filled per level below.
                DashaFillValue[14] = lords[index];
                DashaFillValue[15] = 0.0d;
                DashaFillValue[16] = 0.0d;
                DashaFillValue[17] = 0.0d;
                DashaFillValue[18] = 0.0d;
                DashaFillValue[48] = firstSign;
                DashaFillValue[49] = lastSign;
                // startIndex keeps the birth period so every pass of the loop lays the list out
                // again from birth.
                startIndex = index;
                // The extra step is needed because each pass moves the target after computing, and
                // the move made on the final pass is never used.
                if (OffSet > 0)
                    OffSet += 1;
                else if (OffSet < 0)
                    OffSet -= 1;
                do
                {
                    index = startIndex;
                    // Set To BirthDate
                    if (target < BirthDateTime)
                    {
                        target = BirthDateTime;
                        OffSet = 0;
                    }
                    // A target past the covered span is pulled back to its end; either clamp
                    // cancels any remaining OffSet steps.
                    if (target > BirthDateTime + spanDays)
                    {
                        target = BirthDateTime + spanDays;
                        OffSet = 0;
                    }

                    if (FlagPrint)
                        target = BirthDateTime - years[index] * yearDays + balance;

                    // Start of the period running at birth: birth minus the part already used,
                    // years*yearDays - balance. Example: a 19-year period with balance 3469.875
                    // days starts 3469.875 days before birth.
                    PlanetDates[0] = BirthDateTime - years[index] * yearDays + balance;

                    PlanetDates[1] = BirthDateTime + balance;

                    // Slot 0 names the period before the birth period (index-1, wrapping), and
                    // slot 1 the birth period.
                    sequence[0] = lords[(index - 1L + TotN) % TotN];
                    sequence[1] = lords[index];
                    // Lays out one full cycle from birth, with index cycling 1..TotN through
                    // index%TotN+1; with TotN 9 it goes from 8 to 9, then to 1. Slot TotN+1 ends
                    // one period past the cycle.
                    for (i = 2L; i <= TotN + 1; i += 1L)
                    {
                        index = index % TotN + 1L;

                        PlanetDates[i] = PlanetDates[i - 1L] + years[index] * yearDays;
                        if (i < 13L)
                        {
                            // This is for planet names
                            sequence[i] = lords[index];
                        }
                    }

                    // After TotN steps index is back at the birth period; % turns TotN into 0,
                    // which lords and years mirror.
                    index %= TotN;
                    // Set to initial
                    periodYears = totalYears;
                    // While the target lies after the list, the list advances by whole cycles,
                    // each starting where the last one ended.
                    while (target > PlanetDates[TotN])
                    {
                        PlanetDates[0] = PlanetDates[TotN];
                        // For DashaName 8 each new cycle is rebuilt. lords run from the sign of
                        // the period at index, in the direction step derived from that sign. The
                        // years are reordered through rotated to follow the change of direction
                        // from prevStep.
                        if (DashaName == 8)
                        {
                            signIndex = lords[index] - 1;
                            prevStep = step;
                            step = (long)Math.Floor((signIndex + 5L) % 6L / 3.0d) * 2L - 1L;
                            for (j = 0L; j <= 11L; j += 1L)
                            {
                                lords[j] = (int)(j * step + signIndex + 12L) % 12 + 1;
                                rotated[j + 1L] = (int)years[(12L + index + j * prevStep * step + step * prevStep) % 12L];
                            }

                            lords[12] = lords[0];
                            rotated[0] = rotated[12];
                            index = 1L;
                            for (j = 0L; j <= 12L; j += 1L)
                                years[j] = rotated[j];
                            for (i = 1L; i <= TotN; i += 1L)
                            {
                                PlanetDates[i] = PlanetDates[i - 1L] + years[index] * yearDays;
                                index = index % TotN + 1L;
                            }

                            index %= TotN;
                        }

                        for (i = 1L; i <= TotN; i += 1L)
                        {
                            PlanetDates[i] = PlanetDates[i - 1L] + years[index] * yearDays;
                            index = index % TotN + 1L;
                        }

                        index %= TotN;
                    }

                    // factor scales period lengths per level and is 1 for the main periods.
                    factor = 1.0d;
                    DashaFillValue[15] = lords[index];

                    // Each level finds the first boundary at or after the target, capped at
                    // TotN+1, and takes that period as the container. Its sub-periods then replace
                    // PlanetDates. Example: index 0 with the target in the third period gives i=3
                    // and index 2.
                    for (level = 1L; level < dashaLevel; level += 1L)
                    {
                        i = 1L;
                        while (target > PlanetDates[i] && i < TotN + 1)
                            i += 1L;
                        index = (index + i - 1L) % TotN;
                        DashaFillValue[14L + level] = lords[index];
                        // Antar Number
                        periodYears = years[index] * factor;
                        // DashaName 8 splits a period into twelve equal parts of the main period's
                        // length (baseDays/12 at the first level), and rebuilds lords from the
                        // container's sign.
                        if (DashaName == 8)
                        {
                            if (level == 1L)
                                baseDays = years[index] * yearDays;
                            factor /= 12.0d;
                            signIndex = lords[index] - 1;
                            prevStep = step;
                            step = (long)Math.Floor((signIndex + 5L) % 6L / 3.0d) * 2L - 1L;
                            for (j = 0L; j <= 11L; j += 1L)
                            {
                                lords[j] = (int)(j * step + signIndex + 12L) % 12 + 1;
                                rotated[j + 1L] = (int)years[(12L + index + j * prevStep * step + step * prevStep) % 12L];
                            }

                            lords[12] = lords[0];
                            rotated[0] = rotated[12];
                            index = 1L;
                            for (j = 0L; j <= 12L; j += 1L)
                                years[j] = rotated[j];
                        }
                        else if (DashaName == 11)
                        {
                            // DashaName 11 divides by three at each level. Below the first level,
                            // the container's lord is taken from sequence and looked up in lords
                            // to find its index.
                            factor /= 3.0d;
                            if (level > 1L)
                            {
                                planetNo = sequence[i];
                                for (k = 1L; planetNo != lords[k]; k += 1L)
                                {
                                }
                                index = k;
                                DashaFillValue[14L + level] = planetNo;
                                periodYears /= 3L;
                            }
                        }
                        else
                        {
                            // Proportional split: each sub-period gets years[k]/totalYears of the
                            // container. Example for DashaName 0: a 20-year container gives factor
                            // 1/6, so the 17-year lord's sub-period lasts 17*365.25/6=1034.875
                            // days.
                            factor = years[index] / totalYears * factor;
                        }

                        // Sub-periods start at the container's start, and the first belongs to the
                        // container's own lord.
                        PlanetDates[0] = PlanetDates[i - 1L];
                        sequence[0] = sequence[i - 1L];
                        for (i = 1L; i <= TotN; i += 1L)
                        {
                            if (DashaName == 8)
                                PlanetDates[i] = PlanetDates[i - 1L] + baseDays * factor;
                            else
                                PlanetDates[i] = PlanetDates[i - 1L] + years[index] * yearDays * factor;
                            if (DashaName == 11)
                            {
                                // Sub-period lords come from saptaSequence starting at position
                                // lords[index]*3-3, so lord 1 gives 1, 2, 3. index is not
                                // advanced, so every part has the same length.
                                if (lords[index] * 3 - 4 + i < 27L)
                                    sequence[i] = saptaSequence[lords[index] * 3 - 4 + i];
                                if (i == 3L)
                                    PlanetDates[TotN] = PlanetDates[i];
                            }
                            else
                            {
                                sequence[i] = lords[index];
                                index = index % TotN + 1L;
                            }
                        }
                    }

                    // Steps the target one list earlier or later, 0.001 day past the edge, and
                    // counts OffSet toward zero.
                    if (OffSet < 0)
                    {
                        target = PlanetDates[0] - 0.001d;
                        OffSet += 1;
                    }

                    if (OffSet > 0)
                    {
                        target = PlanetDates[TotN] + 0.001d;
                        OffSet -= 1;
                    }
                }
                while (OffSet != 0);

                // Set To Antar:Prantar:....
                rest = periodYears * yearDays;
                // rest is the length of the deepest container. When dashaLevel is 1 the level loop
                // does not run, so rest comes from totalYears; it is split like the balance above.
                DashaFillValue[0] = rest;
                DashaFillValue[1] = (long)(rest / yearDays);
                rest -= (long)(rest / yearDays) * yearDays;
                DashaFillValue[2] = (long)(rest * 12.0d / yearDays);
                rest -= (long)(rest * 12.0d / yearDays) * yearDays / 12.0d;
                DashaFillValue[3] = (long)rest;
                DashaFillValue[4] = (rest - (long)rest) * 24.0d;
                clipped = false;
                // Copies the thirteen lord and boundary pairs. Boundaries before birth get the
                // -9999999999 mark. Of those past the span, only the first is kept, set to the
                // span's end.
                for (i = 0L; i <= 12L; i += 1L)
                {
                    DashaFillValue[19L + 2L * i] = sequence[i];
                    DashaFillValue[20L + 2L * i] = PlanetDates[i];
                    if (PlanetDates[i] < BirthDateTime)
                        DashaFillValue[20L + 2L * i] = -9999999999.0d;
                    if (PlanetDates[i] > BirthDateTime + spanDays)
                    {
                        if (clipped)
                            DashaFillValue[20L + 2L * i] = -9999999999.0d;
                        else
                        {
                            DashaFillValue[20L + 2L * i] = BirthDateTime + spanDays;
                            clipped = true;
                        }
                    }
                }

                // If the first boundary is before birth, slot 20 and the last marked slot before
                // the first real date are both set to birth. Example: with slots 20 and 22 marked
                // and 24 real, slots 22 and 20 become BirthDateTime.
                if (DashaFillValue[20] == -9999999999.0d)
                {
                    i = 20L;
                    do
                        i += 2L;
                    while (DashaFillValue[i] == -9999999999.0d);
                    DashaFillValue[i - 2L] = BirthDateTime;
                    DashaFillValue[20] = BirthDateTime;
                }

                // For DashaName 11 with sub-periods, slot 9 takes the end of the third part so the
                // list closes after three parts.
                if (DashaName == 11 && dashaLevel > 1)
                {
                    PlanetDates[9] = PlanetDates[3];
                }

                // Slots 43 and 44 hold the lord and end of slot TotN; the end falls back to the
                // span's end when that slot is marked.
                DashaFillValue[43] = DashaFillValue[19 + 2 * TotN];
                if (DashaFillValue[20 + 2 * TotN] != -9999999999.0d)
                {
                    DashaFillValue[44] = DashaFillValue[20 + 2 * TotN];
                }
                else
                {
                    DashaFillValue[44] = BirthDateTime + spanDays;
                }

                // Slots past TotN are zeroed, so callers reading PlanetDates by row get 0 there.
                for (i = TotN + 1; i < 14L; i += 1L)
                    PlanetDates[i] = 0.0d;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets MoonDeg, BirthDateTime and dashaStartDays through Days. settingType 0 uses
        /// dashaDate at the birth clock time. 1 uses dashaDate and 2 uses selectedDate, both at the
        /// current clock time and both resetting nextSet and OffSet. Any other value leaves
        /// dashaStartDays unchanged.
        /// </summary>
        internal void SetDates(short settingType, double moonDeg, DtType birthDate, TmType birthTime, DtType dashaDate, double dLongitude, double dZone, double dLatitude, double TCor,
                          LatLongType Zone, LatLongType Longitude, LatLongType Latitude)
        {
            DateTime now;
            try
            {
                now = DateTime.Now;
                MoonDeg = moonDeg;
                BirthDateTime = Days(birthDate, birthTime, dLongitude, dZone, dLatitude, TCor, Zone, Longitude, Latitude);
                if (settingType == 0)
                {
                    dashaStartDays = Days(dashaDate, birthTime, dLongitude, dZone, dLatitude, TCor, Zone, Longitude, Latitude);
                }
                else
                {
                    TmType time = new TmType();
                    if (settingType == 1)
                    {
                        time.Hour = now.Hour;
                        time.Minute = now.Minute;
                        time.Second = now.Second;
                        nextSet = 0;
                        OffSet = 0;
                        dashaStartDays = Days(dashaDate, time, dLongitude, dZone, dLatitude, TCor, Zone, Longitude, Latitude);
                    }
                    else if (settingType == 2)
                    {
                        time.Hour = now.Hour;
                        time.Minute = now.Minute;
                        time.Second = now.Second;
                        nextSet = 0;
                        OffSet = 0;
                        dashaStartDays = Days(selectedDate, time, dLongitude, dZone, dLatitude, TCor, Zone, Longitude, Latitude);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Converts a date and clock time to a day number counted from Julian day 2451545. Before
        /// any date work it returns 250 unless GlobalFunction.aih is 500, and 0 unless
        /// GlobalFunction.Lmt1 is 10964.
        /// </summary>
        public double Days(DtType MyDate, TmType MyTime, double dLongitude, double dZone, double dLatitude, double TCor, LatLongType Zone, LatLongType Longitude, LatLongType Latitude)
        {
            double dHours, dMin, dSec, clock, monthCorr;
            int iYear, iMonth, iDay;
            double days = 0.0d;
            if (GlobalFunction.aih != 500)
            {
                return 250d;
            }

            try
            {
                if (GlobalFunction.Lmt1 != 10964.0d)
                {
                    return 0.0d;
                }

                // When longitude and zone are both 0, all three values are read from the
                // LatLongType arguments instead.
                if (dLongitude == 0.0d && dZone == 0.0d)
                {
                    dZone = Zone.StrDeg();
                    dLongitude = Longitude.StrDeg();
                    dLatitude = Latitude.StrDeg();
                }

                dHours = MyTime.Hour;
                dMin = MyTime.Minute;
                dSec = MyTime.Second;
                localHours = dHours + (dMin / 60.0d) + (dSec / 3600.0d) + ((dLongitude - dZone) / 15) + TCor;
                clock = dHours + (dMin / 60.0d) + (dSec / 3600.0d);
                // A clock of 24:00:00 is pulled just below 24 hours.
                if (clock == 24.0d)
                {
                    clock = 23.999997222222223d;
                }

                iYear = MyDate.Year;
                iMonth = MyDate.Month;
                iDay = MyDate.Day;
                // monthCorr is 1 for January and February and 0 otherwise, so those months count
                // as months 13 and 14 of the previous year.
                monthCorr = Math.Floor((14 - iMonth) / 12.0d);
                days = iDay + Math.Floor(367.0d * (iMonth + monthCorr * 12.0d - 2.0d) / 12.0d) + Math.Floor(1461.0d * (iYear + 4800 - monthCorr) / 4.0d) - 32113.0d;
                // Past day 2299170 the Gregorian century correction is subtracted. Example for
                // 2000: floor(2100/100)=21 and floor(63/4)=15, and minus 2 gives 13 days.
                if (days > 2299170.0d)
                {
                    days -= Math.Floor(3.0d * Math.Floor((iYear + 100 - monthCorr) / 100.0d) / 4.0d) - 2.0d;
                }

                // The longitude terms cancel: (longitude-zone)/15/24 minus longitude/360 leaves
                // (clock+TCor)/24 - zone/360, so the result depends on the zone, not the
                // longitude. Example: a zone of 82.5 subtracts 5.5 hours.
                localHours = clock + ((dLongitude - dZone) / 15) + TCor;
                days += localHours / 24.0d - dLongitude / 360.0d - 2451545.0d;
            }
            catch (Exception)
            {
            }

            return days;
        }

        /// <summary>
        /// Sets birth and start through Astronomy.Days from fresh copies of the given date and
        /// time, and resets nextSet and OffSet.
        /// </summary>
        internal void SetDatesFrom(DtType date, TmType time, DtType birthDate, TmType birthTime, double moonDeg)
        {
            Astronomy astro = null;
            try
            {
                astro = new Astronomy();
                MoonDeg = moonDeg;
                BirthDateTime = astro.Days(birthDate, birthTime);
                DtType startDate = new DtType();
                startDate.Day = date.Day;
                startDate.Month = date.Month;
                startDate.Year = date.Year;
                TmType startTime = new TmType();
                startTime.Hour = time.Hour;
                startTime.Minute = time.Minute;
                startTime.Second = time.Second;
                nextSet = 0;
                OffSet = 0;
                dashaStartDays = astro.Days(startDate, startTime);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Full recompute: stores the selection, sets birth and start through SetDates, and runs
        /// CalcDasha. The returned array is the DashaFillValue field itself, so later calls on this
        /// instance change what the caller holds.
        /// </summary>
        public void CallDashaCalc(short pSettingType, sbyte pNextSet, byte pDashaLevel, int pDashaName, double[] PlanetDeg, byte[] Rasi, DtType DOB, TmType TOB, DtType OptDasadate, byte OptAshtottariMode, double dLongitude, double dZone, double dLatitude, double TCor, LatLongType Zone, LatLongType Longitude, LatLongType Latitude, out double[] pDashaFillValue, out int pTotN)
        {
            pDashaFillValue = null;
            pTotN = 0;
            nextSet = pNextSet;
            dashaLevel = pDashaLevel;
            DashaName = pDashaName;
            SetDates(pSettingType, PlanetDeg[2], DOB, TOB, OptDasadate, dLongitude, dZone, dLatitude, TCor, Zone, Longitude, Latitude);
            CalcDasha(PlanetDeg, Rasi, OptAshtottariMode);
            pDashaFillValue = DashaFillValue;
            pTotN = TotN;
        }

        /// <summary>
        /// Same as above, with DDate stored as selectedDate for settingType 2.
        /// </summary>
        public void CallDashaCalc(DtType DDate, short pSettingType, sbyte pNextSet, byte pDashaLevel, int pDashaName, double[] PlanetDeg, byte[] Rasi, DtType DOB, TmType TOB, DtType OptDasadate, byte OptAshtottariMode, double dLongitude, double dZone, double dLatitude, double TCor, LatLongType Zone, LatLongType Longitude, LatLongType Latitude, out double[] pDashaFillValue, out int pTotN)
        {
            pDashaFillValue = null;
            pTotN = 0;
            nextSet = pNextSet;
            dashaLevel = pDashaLevel;
            DashaName = pDashaName;
            selectedDate = DDate;
            SetDates(pSettingType, PlanetDeg[2], DOB, TOB, OptDasadate, dLongitude, dZone, dLatitude, TCor, Zone, Longitude, Latitude);
            CalcDasha(PlanetDeg, Rasi, OptAshtottariMode);
            pDashaFillValue = DashaFillValue;
            pTotN = TotN;
        }


        /// <summary>
        /// Recomputes only the birth moment; the start stays from the previous call, and pNextSet
        /// moves to the neighbouring list.
        /// </summary>
        public void CallDashaCalc(sbyte pNextSet, byte pDashaLevel, int pDashaName, double[] PlanetDeg, byte[] Rasi, DtType DOB, TmType TOB, DtType OptDasadate, byte OptAshtottariMode, double dLongitude, double dZone, double dLatitude, double TCor, LatLongType Zone, LatLongType Longitude, LatLongType Latitude, out double[] pDashaFillValue, out int pTotN)
        {
            pDashaFillValue = null;
            pTotN = 0;
            nextSet = pNextSet;
            dashaLevel = pDashaLevel;
            DashaName = pDashaName;
            BirthDateTime = Days(DOB, TOB, dLongitude, dZone, dLatitude, TCor, Zone, Longitude, Latitude);
            CalcDasha(PlanetDeg, Rasi, OptAshtottariMode);
            pDashaFillValue = DashaFillValue;
            pTotN = TotN;
        }

        /// <summary>
        /// Drills into the first row of the previous list: the target sits 0.001 day before
        /// PlanetDates[1], inside the period ending there. Birth is the value left by earlier
        /// calls.
        /// </summary>
        public void CallDashaCalc(byte pDashaLevel, int pDashaName, double[] PlanetDeg, byte[] Rasi, DtType DOB, TmType TOB, DtType OptDasadate, byte OptAshtottariMode, out double[] pDashaFillValue, out int pTotN)
        {
            pDashaFillValue = null;
            pTotN = 0;
            nextSet = 0;
            dashaLevel = pDashaLevel;
            DashaName = pDashaName;
            dashaStartDays = PlanetDates[1] - 0.001d;
            CalcDasha(PlanetDeg, Rasi, OptAshtottariMode);
            pDashaFillValue = DashaFillValue;
            pTotN = TotN;
        }

        /// <summary>
        /// Same drill-down for row pRowClicked, which must be 0..13, after recomputing birth. Row 0
        /// lands just before the list's start, in the preceding period.
        /// </summary>
        public void CallDashaCalc(byte pDashaLevel, int pDashaName, double[] PlanetDeg, byte[] Rasi, DtType DOB, TmType TOB, DtType OptDasadate, byte OptAshtottariMode, out double[] pDashaFillValue, out int pTotN, int pRowClicked, double dLongitude, double dZone, double dLatitude, double TCor, LatLongType Zone, LatLongType Longitude, LatLongType Latitude)
        {
            pDashaFillValue = null;
            pTotN = 0;
            nextSet = 0;
            dashaLevel = pDashaLevel;
            DashaName = pDashaName;
            dashaStartDays = PlanetDates[pRowClicked] - 0.001d;
            BirthDateTime = Days(DOB, TOB, dLongitude, dZone, dLatitude, TCor, Zone, Longitude, Latitude);
            CalcDasha(PlanetDeg, Rasi, OptAshtottariMode);
            pDashaFillValue = DashaFillValue;
            pTotN = TotN;
        }

        /// <summary>
        /// Runs CalcPrediction and returns its formatted dates and lords along with the raw array.
        /// </summary>
        public void CallDashaPredictionCalc(byte pDashaLevel, int pDashaName, double[] PlanetDeg, byte[] Rasi, DtType DOB, TmType TOB, DtType OptDasadate, byte OptAshtottariMode, out double[] pDashaFillValue, out int pTotN, out string[] pMyDashaDate, out short[] pMyDashaPlanet)
        {
            pDashaFillValue = null;
            pTotN = 0;
            pMyDashaDate = null;
            pMyDashaPlanet = null;
            string[] dates;
            short[] planets;
            nextSet = 0;
            dashaLevel = pDashaLevel;
            DashaName = pDashaName;
            CalcPrediction(out dates, out planets, DOB, TOB, OptDasadate, PlanetDeg, Rasi, OptAshtottariMode);
            pDashaFillValue = DashaFillValue;
            pTotN = TotN;
            pMyDashaDate = dates;
            pMyDashaPlanet = planets;
        }


        /// <summary>
        /// Runs CalcPredictionNow, passing SettingType along.
        /// </summary>
        public void CallDashaPredictionCalc(byte pDashaLevel, int pDashaName, double[] PlanetDeg, byte[] Rasi, DtType DOB, TmType TOB, DtType OptDasadate, byte OptAshtottariMode, out double[] pDashaFillValue, out int pTotN, out string[] pMyDashaDate, out short[] pMyDashaPlanet, short SettingType)
        {
            pDashaFillValue = null;
            pTotN = 0;
            pMyDashaDate = null;
            pMyDashaPlanet = null;
            string[] dates;
            short[] planets;
            nextSet = 0;
            dashaLevel = pDashaLevel;
            DashaName = pDashaName;
            CalcPredictionNow(out dates, out planets, SettingType, DOB, TOB, OptDasadate, PlanetDeg, Rasi, OptAshtottariMode);
            pDashaFillValue = DashaFillValue;
            pTotN = TotN;
            pMyDashaDate = dates;
            pMyDashaPlanet = planets;
        }
        /// <summary>
        /// Drills into row RowNo of the previous list like the overloads above, and also returns
        /// formatted dates and lords from FillDashaDates.
        /// </summary>
        public void CallDashaCalc(byte pDashaLevel, int pDashaName, double[] PlanetDeg, byte[] Rasi, DtType DOB, TmType TOB, DtType OptDasadate, byte OptAshtottariMode, byte RowNo, out double[] pDashaFillValue, out int pTotN, out string[] DateArr, out short[] DashaPlanet)
        {
            pDashaFillValue = null;
            pTotN = 0;
            DateArr = null;
            DashaPlanet = null;
            string[] dates;
            short[] planets;
            nextSet = 0;
            dashaLevel = pDashaLevel;
            DashaName = pDashaName;
            dashaStartDays = PlanetDates[RowNo] - 0.001d;
            CalcDasha(PlanetDeg, Rasi, OptAshtottariMode);
            FillDashaDates(out dates, out planets);
            DateArr = dates;
            DashaPlanet = planets;
            pDashaFillValue = DashaFillValue;
            pTotN = TotN;
        }

        /// <summary>
        /// Sets birth and start from myDate and myTime through SetDatesFrom before running
        /// CalcDasha.
        /// </summary>
        public void CallDashaCalc(byte pDashaLevel, int pDashaName, double[] PlanetDeg, byte[] Rasi, DtType DOB, TmType TOB, DtType OptDasadate, byte OptAshtottariMode, sbyte pNextSet, DtType myDate, TmType myTime, out double[] pDashaFillValue, out int pTotN)
        {
            pDashaFillValue = null;
            pTotN = 0;
            nextSet = pNextSet;
            dashaLevel = pDashaLevel;
            DashaName = pDashaName;
            SetDatesFrom(myDate, myTime, DOB, TOB, PlanetDeg[2]);
            CalcDasha(PlanetDeg, Rasi, OptAshtottariMode);
            pDashaFillValue = DashaFillValue;
            pTotN = TotN;
        }

        /// <summary>
        /// Measures how much of the current 40/3-degree segment is left by time rather than by
        /// degree. Panchang.CalculateTransit is searched from DayNum-2 for the segment's start,
        /// then from there for its end. The unelapsed share of that interval scales the segment's
        /// period length.
        /// </summary>
        public double[] GetBhayatBhabhogBalanceDasha(DtType piday, double year, double moondeg, double DayNum)
        {
            var pan = new Panchang();
            var result = new double[3];
            // Period lengths of the nine lords in segment order; numtemp[k] equals years[k+1] in
            // GetKPBalanceDasha.
            var numtemp = new int[9] { 7, 20, 6, 10, 7, 18, 16, 19, 17 };
            double m_MoonDeg = moondeg;
            var index = (short)Math.Floor(Astronomy.Modulo(m_MoonDeg, 360.0d) * 3.0d / 40.0d);
            // hiBound wraps to 0 after the last of the 27 segments.
            double loBound = index * 40 / 3d, hiBound = Astronomy.Modulo(index + 1, 27.0d) * 40d / 3d;
            var stAry = pan.CalculateTransit(DayNum - 2, loBound, 2, 1);
            var edAry = stAry;
            edAry = pan.CalculateTransit(edAry, hiBound, 2, 1);
            var difSt = (DayNum - stAry) * 60.0d;
            var dif = (edAry - stAry) * 60.0d;
            // Multiplying both differences by 60 leaves the ratio unchanged. Example: 0.3 of the
            // interval left with 7 years gives 2.1 years, split below into 2 years, 1 month and 6
            // days (0.2*30+0.5, truncated).
            var balance = (dif - difSt) * numtemp[(int)Astronomy.Modulo(index, 9.0d)] / dif;
            result[0] = (int)balance;
            balance = (balance - result[0]) * 12.0d;
            result[1] = (int)balance;
            result[2] = (int)((balance - result[1]) * 30.0d + 0.5d);
            return result;
        }

        /// <summary>
        /// Repeats the DashaName 0 balance calculation for a given degree and returns years,
        /// months, days and the running lord. Example: 100 degrees gives 3469.875 days, which is 9
        /// years, 6 months, 0 days and lord 5.
        /// </summary>
        public double[] GetKPBalanceDasha(double moondeg)
        {
            var lords = new int[13];
            var years = new double[13];
            var count = 9;
            lords[0] = 4;
            lords[1] = 9;
            lords[2] = 6;
            lords[3] = 1;
            lords[4] = 2;
            lords[5] = 3;
            lords[6] = 8;
            lords[7] = 5;
            lords[8] = 7;
            lords[9] = 4;
            years[0] = 17.0d;
            years[1] = 7.0d;
            years[2] = 20.0d;
            years[3] = 6.0d;
            years[4] = 10.0d;
            years[5] = 7.0d;
            years[6] = 18.0d;
            years[7] = 16.0d;
            years[8] = 19.0d;
            years[9] = 17.0d;
            var moonPos = Astronomy.Modulo(moondeg, 120.0d);
            var index = (long)(moonPos * 3.0d / 40.0d) + 1 % count;
            var remaining = index * 40.0d / 3.0d - moonPos;
            var balance = remaining * 3.0d / 40.0d * years[index] * 365.25d;
            var result = new double[4];
            result[0] = (long)(balance / 365.25d);
            double rest = (long)(balance / 365.25d);
            rest = balance - rest * 365.25d;
            result[1] = (long)(rest * 12.0d / 365.25d);
            rest -= (long)(rest * 12.0d / 365.25d) * 365.25d / 12.0d;
            result[2] = (long)rest;
            result[3] = lords[index];
            return result;
        }
    }
}
