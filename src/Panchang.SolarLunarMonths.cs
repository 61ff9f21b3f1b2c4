/*
 * Computes calendar positions for a date from sun and moon longitudes. CalcSolarMonth finds when
 * the sun entered its current 30° sign and when it enters the next one. CalcAmantMonth finds the
 * governing new moon and checks neighbouring new moons for two in one sign, and CalcPurnimantMonth
 * adjusts that result. Both month routines write shared fields (calendarMah, calendarTithi,
 * calendarPaksh, calendarSamvat, calendarSaka, calendarAdhik), branch on
 * GlobalFunction.OptCalanderMode, and overwrite SunDeg and MonDeg as side effects. FillSubEvents
 * builds and caches an event table from database lookups, and GetTimeDetails advances a shared row
 * cursor through precomputed rows to record value changes before the next sunrise.
 */
namespace DallaRa
{
    using System;
    using System.Data;

    /// <summary>
    /// Panchang Class contains all functions required to calculate Indian Palnchang
    /// </summary>
    public partial class Panchang
    {
        /// <summary>
        /// Set Karan Names
        /// </summary>
        public string[] SetKaranNm
        {
            set
            {
                // Stores the caller's array reference itself, so later edits to that array are
                // seen by this instance; the other name setters below behave the same way.
                karanNames = value;
            }
        }

        /// <summary>
        /// Set Yoga Names
        /// </summary>
        public string[] SetYogaNm
        {
            set
            {
                yogaNames = value;
            }
        }

        /// <summary>
        /// Set Rasi Names in Three Letter Format
        /// </summary>
        public string[] SetRasiNm3
        {
            set
            {
                rasiNames3 = value;
            }
        }

        /// <summary>
        /// Set Rasi Names
        /// </summary>
        public string[] SetRasiNm
        {
            set
            {
                rasiNames = value;
            }
        }

        /// <summary>
        /// Set Nakshatra Names
        /// </summary>
        public string[] SetNakshatraNm
        {
            set
            {
                nakshatraNames = value;
            }
        }

