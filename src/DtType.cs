/*
 * Converts a day count from the J2000 epoch into day, month and year, and converts that date to
 * and from text. NumToDateType follows Meeus's calendar algorithm, switching from Julian to
 * Gregorian rules at Julian day 2299161. Years at or below zero are written with dots as 1 - Year
 * and read back the same way, so they round-trip. All methods change the struct in place.
 */
using System;
using System.Linq;

namespace DallaRa
{
    public struct DtType
    {
        public int Year;
        public int Month;
        public int Day;

        public void NumToDateType(double Mydaynum)
        {
            double MyDayNum;
            double dayfractionpart = default, dayintpart;
            //  using Meeus math

            try {
                // Adds dZone/360 of a day and 2451545 to turn the count into a Julian day number.
                MyDayNum = Mydaynum + GlobalFunction.ActiveSet.dZone / 360.0 + 2451545.0 + 0.000001 /*tiny for rounding up*/;
                // dayintpart gets the fraction of the day and dayfractionpart the whole day
                // number; the fraction is added back into Day.
                dayintpart = (MyDayNum - Math.Floor(MyDayNum));
                dayfractionpart = (double)Math.Floor(MyDayNum);

                byte firstday;
                double jalpha1, jalpha2, jA, jB, jb1, jC, dt;

                firstday = (dayfractionpart >= 2299161) ? (byte)1 : (byte)0;   //takes  gregorian fix at this date

                // Dividing by 36524.25 and subtracting 51.12264 matches (Z - 1867216.25)/36524.25,
                // the Gregorian century correction; firstday 0 skips it for Julian dates.
                jalpha1 = firstday * Math.Floor(dayfractionpart / 36524.25 - 51.12264);
                jalpha2 = Math.Floor(jalpha1 / 4.0);

                jB = firstday + dayfractionpart + jalpha1 - jalpha2;
                jC = jB + 1524.0;
                jb1 = Math.Floor(jC / 365.25 - 0.3343);
                dt = Math.Floor(jb1 * 365.25);

                jA = Math.Floor((jC - dt) / 30.61);

                // Example: Mydaynum 0 with dZone 0 gives jB 2451558, jC 2453082, jb1 6715, dt
                // 2452653, jA 14, so Day 1, Month 1 and Year 6715 + 1 - 4716 = 2000.
                Day = ((int)Math.Floor(jC - dt + dayintpart - Math.Floor(jA * 30.61)));
                // jA of 14 or 15 becomes January or February, and those months take the following
                // year.
                jA = jA - 1.0 - (12 * ((jA > 13.5) ? 1 : 0));

                Month = (int)(jA);
                Year = ((int)jb1) + ((jA < 2.5) ? 1 : 0) - 4716;
            }
            catch (Exception)  // for date overflow terminate calculations
            {
                // ignore error
            }
        }

        public string DateToStr()
        {
            // Year 0 prints as 01 and -99 as 100.
            if (this.Year <= 0) return string.Format("{0:D2}.{1:D2}.{2:D2}", this.Day, this.Month, Math.Abs(1 - Year));
            return string.Format("{0:D2}/{1:D2}/{2:D2}", this.Day, this.Month, this.Year);
        }

        public string DateToStrForPanchang()
        {
            if (this.Year <= 0) return string.Format("{0:D2}.{1:D2}.{2:D2}", this.Day, this.Month, Math.Abs(1 - Year) % 100);
            // Only the last two digits print, so 2024 shows as 24.
            return string.Format("{0:D2}/{1:D2}/{2:D2}", this.Day, this.Month, Year % 100);
        }

        public void StrToDtType(string DateStr)
        {
            string[] myDt = new string[1];
            DtType saved = this;

            try
            {
                // A string with no '/', '-' or '.' leaves the date unchanged.
                if (DateStr.Contains('/') || DateStr.Contains('-'))
                {
                    myDt = DateStr.Split('/');
                    if (myDt.Length == 1)
                    {
                        myDt = DateStr.Split('-');
                    }

                    if (myDt.Length == 1)
                    {
                        myDt = DateStr.Split('.');
                    }

                    if (myDt.Length == 3)
                    {
                        this.Day = Convert.ToInt32(myDt[0]);
                        this.Month = Convert.ToInt32(myDt[1]);
                        this.Year = Convert.ToInt32(myDt[2]);
                    }
                    else
                    {
                        // Without three parts, the string is read at fixed positions as ddMMyyyy.
                        this.Day = Convert.ToInt32(DateStr.Substring(0, 2));
                        this.Month = Convert.ToInt32(DateStr.Substring(2, 2));
                        this.Year = Convert.ToInt32(DateStr.Substring(4, 4));
                    }
                }
                else if (DateStr.Contains('.'))
                {
                    myDt = DateStr.Split('.');
                    if (myDt.Length == 3)
                    {
                        this.Day = Convert.ToInt32(myDt[0]);
                        this.Month = Convert.ToInt32(myDt[1]);
                        // "01.01.100" gives year -99.
                        this.Year = 1 - Convert.ToInt32(myDt[2]);
                    }
                    else
                    {
                        this.Day = Convert.ToInt32(DateStr.Substring(0, 2));
                        this.Month = Convert.ToInt32(DateStr.Substring(2, 2));
                        this.Year = Convert.ToInt32(DateStr.Substring(4, 4));
                    }
                }
            }
            catch (Exception)  // ignore error
            {
                // Restores the earlier date, so a bad string leaves no half-set fields.
                this = saved;

            }
        }
    }
}