        /// <summary>
        /// Sets calendarTithi to the day within the current solar month, calendarMah to the month
        /// number, calendarSamvat and calendarSaka to era years, and calendarMonthDays to the
        /// month's length. It also leaves SunDeg at the sun's longitude at the start of the next
        /// month; any exception is swallowed, and the fields keep whatever they held at that
        /// moment.
        /// </summary>
        private void CalcSolarMonth(DtType d, TmType e)
        {
            Astronomy n;
            double x;
            try
            {
                Astronomy astronomy = new Astronomy();
                n = astronomy;
                SetClass activeSet = GlobalFunction.ActiveSet;
                bool flag = false;
                // Clears a setting on the shared active set before any sunrise or sunset is
                // computed; the change persists for later callers.
                activeSet.OptSunRise = flag;
                double num = n.Days(d, e);
                x = num;
                // Picks the reference moment from the calendar mode: 2 uses the local day start, 3
                // sunset, 4 sunrise plus 0.3 day, 5 the next day start, and every other mode the
                // next day's sunrise.
                if (GlobalFunction.OptCalanderMode == 2)
                {
                    double num2 = GetDayStart(x);
                    x = num2;
                }
                else if (GlobalFunction.OptCalanderMode == 3)
                {
                    double num3 = n.SunSet(x);
                    x = num3;
                }
                else if (GlobalFunction.OptCalanderMode == 4)
                {
                    x = n.SunRise(x);
                    x += 0.3;
                }
                else if (GlobalFunction.OptCalanderMode == 5)
                {
                    double num4 = GetDayStart(x);
                    x = num4;
                    x += 1.0;
                }
                else
                {
                    double num5 = n.SunRise(x + 1.0);
                    x = num5;
                }
                double y = x;
                SunDeg = n.CalcDegree(1, y);
                // Index of the sign the sun occupies (0–11); num6 is how many degrees the sun has
                // moved into it.
                calendarScratch = Math.Floor(SunDeg / 30.0);
                double z;
                double num6 = SunDeg - (calendarScratch * 30.0);
                int i;
                // Newton-style search for the ingress into this sign. Each pass steps back num6 ×
                // 365.25/360 days, the sun's approximate daily motion, and recomputes. Example: 6°
                // into the sign steps back about 6.09 days. Setting i to 99 ends the loop once the
                // error is under 0.0001°; otherwise it stops after 10 passes.
                for (i = 1; i <= 10; i++)
                {
                    y -= num6 * 365.25 / 360.0;
                    SunDeg = n.CalcDegree(1, y);
                    num6 = SunDeg - (calendarScratch * 30.0);
                    // Wraps the error into −180..180 so a longitude crossing 0°/360° does not
                    // produce a step of nearly a year.
                    if (num6 > 180.0)
                    {
                        num6 -= 360.0;
                    }
                    else if (num6 < -180.0)
                    {
                        num6 += 360.0;
                    }

                    if (Math.Abs(num6) < 0.0001)
                    {
                        i = 99;
                    }
                }
                int num7 = 0;
                // Snaps the ingress moment to the day boundary used by the mode, giving the first
                // day of the month in y.
                if (GlobalFunction.OptCalanderMode == 2)
                {
                    y = GetDayStart(y);
                }
                else if (GlobalFunction.OptCalanderMode == 3)
                {
                    z = n.SunSet(y);
                    // An ingress after that day's sunset counts from the following sunset (z + 1).
                    // num7 adds one more day to the count in this mode.
                    if (y > z)
                    {
                        y = z + 1.0;
                    }
                    else
                    {
                        y = z;
                    }

                    num7 = 1;
                }
                else if (GlobalFunction.OptCalanderMode == 4)
                {
                    z = n.SunRise(y);
                    // If the ingress falls less than 0.3 day (18/60) after that sunrise, the
                    // previous day's sunrise is used instead; the month then starts 0.3 day after
                    // the chosen sunrise.
                    if ((y - z) * 60.0 < 18.0)
                    {
                        z = n.SunRise(z - 0.5);
                    }
                    y = z + 0.3;
                }
                else if (GlobalFunction.OptCalanderMode == 5)
                {
                    y = GetDayStart(y);
                }
                else
                {
                    z = n.SunRise(y);
                    // Takes the last sunrise at or before the ingress; if that day's sunrise comes
                    // after it, the previous day's (z − 1) is used.
                    if (z > y)
                    {
                        y = z - 1.0;
                    }
                    else
                    {
                        y = z;
                    }
                }

                // Day of month is the rounded distance from month start to the reference moment.
                // Example: x − y = 3.98 gives floor(4.48) = 4. A result of 0 is raised to 1 so the
                // day is never 0.
                num6 = x - y;
                num6 = num6 + 0.5 + num7;
                calendarTithi = Convert.ToInt32(Math.Floor(num6));
                if (calendarTithi == 0)
                {
                    calendarTithi = 1;
                }

                // Era year is the Gregorian year plus 57, then corrected below by month and mode.
                calendarSamvat = d.Year + 57;
                if (GlobalFunction.OptCalanderMode == 3 || GlobalFunction.OptCalanderMode == 4)
                {
                    // Modes 3 and 4 number months from the sign directly (sign 0 → month 1). Other
                    // modes shift by one (sign 0 → month 2, sign 11 → month 1), and month 1 takes
                    // the previous era year.
                    calendarMah = Convert.ToInt32(Astronomy.Modulo(calendarScratch, 12.0) + 1.0);
                }
                else
                {
                    calendarMah = Convert.ToInt32(Astronomy.Modulo(calendarScratch + 1.0, 12.0) + 1.0);
                    if (calendarMah == 1)
                    {
                        calendarSamvat--;
                    }
                }

                // A date in January–May whose month number is above 6 belongs to the previous era
                // year.
                if (d.Month < 6 && calendarMah > 6)
                {
                    calendarSamvat--;
                }

                // Second era is derived from the first by a mode-dependent offset: mode 4
                // subtracts 881 and one more before month 5, mode 2 subtracts 650, and all others
                // subtract 135.
                if (GlobalFunction.OptCalanderMode == 4)
                {
                    calendarSaka = calendarSamvat - 881;
                    if (calendarMah < 5)
                    {
                        calendarSaka--;
                    }
                }
                else if (GlobalFunction.OptCalanderMode == 2)
                {
                    calendarSaka = calendarSamvat - 650;
                }
                else
                {
                    calendarSaka = calendarSamvat - 135;
                }

                // Second search, from the month start: the target is the next sign boundary.
                // SunDeg is now about k·30°, and adding 31 before flooring gives k + 1. Example:
                // 60.00001° → floor(91.00001/30) = 3 → target 90°, a first step of about 30.4 days
                // forward.
                x = y;
                calendarScratch = Math.Floor((SunDeg + 31.0) / 30.0);
                num6 = SunDeg - (calendarScratch * 30.0);
                for (i = 1; i <= 10; i++)
                {
                    y -= num6 * 365.25 / 360.0;
                    SunDeg = n.CalcDegree(1, y);
                    num6 = SunDeg - (calendarScratch * 30.0);
                    if (num6 > 180.0)
                    {
                        num6 -= 360.0;
                    }
                    else if (num6 < -180.0)
                    {
                        num6 += 360.0;
                    }

                    if (Math.Abs(num6) < 0.0001)
                    {
                        i = 99;
                    }
                }
                // Applies the same day-boundary snapping as above to the next ingress, so both
                // ends of the month use one rule.
                num7 = 0;
                if (GlobalFunction.OptCalanderMode == 2)
                {
                    y = GetDayStart(y);
                }
                else if (GlobalFunction.OptCalanderMode == 3)
                {
                    z = n.SunSet(y);
                    if (y > z)
                    {
                        y = z + 1.0;
                    }
                    else
                    {
                        y = z;
                    }

                    num7 = 1;
                }
                else if (GlobalFunction.OptCalanderMode == 4)
                {
                    z = n.SunRise(y);
                    if ((y - z) * 60.0 < 18.0)
                    {
                        z = n.SunRise(z - 0.5);
                    }
                    y = z + 0.3;
                }
                else if (GlobalFunction.OptCalanderMode == 5)
                {
                    y = GetDayStart(y);
                }
                else
                {
                    z = n.SunRise(y);
                    if (z > y)
                    {
                        y = z - 1.0;
                    }
                    else
                    {
                        y = z;
                    }
                }

                // Month length is the rounded day count between the two snapped ingress days.
                calendarMonthDays = (int)(y - x + 0.5);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Starts from the new-moon-based result and recounts it. Months 1–7 move both era years
        /// forward by one. In the second fortnight (calendarPaksh 2 after CalcAmantMonth's
        /// increment) the month advances by one, wrapping 12 to 1.
        /// </summary>
        private void CalcPurnimantMonth(DtType d, TmType e)
        {
            try
            {
                CalcAmantMonth(d, e);
                if (calendarMah < 8)
                {
                    calendarSamvat++;
                    calendarSaka++;
                }

                if (calendarPaksh == 2)
                {
                    calendarMah = (calendarMah % 12) + 1;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets the lunar day (calendarTithi 1–15), fortnight (calendarPaksh 1–2), month
        /// (calendarMah 1–12) and era years for the date. tithiRepeatKind marks how the lunar day
        /// relates to neighbouring sunrises, and calendarAdhik marks two new moons in one sign.
        /// Both are reset here first; exceptions are swallowed.
        /// </summary>
        private void CalcAmantMonth(DtType d, TmType e)
        {
            Astronomy n;
            double x;
            double y;
            double z;
            DtType i;
            try
            {
                Astronomy astronomy = new Astronomy();
                n = astronomy;
                DtType dT = d;
                i = dT;
                Panchang panchang = this;
                int num = 0;
                panchang.tithiRepeatKind = num;
                double num2 = n.Days(d, e);
                y = num2;
                double num3 = n.SunRise(y);
                x = num3;
                Panchang panchang2 = this;
                // Moon-minus-sun elongation at the day's sunrise, taken modulo 360. Dividing by 12
                // gives a lunar-day index 0–29 with a fraction. Example: 100° → 8.33, index 8.
                double num4 = Astronomy.Modulo(n.CalcDegree(2, x) - n.CalcDegree(1, x), 360.0);
                panchang2.calendarScratch = num4;
                z = x;
                Panchang panchang3 = this;
                double num5 = calendarScratch / 12.0;
                panchang3.calendarScratch = num5;
                Panchang panchang4 = this;
                int num6 = Convert.ToInt32(Math.Floor(calendarScratch));
                panchang4.calendarTithi = num6;
                // Near the start of a lunar day (fraction below 0.2), tithiRepeatKind becomes 1 if
                // the next sunrise still has the same index.
                if (calendarScratch - calendarTithi < 0.2)
                {
                    double num7 = n.SunRise(y + 1.0);
                    double num8 = Astronomy.Modulo(n.CalcDegree(2, num7) - n.CalcDegree(1, num7), 360.0) / 12.0;
                    int num9 = Convert.ToInt32(Math.Floor(num8));
                    if (calendarTithi == num9)
                    {
                        tithiRepeatKind = 1;
                    }
                }
                else if (calendarScratch - calendarTithi > 0.8)
                {
                    double num7 = n.SunRise(y - 1.0);
                    double num8 = Astronomy.Modulo(n.CalcDegree(2, num7) - n.CalcDegree(1, num7), 360.0) / 12.0;
                    int num9 = Convert.ToInt32(Math.Floor(num8));
                    if (calendarTithi == num9)
                    {
                        tithiRepeatKind = 2;
                    }
                    else
                    {
                        num7 = n.SunRise(y + 1.0);
                        num8 = Astronomy.Modulo(n.CalcDegree(2, num7) - n.CalcDegree(1, num7), 360.0) / 12.0;
                        num9 = Convert.ToInt32(Math.Floor(num8));
                        if (calendarTithi == Astronomy.Modulo(num9 - 2, 30.0))
                        {
                            tithiRepeatKind = 3;
                            z += 0.5;
                            num8 = Astronomy.Modulo(n.CalcDegree(2, z) - n.CalcDegree(1, z), 360.0);
                        }
                    }
                }

                // Converts back to degrees of elongation. In mode 6, an elongation of 180° or more
                // is made negative so the search below runs forward to the next new moon instead
                // of back.
                calendarScratch *= 12.0;
                if (GlobalFunction.OptCalanderMode == 6 && calendarScratch >= 180.0)
                {
                    calendarScratch -= 360.0;
                }

                // On return, x holds the new-moon moment and calendarScratch the sun's longitude
                // at that moment, as set by FindNewMoon.
                FindNewMoon(ref x, ref calendarScratch);
                i.NumToDateType(x);
                // y is the sun's position within its sign at the new moon, and calendarScratch
                // becomes that sign's index.
                y = Astronomy.Modulo(calendarScratch, 30.0);
                calendarScratch = Math.Floor(calendarScratch / 30.0);
                // In mode 6, the second half of the lunar month uses the next new moon (a +360
                // start steps back 29.53 days from there… net forward via the sign convention) for
                // the position test.
                if (GlobalFunction.OptCalanderMode == 6 && calendarTithi >= 15)
                {
                    y = 360.0;
                    FindNewMoon(ref x, ref y);
                    y = Astronomy.Modulo(y, 30.0);
                }
                calendarAdhik = 0;
                // A new moon within 3° after a sign boundary is compared with the next new moon
                // (−360 steps forward 29.53 days). If the sun is still more than 27° into a sign
                // then, both new moons share one sign and calendarAdhik = 1.
                if (y < 3.0)
                {
                    double num10 = -360.0;
                    z = x;
                    FindNewMoon(ref x, ref num10);
                    if (Astronomy.Modulo(num10, 30.0) > 27.0)
                    {
                        calendarAdhik = 1;
                    }

                    // Mode 6 also checks the previous new moon from the saved moment z and adds 3
                    // when it falls late in a sign.
                    if (GlobalFunction.OptCalanderMode == 6)
                    {
                        x = z;
                        num10 = 360.0;
                        FindNewMoon(ref x, ref num10);
                        if (Astronomy.Modulo(num10, 30.0) > 27.0)
                        {
                            calendarAdhik += 3;
                        }
                    }
                }
                else if (y > 27.0)
                {
                    double num10 = 360.0;
                    z = x;
                    FindNewMoon(ref x, ref num10);
                    if (Astronomy.Modulo(num10, 30.0) < 3.0)
                    {
                        calendarAdhik = 2;
                    }

                    if (GlobalFunction.OptCalanderMode == 7)
                    {
                        x = z;
                        num10 = -360.0;
                        FindNewMoon(ref x, ref num10);
                        if (Astronomy.Modulo(num10, 30.0) < 3.0)
                        {
                            calendarAdhik += 3;
                        }
                    }
                }

                // Splits the 0–29 index into fortnight 0/1 and day 1–15. Example: index 17 →
                // fortnight 1, day 3.
                calendarPaksh = Convert.ToInt32(Math.Floor(calendarTithi / 15.0));
                calendarTithi = (calendarTithi - (calendarPaksh * 15)) + 1;
                // Month is the sign after the new moon's sign, wrapping with % 12. In mode 6 the
                // second fortnight keeps the sign itself.
                if (GlobalFunction.OptCalanderMode == 6 && calendarPaksh == 1)
                {
                    calendarMah = (int)calendarScratch % 12;
                }
                else
                {
                    calendarMah = ((int)calendarScratch + 1) % 12;
                }

                // The month is still 0-based here, so "> 6" means 0-based months 7–11; both it and
                // the fortnight are made 1-based afterwards.
                calendarSamvat = d.Year + 56;
                if (calendarMah > 6 && d.Month > 6)
                {
                    calendarSamvat++;
                }

                calendarMah++;
                calendarPaksh++;
                calendarSaka = calendarSamvat - 135;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the last day boundary at or before d. The offset dZone/360 − TCor/24 is applied,
        /// the value floored, and the offset removed. Example: dZone 90, TCor 0, d = 100.9 → 101.15
        /// → 101 → 100.75.
        /// </summary>
        private double GetDayStart(double d)
        {
            double x = d + GlobalFunction.ActiveSet.dZone / 360.0 - (GlobalFunction.ActiveSet.TCor / 24.0);
            double n = Math.Floor(x);
            return n - (GlobalFunction.ActiveSet.dZone / 360.0) + (GlobalFunction.ActiveSet.TCor / 24.0);
        }

        /// <summary>
        /// Iterates from moment d and elongation e toward zero elongation, moving d by e ×
        /// 29.53/360 days per pass. Positive e searches backward and negative e forward; ±360
        /// therefore jumps a whole lunar month. Up to 10 passes, stopping below 0.0001°. On return,
        /// d is the conjunction time and e is replaced by the sun's longitude there; SunDeg and
        /// MonDeg keep the last computed values.
        /// </summary>
        private void FindNewMoon(ref double d, ref double e)
        {
            Astronomy astronomy = new Astronomy();
            for (int i = 1; i <= 10; i++)
            {
                d = d - e * 29.53 / 360.0;
                SunDeg = astronomy.CalcDegree(1, d);
                MonDeg = astronomy.CalcDegree(2, d);
                e = MonDeg - SunDeg;
                // Wrapping to −180..180 picks the nearest conjunction once the first full-month
                // jump has been made.
                if (e > 180.0)
                {
                    e = e - 360.0;
                }
                else if (e < -180.0)
                {
                    e = e + 360.0;
                }

                if (Math.Abs(e) < 0.0001)
                {
                    i = 99;
                }
            }

            e = SunDeg;
        }

        /// <summary>
        /// Fill EventDetails in DataTable
        /// </summary>
        /// <param name="StrPanchang"></param>
        /// <param name="languagecode"></param>
        /// <returns>DataTable</returns>
        public DataTable FillSubEvents(string StrPanchang, byte languagecode)
        {
            string commandText;
            DataTable dataTable;
            DataTable dataTable2;
            DataColumn[] columns;
            string text = string.Empty;
            // Returns the cached table once it holds at least one row. The flag is only set after
            // a row is added, and any exception clears it, so an empty or failed build is redone
            // on the next call.
            if (FillSubEventFlag)
            {
                return subEventTable;
            }

            subEventTable = new DataTable();
            DataColumnCollection columns2 = subEventTable.Columns;
            columns = new DataColumn[]
            {
                new DataColumn("GroupID", typeof(int)),
                new DataColumn("EventID", typeof(int)),
                new DataColumn("GroupName", typeof(string)),
                new DataColumn("EventName", typeof(string)),
                new DataColumn("EventVal", typeof(double)),
                new DataColumn("EventText", typeof(string)),
                new DataColumn("EventCategory", typeof(int)),
                new DataColumn("SpecialRule", typeof(string)),
                new DataColumn("Place", typeof(string)),
                new DataColumn("AdhikMahRule", typeof(int)),
                new DataColumn("MasikFestivalFlag", typeof(int)),
                new DataColumn("EventTextH", typeof(string))
            };
            columns2.AddRange(columns);
            try
            {
                // Single quotes in the name are doubled so it stays one string literal in the
                // query.
                commandText = "Select Events,SubEvents from Events where Name='" + (StrPanchang ?? string.Empty).Replace("'", "''") + "'";
                dataTable = new DataTable();
                dataTable = DBModule.GetDataTable(commandText, "LeoMaster", true);
                dataTable2 = new DataTable();
                string[] array = null;
                string[] array2 = null;
                string[] array3 = null;
                int num = 0;
                while (num < dataTable.Rows.Count)
                {
                    // SubEvents holds '#'-separated groups of comma-separated event ids. Events
                    // holds the group ids in the same order, so array[i] pairs with array3[i]. A
                    // row with more groups than group ids throws and ends the build.
                    string text2 = dataTable.Rows[num]["SubEvents"].ToString();
                    array = text2.Split(new char[]
                    {
                        '#'
                    });
                    eventGroupIds = dataTable.Rows[num]["Events"].ToString();
                    array3 = dataTable.Rows[num]["Events"].ToString().Split(new char[]
                    {
                        ','
                    });
                    int i = 0;
                    while (i < array.Length)
                    {
                        array2 = array[i].Split(new char[]
                        {
                            ','
                        });
                        // int.Parse limits the id to a number before it is placed in the query;
                        // the result is the group's display name, copied onto every row of that
                        // group.
                        commandText = "Select EventName from EventMaster where Eventid=" + int.Parse(array3[i]);
                        text = DBModule.GetExecuteScalar(commandText, "LeoMaster", true).ToString();
                        for (int j = 0; j < array2.Length; j++)
                        {
                            // Each sub-event id becomes at most one output row, copied from the
                            // first matching EventMaster row; ids with no match are skipped.
                            commandText = "Select * from EventMaster where Eventid=" + int.Parse(array2[j]) + " order by EventId";
                            dataTable2.Rows.Clear();
                            dataTable2 = DBModule.GetDataTable(commandText, "LeoMaster", true);
                            if (dataTable2.Rows.Count > 0)
                            {
                                DataRow dataRow = subEventTable.NewRow();
                                dataRow["GroupID"] = array3[i];
                                dataRow["EventID"] = dataTable2.Rows[0]["EventID"];
                                dataRow["GroupName"] = text;
                                dataRow["EventName"] = dataTable2.Rows[0]["EventName"];
                                dataRow["EventVal"] = dataTable2.Rows[0]["EventVal"];
                                dataRow["EventText"] = dataTable2.Rows[0]["EventText"];
                                dataRow["EventCategory"] = dataTable2.Rows[0]["EventCategory"];
                                dataRow["SpecialRule"] = dataTable2.Rows[0]["SpecialRule"];
                                dataRow["Place"] = dataTable2.Rows[0]["Place"];
                                dataRow["AdhikMahRule"] = dataTable2.Rows[0]["AdhikMahRule"];
                                dataRow["MasikFestivalFlag"] = dataTable2.Rows[0]["MasikFestivalFlag"];
                                dataRow["EventTextH"] = dataTable2.Rows[0]["EventTextH"];
                                subEventTable.Rows.Add(dataRow);
                                FillSubEventFlag = true;
                            }
                        }

                        i++;
                    }

                    num++;
                }
            }
            catch (Exception)
            {
                // Rows added before the exception stay in the returned table.
                FillSubEventFlag = false;
            }

            return subEventTable;
        }

        /// <summary>
        /// Maps a karan number to a type. 0 → 10, and 57 and above → number minus 50 (57 → 7).
        /// Values 1–56 cycle through 0–6 with (d − 1) % 7, for example 8 → 0 and 14 → 6.
        /// </summary>
        private byte GetKaranType(byte d)
        {
            int result = 0;
            try
            {
                if (d == 0)
                {
                    result = 10;
                }
                else if (d >= 57)
                {
                    result = d - 50;
                }
                else if (d > 0 && d < 57)
                {
                    result = (d - 1) % 7;
                }
            }
            catch (Exception)
            {
            }

            return (byte)result;
        }

        /// <summary>
        /// Calculate Time Details for current day
        /// </summary>
        public void GetTimeDetails()
        {
            byte b;
            byte b2;
            byte b3;
            byte b4;
            byte b5;
            byte b6;
            Astronomy astronomy;
            try
            {
                // Starting values come from the state fields for the current row; each column is
                // tracked separately to detect its next change.
                b = stateYoga;
                b2 = stateKaran;
                b3 = stateTithi;
                b4 = stateEclipse;
                b5 = stateSunRasiNx;
                b6 = stateMonRasiNx;
                Panchang panchang = this;
                int num = 0;
                panchang.tithiEndCount = (byte)num;
                Panchang panchang2 = this;
                int num2 = 0;
                panchang2.yogaEndCount = (byte)num2;
                Panchang panchang3 = this;
                int num3 = 0;
                panchang3.karanEndCount = (byte)num3;
                monRasiNxChangeCount = 0;
                eclipseChangeCount = 0;
                vishtiBoundCount = 0;
                double num4 = scanDaySunRise;
                Astronomy astronomy2 = new Astronomy();
                astronomy = astronomy2;
                // Scanning ends at the sunrise found from 1.5 days after scanDaySunRise. Each list
                // below can hold at most 12 change times.
                double num5 = astronomy.SunRise(scanDaySunRise + 1.5);
                sunRasiNxChanges = new double[12];
                monRasiNxChanges = new double[12];
                karanEnds = new double[12];
                yogaEnds = new double[12];
                tithiEnds = new double[12];
                eclipseChanges = new double[12];
                vishtiBounds = new double[12];
                // Advances the shared binaryRowIndex, so calls must go day by day: the next call
                // resumes where this one stopped. The first row at or past the end bound is still
                // examined before the loop ends.
                while (num5 > num4)
                {
                    binaryRowIndex++;
                    if (binaryRowIndex >= DTBinaryFile.Rows.Count)
                    {
                        break;
                    }

                    // A change is timed at the previous row's SRDays, the last moment the old
                    // value was seen.
                    if (b3 != Convert.ToByte(DTBinaryFile.Rows[binaryRowIndex]["Tithi"]))
                    {
                        tithiEnds[tithiEndCount] = Convert.ToDouble(DTBinaryFile.Rows[binaryRowIndex - 1]["SRDays"]);
                        tithiEndCount++;
                        b3 = Convert.ToByte(DTBinaryFile.Rows[binaryRowIndex]["Tithi"]);
                    }

                    if (b != Convert.ToByte(DTBinaryFile.Rows[binaryRowIndex]["Yoga"]))
                    {
                        yogaEnds[yogaEndCount] = Convert.ToDouble(DTBinaryFile.Rows[binaryRowIndex - 1]["SRDays"]);
                        yogaEndCount++;
                        b = Convert.ToByte(DTBinaryFile.Rows[binaryRowIndex]["Yoga"]);
                    }

                    if (b2 != Convert.ToByte(DTBinaryFile.Rows[binaryRowIndex]["Karan"]))
                    {
                        karanEnds[karanEndCount] = Convert.ToDouble(DTBinaryFile.Rows[binaryRowIndex - 1]["SRDays"]);
                        karanEndCount++;
                        // The karan that just ended is tested with GetKaranType; its end time also
                        // goes into vishtiBounds when its type is 5 or 6.
                        if (GetKaranType(b2) == 6 || GetKaranType(b2) == 5)
                        {
                            vishtiBounds[vishtiBoundCount] = Convert.ToDouble(DTBinaryFile.Rows[binaryRowIndex - 1]["SRDays"]);
                            vishtiBoundCount++;
                        }

                        b2 = Convert.ToByte(DTBinaryFile.Rows[binaryRowIndex]["Karan"]);
                    }

                    if (b4 != Convert.ToByte(DTBinaryFile.Rows[binaryRowIndex]["Eclipse"]))
                    {
                        eclipseChanges[eclipseChangeCount] = Convert.ToDouble(DTBinaryFile.Rows[binaryRowIndex - 1]["SRDays"]);
                        eclipseChangeCount++;
                        b4 = Convert.ToByte(DTBinaryFile.Rows[binaryRowIndex]["Eclipse"]);
                    }

                    if (b5 != Convert.ToByte(DTBinaryFile.Rows[binaryRowIndex]["SunRasiNx"]))
                    {
                        // Only the most recent sun change is kept, always in slot 0, with no
                        // counter.
                        sunRasiNxChanges[0] = Convert.ToDouble(DTBinaryFile.Rows[binaryRowIndex - 1]["SRDays"]);
                        b5 = Convert.ToByte(DTBinaryFile.Rows[binaryRowIndex]["SunRasiNx"]);
                    }

                    if (b6 != Convert.ToByte(DTBinaryFile.Rows[binaryRowIndex]["MoonRasiNx"]))
                    {
                        monRasiNxChanges[monRasiNxChangeCount] = Convert.ToDouble(DTBinaryFile.Rows[binaryRowIndex - 1]["SRDays"]);
                        monRasiNxChangeCount++;
                        b6 = Convert.ToByte(DTBinaryFile.Rows[binaryRowIndex]["MoonRasiNx"]);
                    }

                    num4 = Convert.ToDouble(DTBinaryFile.Rows[binaryRowIndex]["SRDays"]);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
