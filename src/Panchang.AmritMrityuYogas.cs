/*
 * Four report methods share one walk: for each day they take a weekday index weekdayIndex and the position,
 * 0 to 14, of the 12-degree band that MonDeg minus SunDeg falls in, and test the pair against a
 * table of allowed values that differs per method. A match is looked for first at searchDay, then at
 * nextSunRiseDay, and finally for a band lying wholly between the two; CalculateTransit supplies the crossing
 * points. Start and end times are turned into hours and written into five parallel Hashtables
 * under one shared, rising integer key, and the next free key is returned. Every method overwrites
 * the fields searchDay, nextSunRiseDay, weekdayIndex, SunDeg and MonDeg and sets static values in GlobalFunction before the
 * walk begins.
 */
using System;
using System.Collections;
using Microsoft.VisualBasic;

namespace DallaRa
{
  public partial class Panchang
  {
    /// <summary>
    /// Calculate Amrit Siddhi Yoga table by Date (from given date)
    /// </summary>
    public int CallAmritYogaReport(DtType piday, int AddMonths, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
    {
      // Allowed pairs here are weekdayIndex 0 or 1 with band 4, 9 or 14; weekdayIndex 2 with 1, 6, 11; weekdayIndex 3 or 6
      // with 0, 5, 10; weekdayIndex 4 with 2, 7, 12; and weekdayIndex 5 with 3, 8, 13. Each weekday therefore
      // accepts one remainder of the band position modulo 5.
      System.DateTime ToDt;
      System.DateTime FromDt;
      TimeSpan TotalDays;
      int NoOfDays;
      Astronomy ppp = new Astronomy();
      int Days;
      TmType jtm = new TmType();
      double curjd, nums;
      // The tables are created before the try block and handed to the caller at once, so the
      // caller always gets five non-null tables, which stay empty when no day matches.
      var pDayArrLocal = new Hashtable(); pDayArr = pDayArrLocal;
      var pYStartLocal = new Hashtable(); pYStart = pYStartLocal;
      Hashtable pYEndingLocal; pYEnding = pYEndingLocal = new Hashtable();
      var pYStartDayLocal = new Hashtable(); pYStartDay = pYStartDayLocal;
      var pYEndingDayLocal = new Hashtable(); pYEndingDay = pYEndingDayLocal;
      // Holds the value Digits returns for the current day; it is added to every hour figure
      // recorded for that day.
      double rCountryLat = default( double );
      short tmpSunTypeTim, tmpMonTypeTim, tmpMonAstr, tmpY;
      // tmpC is the next free key shared by all five tables. It starts at 2, so keys 0 and 1 are
      // never used, and each recorded start or end takes its own key.
      int tmpC = 2;
      double tmpM = default( double );
      double tmpTrans = default( double );
      // tmpSunStatus and tmpTrans hold the start and end of the day's window on the same scale as
      // searchDay. Zero means none was found, and both are reset at the top of every day.
      double tmpSunStatus = default( double );
      try
      {
        // ToDt holds the first day of the range, and FromDt ends up as the last day to cover.
        ToDt = new System.DateTime(piday.Year, piday.Month, piday.Day);    // From
        FromDt = ToDt.AddMonths(AddMonths); // to Given months
        // Stepping back one day ends the range just before the date AddMonths reaches. Starting on
        // the 1st of a 31-day month with AddMonths = 1, FromDt is the 31st, the span is 30 days
        // and NoOfDays is 31. With AddMonths = 0 the span is -1, so the loop never runs. AddMonths
        // clamps to the last day of a shorter month.
        FromDt = FromDt.AddDays(-1);
        TotalDays = FromDt.Subtract(ToDt);
        NoOfDays = TotalDays.Days + 1;

        // These are static settings; they stay changed after this method returns, so anything that
        // reads them later sees these values.
        GlobalFunction.ActiveSet.OptSunRise = false;
        GlobalFunction.Lmt1 = 10964;
        // Every day is evaluated at 12:00:00 on its date; only piday changes from one pass to the
        // next.
        jtm.Hour = 12;
        jtm.Minute = 0;
        jtm.Second = 0;
        for (Days = 0; Days < NoOfDays; Days++)
        {
          // curjd is the day number of piday at noon. SunRise turns it into searchDay, which is also
          // copied into nums, the point that all of the day's offsets are measured from.
          curjd = ppp.Days(piday, jtm);
          searchDay = ppp.SunRise(curjd);
          nums = searchDay;
          // The weekday index is searchDay shifted by dZone / 360 and by -1, reduced modulo 7, and
          // truncated by the cast to short. A result of 1.3 gives weekdayIndex 1.
          weekdayIndex = ( short ) Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360.0 - 1, 7);
          // nextSunRiseDay is SunRise evaluated 1.5 after searchDay. It is the latest point a window found from
          // sunrise may reach, and it is where the fallback test reads the angles.
          nextSunRiseDay = ppp.SunRise(searchDay + 1.5);
          // SunDeg and MonDeg are read at searchDay here and are overwritten with values at nextSunRiseDay if the
          // fallback branch runs.
          SunDeg = ppp.CalcDegreePanchang(1, searchDay);
          MonDeg = ppp.CalcDegreePanchang(2, searchDay);

          tmpTrans = 0;
          tmpSunStatus = 0;
          // The angle difference, reduced into 0 to 360, is split into 30 bands of 12 degrees. The
          // next two lines split the band number into a half (0 or 1) and a position 0 to 14
          // within that half. For 200 degrees, floor(200 / 12) = 16, giving tmpSunTypeTim 1 and
          // tmpMonTypeTim 1.
          tmpMonTypeTim = ( short ) Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 12.0);
          tmpSunTypeTim = ( short ) (tmpMonTypeTim / 15);
          tmpMonTypeTim = ( short ) (tmpMonTypeTim % 15);
          // First test: the band in force at searchDay already matches, so the window opens at nums. The
          // target (tmpMonTypeTim + 1 + tmpSunTypeTim * 15) * 12 is the upper edge of the current
          // band; in the example above it is (1 + 1 + 15) * 12 = 204 degrees.
          if (weekdayIndex == 0 && (tmpMonTypeTim == 4 || tmpMonTypeTim == 9 || tmpMonTypeTim == 14))
          {
            tmpSunStatus = nums;
            tmpM = CalculateTransit(tmpSunStatus, (tmpMonTypeTim + 1 + tmpSunTypeTim * 15) * 12, 3, 1);
            // If the band ends after nextSunRiseDay, the window is cut at nextSunRiseDay, so a window that opens at
            // sunrise never ends later than nextSunRiseDay.
            if (tmpM > nextSunRiseDay)
            {
              tmpTrans = nextSunRiseDay;
            }
            else
            {
              tmpTrans = tmpM;
            }
          }
          else if ((weekdayIndex == 1 && (tmpMonTypeTim == 4 || tmpMonTypeTim == 9 || tmpMonTypeTim == 14)))
          {
            tmpSunStatus = nums;
            tmpM = CalculateTransit(tmpSunStatus, (tmpMonTypeTim + 1 + tmpSunTypeTim * 15) * 12, 3, 1);
            if (tmpM > nextSunRiseDay)
            {
              tmpTrans = nextSunRiseDay;
            }
            else
            {
              tmpTrans = tmpM;
            }
          }
          else if ((weekdayIndex == 2 && (tmpMonTypeTim == 1 || tmpMonTypeTim == 6 || tmpMonTypeTim == 11)))
          {
            tmpSunStatus = nums;
            tmpM = CalculateTransit(tmpSunStatus, (tmpMonTypeTim + 1 + tmpSunTypeTim * 15) * 12, 3, 1);
            if (tmpM > nextSunRiseDay)
            {
              tmpTrans = nextSunRiseDay;
            }
            else
            {
              tmpTrans = tmpM;
            }
          }
          else if ((weekdayIndex == 3 && (tmpMonTypeTim == 0 || tmpMonTypeTim == 5 || tmpMonTypeTim == 10)))
          {
            tmpSunStatus = nums;
            tmpM = CalculateTransit(tmpSunStatus, (tmpMonTypeTim + 1 + tmpSunTypeTim * 15) * 12, 3, 1);
            if (tmpM > nextSunRiseDay)
            {
              tmpTrans = nextSunRiseDay;
            }
            else
            {
              tmpTrans = tmpM;
            }
          }
          else if ((weekdayIndex == 4 && (tmpMonTypeTim == 2 || tmpMonTypeTim == 7 || tmpMonTypeTim == 12)))
          {
            tmpSunStatus = nums;
            tmpM = CalculateTransit(tmpSunStatus, (tmpMonTypeTim + 1 + tmpSunTypeTim * 15) * 12, 3, 1);
            if (tmpM > nextSunRiseDay)
            {
              tmpTrans = nextSunRiseDay;
            }
            else
            {
              tmpTrans = tmpM;
            }
          }
          else if ((weekdayIndex == 5 && (tmpMonTypeTim == 3 || tmpMonTypeTim == 8 || tmpMonTypeTim == 13)))
          {
            tmpSunStatus = nums;
            tmpM = CalculateTransit(tmpSunStatus, (tmpMonTypeTim + 1 + tmpSunTypeTim * 15) * 12, 3, 1);
            if (tmpM > nextSunRiseDay)
            {
              tmpTrans = nextSunRiseDay;
            }
            else
            {
              tmpTrans = tmpM;
            }
          }
          else if ((weekdayIndex == 6 && (tmpMonTypeTim == 0 || tmpMonTypeTim == 5 || tmpMonTypeTim == 10)))
          {
            tmpSunStatus = nums;
            tmpM = CalculateTransit(tmpSunStatus, (tmpMonTypeTim + 1 + tmpSunTypeTim * 15) * 12, 3, 1);
            if (tmpM > nextSunRiseDay)
            {
              tmpTrans = nextSunRiseDay;
            }
            else
            {
              tmpTrans = tmpM;
            }
          }
          else
          {
            // No match at searchDay, so the angles are recomputed at nextSunRiseDay to see whether a matching band
            // has begun by then.
            SunDeg = ppp.CalcDegreePanchang(1, nextSunRiseDay);
            MonDeg = ppp.CalcDegreePanchang(2, nextSunRiseDay);
            // Same split into half and 0 to 14 position as above, but taken at nextSunRiseDay.
            tmpMonAstr = ( short ) Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 12.0);
            tmpY = ( short ) (tmpMonAstr / 15);
            tmpMonAstr = ( short ) (tmpMonAstr % 15);

            // The band in force at nextSunRiseDay matches, so the window runs from where that band begins to
            // nextSunRiseDay. The target (tmpMonAstr + tmpY * 15) * 12 has no +1 and is the band's lower
            // edge; band 19 gives (4 + 15) * 12 = 228 degrees.
            if (weekdayIndex == 0 && (tmpMonAstr == 4 || tmpMonAstr == 9 || tmpMonAstr == 14))
            {
              tmpM = CalculateTransit(nums, (tmpMonAstr + tmpY * 15) * 12, 3, 1);
              // tmpSunStatus is still 0 from the reset at the top of the day, so this keeps the
              // crossing whenever it is positive. Otherwise no start is recorded, only the end.
              if (tmpSunStatus < tmpM)
              {
                tmpSunStatus = tmpM;
              }
              tmpTrans = nextSunRiseDay;
            }
            else if ((weekdayIndex == 1 && (tmpMonAstr == 4 || tmpMonAstr == 9 || tmpMonAstr == 14)))
            {
              tmpM = CalculateTransit(nums, (tmpMonAstr + tmpY * 15) * 12, 3, 1);
              if (tmpSunStatus < tmpM)
              {
                tmpSunStatus = tmpM;
              }
              tmpTrans = nextSunRiseDay;
            }
            else if ((weekdayIndex == 2 && (tmpMonAstr == 1 || tmpMonAstr == 6 || tmpMonAstr == 11)))
            {
              tmpM = CalculateTransit(nums, (tmpMonAstr + tmpY * 15) * 12, 3, 1);
              if (tmpSunStatus < tmpM)
              {
                tmpSunStatus = tmpM;
              }
              tmpTrans = nextSunRiseDay;
            }
            else if ((weekdayIndex == 3 && (tmpMonAstr == 0 || tmpMonAstr == 5 || tmpMonAstr == 10)))
            {
              tmpM = CalculateTransit(nums, (tmpMonAstr + tmpY * 15) * 12, 3, 1);
              if (tmpSunStatus < tmpM)
              {
                tmpSunStatus = tmpM;
              }
              tmpTrans = nextSunRiseDay;
            }
            else if ((weekdayIndex == 4 && (tmpMonAstr == 2 || tmpMonAstr == 7 || tmpMonAstr == 12)))
            {
              tmpM = CalculateTransit(nums, (tmpMonAstr + tmpY * 15) * 12, 3, 1);
              if (tmpSunStatus < tmpM)
              {
                tmpSunStatus = tmpM;
              }
              tmpTrans = nextSunRiseDay;
            }
            else if ((weekdayIndex == 5 && (tmpMonAstr == 3 || tmpMonAstr == 8 || tmpMonAstr == 13)))
            {
              tmpM = CalculateTransit(nums, (tmpMonAstr + tmpY * 15) * 12, 3, 1);
              if (tmpSunStatus < tmpM)
              {
                tmpSunStatus = tmpM;
              }
              tmpTrans = nextSunRiseDay;
            }
            else if ((weekdayIndex == 6 && (tmpMonAstr == 0 || tmpMonAstr == 5 || tmpMonAstr == 10)))
            {
              tmpM = CalculateTransit(nums, (tmpMonAstr + tmpY * 15) * 12, 3, 1);
              if (tmpSunStatus < tmpM)
              {
                tmpSunStatus = tmpM;
              }
              tmpTrans = nextSunRiseDay;
            }
            else if ((tmpMonAstr - tmpMonTypeTim + 15) % 15 == 2)
            {

              // Reached when the position at nextSunRiseDay is exactly two above the position at searchDay,
              // comparing the 0 to 14 positions only, so one band lies fully between them. Each
              // weekday's values here are one less than its matching values, so this tests whether
              // the in-between band matches. For example, weekdayIndex 0 with position 3 at searchDay and 5 at
              // nextSunRiseDay tests band 4.
              if ((weekdayIndex == 0 && (tmpMonTypeTim == 3 || tmpMonTypeTim == 8 || tmpMonTypeTim == 13)) || (weekdayIndex == 1 && (tmpMonTypeTim == 3 || tmpMonTypeTim == 8 || tmpMonTypeTim == 13)) || (weekdayIndex == 2 && (tmpMonTypeTim == 0 || tmpMonTypeTim == 5 || tmpMonTypeTim == 10)) || (weekdayIndex == 3 && (tmpMonTypeTim == 14 || tmpMonTypeTim == 4 || tmpMonTypeTim == 9)) || (weekdayIndex == 4 && (tmpMonTypeTim == 1 || tmpMonTypeTim == 6 || tmpMonTypeTim == 11)) || (weekdayIndex == 5 && (tmpMonTypeTim == 2 || tmpMonTypeTim == 7 || tmpMonTypeTim == 12)) || (weekdayIndex == 6 && (tmpMonTypeTim == 14 || tmpMonTypeTim == 4 || tmpMonTypeTim == 9)))
              {
                // The window starts where the first band ends and ends where the band at nextSunRiseDay
                // begins, searching from that start. Neither end is capped at nextSunRiseDay.
                tmpSunStatus = CalculateTransit(nums, (tmpMonTypeTim + 1 + tmpSunTypeTim * 15) * 12, 3, 1);
                tmpTrans = CalculateTransit(tmpSunStatus, (tmpMonAstr + tmpY * 15) * 12, 3, 1);
              }
              else
              {
                // No window today: both are zeroed so nothing is recorded.
                tmpTrans = 0;
                tmpSunStatus = 0;
              }
            }
            else
            {
              tmpTrans = 0;
              tmpSunStatus = 0;
            }
          }

          // Digits receives nums by reference, so nums can change here. The hour conversions below
          // use nums as this call leaves it, so they must come after it.
          rCountryLat = ToLocalHours(ref nums);
          // A start and an end are stored as separate entries under consecutive keys. The start
          // goes to pYStart and pYStartDay, the end to pYEnding and pYEndingDay, and pDayArr gets
          // piday for both. Any key therefore appears in only one of pYStart and pYEnding.
          if (tmpSunStatus > 0)
          {
            pDayArrLocal.Add(tmpC, piday);
            // The offset from nums is multiplied by 24, turning days into hours, and then shifted
            // by rCountryLat. An offset of 0.25 gives 6 plus rCountryLat.
            tmpSunStatus = (tmpSunStatus - nums) * 24 + rCountryLat;
            pYStartLocal.Add(tmpC, tmpSunStatus);
            pYStartDayLocal.Add(tmpC, weekdayIndex);
            // Incrementing after every Add keeps keys unique; Hashtable.Add throws on a repeated
            // key.
            tmpC++;
          }
          if (tmpTrans > 0)
          {
            pDayArrLocal.Add(tmpC, piday);
            tmpTrans = (tmpTrans - nums) * 24 + rCountryLat;
            pYEndingLocal.Add(tmpC, tmpTrans);
            pYEndingDayLocal.Add(tmpC, weekdayIndex);
            tmpC++;
          }

          // piday moves one date forward; it is the value stored in pDayArr for the next day's
          // entries.
          piday = ppp.AddDaystoDate(piday, 1);
          searchDay = nextSunRiseDay;
          weekdayIndex = ( short ) ((weekdayIndex + 1) % 7);
        }
      }
      catch (Exception ex)
      {
        throw;
      }
      // Returns the next free key. Entries use keys 2 up to the result minus 1, so 2 means nothing
      // was recorded and the entry count is the result minus 2.
      return tmpC;
    }
    /// <summary>
    /// Uses the same walk and window logic as CallAmritYogaReport with a different table: weekdayIndex 0 or
    /// 2 with bands 2, 7, 12; weekdayIndex 1 or 5 with 0, 5, 10; weekdayIndex 3 with 1, 6, 11; weekdayIndex 4 with 4, 9, 14;
    /// and weekdayIndex 6 with 3, 8, 13. Like that method, the range ends one day before the date AddMonths
    /// reaches.
    /// </summary>
    public int CallSiddhiYogaReport(DtType piday, int AddMonths, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
    {
      System.DateTime ToDt;
      System.DateTime FromDt;
      TimeSpan TotalDays;
      int NoOfDays;
      Astronomy ppp = new Astronomy();
      int Days;
      TmType jtm = new TmType();
      double curjd, nums;
      // All five tables are assigned before the try block, so the caller always receives them,
      // empty when no day matches.
      var pDayArrLocal = new Hashtable(); pDayArr = pDayArrLocal;
      var pYStartLocal = new Hashtable(); pYStart = pYStartLocal;
      Hashtable pYEndingLocal; pYEnding = pYEndingLocal = new Hashtable();
      var pYStartDayLocal = new Hashtable(); pYStartDay = pYStartDayLocal;
      var pYEndingDayLocal = new Hashtable(); pYEndingDay = pYEndingDayLocal;
      double rCountryLat = default( double );
      short tmpSunTypeTim, tmpMonTypeTim, tmpMonAstr, tmpY;
      // Keys start at 2 and rise by one per recorded start or end, shared across all five tables.
      int tmpC = 2;
      double tmpM = default( double );
      double tmpTrans = default( double );
      double tmpSunStatus = default( double );
      try
      {
        ToDt = new System.DateTime(piday.Year, piday.Month, piday.Day);    // From
        FromDt = ToDt.AddMonths(AddMonths); // to Given months
        // Starting on the 1st of a 31-day month with AddMonths = 1 gives 31 days; AddMonths = 0
        // gives none.
        FromDt = FromDt.AddDays(-1);
        TotalDays = FromDt.Subtract(ToDt);
        NoOfDays = TotalDays.Days + 1;

        // Changes shared static settings that remain in force after the call.
        GlobalFunction.ActiveSet.OptSunRise = false;
        GlobalFunction.Lmt1 = 10964;
        jtm.Hour = 12;
        jtm.Minute = 0;
        jtm.Second = 0;
        for (Days = 0; Days < NoOfDays; Days++)
        {
          curjd = ppp.Days(piday, jtm);
          searchDay = ppp.SunRise(curjd);
          nums = searchDay;
          // weekdayIndex is the whole part of the searchDay-based value reduced modulo 7, so it is 0 to 6 for
          // each day.
          weekdayIndex = ( short ) Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360.0 - 1, 7);
          nextSunRiseDay = ppp.SunRise(searchDay + 1.5);
          SunDeg = ppp.CalcDegreePanchang(1, searchDay);
          MonDeg = ppp.CalcDegreePanchang(2, searchDay);

          tmpTrans = 0;
          tmpSunStatus = 0;
          // Band number 0 to 29 from the 12-degree split, then half and position 0 to 14; for 100
          // degrees, band 8 gives half 0 and position 8.
          tmpMonTypeTim = ( short ) Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 12.0);
          tmpSunTypeTim = ( short ) (tmpMonTypeTim / 15);
          tmpMonTypeTim = ( short ) (tmpMonTypeTim % 15);
          // Matching band at searchDay: the window opens at nums and closes at the band's upper edge or
          // at nextSunRiseDay, whichever comes first.
          if (weekdayIndex == 0 && (tmpMonTypeTim == 2 || tmpMonTypeTim == 7 || tmpMonTypeTim == 12))
          {
            tmpSunStatus = nums;
            tmpM = CalculateTransit(tmpSunStatus, (tmpMonTypeTim + 1 + tmpSunTypeTim * 15) * 12, 3, 1);
            if (tmpM > nextSunRiseDay)
            {
              tmpTrans = nextSunRiseDay;
            }
            else
            {
              tmpTrans = tmpM;
            }
          }
          else if (weekdayIndex == 1 && (tmpMonTypeTim == 0 || tmpMonTypeTim == 5 || tmpMonTypeTim == 10))
          {
            tmpSunStatus = nums;
            tmpM = CalculateTransit(tmpSunStatus, (tmpMonTypeTim + 1 + tmpSunTypeTim * 15) * 12, 3, 1);
            if (tmpM > nextSunRiseDay)
            {
              tmpTrans = nextSunRiseDay;
            }
            else
            {
              tmpTrans = tmpM;
            }
          }
          else if (weekdayIndex == 2 && (tmpMonTypeTim == 2 || tmpMonTypeTim == 7 || tmpMonTypeTim == 12))
          {
            tmpSunStatus = nums;
            tmpM = CalculateTransit(tmpSunStatus, (tmpMonTypeTim + 1 + tmpSunTypeTim * 15) * 12, 3, 1);
            if (tmpM > nextSunRiseDay)
            {
              tmpTrans = nextSunRiseDay;
            }
            else
            {
              tmpTrans = tmpM;
            }
          }
          else if (weekdayIndex == 3 && (tmpMonTypeTim == 1 || tmpMonTypeTim == 6 || tmpMonTypeTim == 11))
          {
            tmpSunStatus = nums;
            tmpM = CalculateTransit(tmpSunStatus, (tmpMonTypeTim + 1 + tmpSunTypeTim * 15) * 12, 3, 1);
            if (tmpM > nextSunRiseDay)
            {
              tmpTrans = nextSunRiseDay;
            }
            else
            {
              tmpTrans = tmpM;
            }
          }
          else if (weekdayIndex == 4 && (tmpMonTypeTim == 4 || tmpMonTypeTim == 9 || tmpMonTypeTim == 14))
          {
            tmpSunStatus = nums;
            tmpM = CalculateTransit(tmpSunStatus, (tmpMonTypeTim + 1 + tmpSunTypeTim * 15) * 12, 3, 1);
            if (tmpM > nextSunRiseDay)
            {
              tmpTrans = nextSunRiseDay;
            }
            else
            {
              tmpTrans = tmpM;
            }
          }
          else if (weekdayIndex == 5 && (tmpMonTypeTim == 0 || tmpMonTypeTim == 5 || tmpMonTypeTim == 10))
          {
            tmpSunStatus = nums;
            tmpM = CalculateTransit(tmpSunStatus, (tmpMonTypeTim + 1 + tmpSunTypeTim * 15) * 12, 3, 1);
            if (tmpM > nextSunRiseDay)
            {
              tmpTrans = nextSunRiseDay;
            }
            else
            {
              tmpTrans = tmpM;
            }
          }
          else if (weekdayIndex == 6 && (tmpMonTypeTim == 3 || tmpMonTypeTim == 8 || tmpMonTypeTim == 13))
          {
            tmpSunStatus = nums;
            tmpM = CalculateTransit(tmpSunStatus, (tmpMonTypeTim + 1 + tmpSunTypeTim * 15) * 12, 3, 1);
            if (tmpM > nextSunRiseDay)
            {
              tmpTrans = nextSunRiseDay;
            }
            else
            {
              tmpTrans = tmpM;
            }
          }
          else
          {
            // Angles are re-read at nextSunRiseDay only when the band at searchDay did not match.
            SunDeg = ppp.CalcDegreePanchang(1, nextSunRiseDay);
            MonDeg = ppp.CalcDegreePanchang(2, nextSunRiseDay);
            tmpMonAstr = ( short ) Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 12.0);
            tmpY = ( short ) (tmpMonAstr / 15);
            tmpMonAstr = ( short ) (tmpMonAstr % 15);

            // Matching band at nextSunRiseDay: start at that band's lower edge if the crossing is positive,
            // and end at nextSunRiseDay.
            if (weekdayIndex == 0 && (tmpMonAstr == 2 || tmpMonAstr == 7 || tmpMonAstr == 12))
            {
              tmpM = CalculateTransit(nums, (tmpMonAstr + tmpY * 15) * 12, 3, 1);
              if (tmpSunStatus < tmpM)
              {
                tmpSunStatus = tmpM;
              }
              tmpTrans = nextSunRiseDay;
            }
            else if (weekdayIndex == 1 && (tmpMonAstr == 0 || tmpMonAstr == 5 || tmpMonAstr == 10))
            {
              tmpM = CalculateTransit(nums, (tmpMonAstr + tmpY * 15) * 12, 3, 1);
              if (tmpSunStatus < tmpM)
              {
                tmpSunStatus = tmpM;
              }
              tmpTrans = nextSunRiseDay;
            }
            else if (weekdayIndex == 2 && (tmpMonAstr == 2 || tmpMonAstr == 7 || tmpMonAstr == 12))
            {
              tmpM = CalculateTransit(nums, (tmpMonAstr + tmpY * 15) * 12, 3, 1);
              if (tmpSunStatus < tmpM)
              {
                tmpSunStatus = tmpM;
              }
              tmpTrans = nextSunRiseDay;
            }
            else if (weekdayIndex == 3 && (tmpMonAstr == 1 || tmpMonAstr == 6 || tmpMonAstr == 11))
            {
              tmpM = CalculateTransit(nums, (tmpMonAstr + tmpY * 15) * 12, 3, 1);
              if (tmpSunStatus < tmpM)
              {
                tmpSunStatus = tmpM;
              }
              tmpTrans = nextSunRiseDay;
            }
            else if (weekdayIndex == 4 && (tmpMonAstr == 4 || tmpMonAstr == 9 || tmpMonAstr == 14))
            {
              tmpM = CalculateTransit(nums, (tmpMonAstr + tmpY * 15) * 12, 3, 1);
              if (tmpSunStatus < tmpM)
              {
                tmpSunStatus = tmpM;
              }
              tmpTrans = nextSunRiseDay;
            }
            else if (weekdayIndex == 5 && (tmpMonAstr == 0 || tmpMonAstr == 5 || tmpMonAstr == 10))
            {
              tmpM = CalculateTransit(nums, (tmpMonAstr + tmpY * 15) * 12, 3, 1);
              if (tmpSunStatus < tmpM)
              {
                tmpSunStatus = tmpM;
              }
              tmpTrans = nextSunRiseDay;
            }
            else if (weekdayIndex == 6 && (tmpMonAstr == 3 || tmpMonAstr == 8 || tmpMonAstr == 13))
            {
              tmpM = CalculateTransit(nums, (tmpMonAstr + tmpY * 15) * 12, 3, 1);
              if (tmpSunStatus < tmpM)
              {
                tmpSunStatus = tmpM;
              }
              tmpTrans = nextSunRiseDay;
            }
            else if ((tmpMonAstr - tmpMonTypeTim + 15) % 15 == 2)
            {

              // Each weekday's values here are one less than the values it matches, so this tests
              // the band lying wholly between searchDay and nextSunRiseDay. For example, weekdayIndex 3 with position 0 at
              // searchDay and 2 at nextSunRiseDay tests band 1.
              if ((weekdayIndex == 0 && (tmpMonTypeTim == 1 || tmpMonTypeTim == 6 || tmpMonTypeTim == 11)) || (weekdayIndex == 1 && (tmpMonTypeTim == 14 || tmpMonTypeTim == 4 || tmpMonTypeTim == 9)) || (weekdayIndex == 2 && (tmpMonTypeTim == 1 || tmpMonTypeTim == 6 || tmpMonTypeTim == 11)) || (weekdayIndex == 3 && (tmpMonTypeTim == 0 || tmpMonTypeTim == 5 || tmpMonTypeTim == 10)) || (weekdayIndex == 4 && (tmpMonTypeTim == 3 || tmpMonTypeTim == 8 || tmpMonTypeTim == 13)) || (weekdayIndex == 5 && (tmpMonTypeTim == 14 || tmpMonTypeTim == 4 || tmpMonTypeTim == 9)) || (weekdayIndex == 6 && (tmpMonTypeTim == 2 || tmpMonTypeTim == 7 || tmpMonTypeTim == 12)))
              {
                // The start is the first band's upper edge; the end is the lower edge of the band
                // at nextSunRiseDay, searched from that start.
                tmpSunStatus = CalculateTransit(nums, (tmpMonTypeTim + 1 + tmpSunTypeTim * 15) * 12, 3, 1);
                tmpTrans = CalculateTransit(tmpSunStatus, (tmpMonAstr + tmpY * 15) * 12, 3, 1);
              }
              else
              {
                tmpTrans = 0;
                tmpSunStatus = 0;
              }
            }
            else
            {
              tmpTrans = 0;
              tmpSunStatus = 0;
            }
          }

          // nums may be changed through the reference here, and both conversions below depend on
          // its new value.
          rCountryLat = ToLocalHours(ref nums);
          if (tmpSunStatus > 0)
          {
            // Start and end each take their own key, with piday stored in pDayArr under both.
            pDayArrLocal.Add(tmpC, piday);
            // Offset from nums times 24 gives hours, then rCountryLat is added.
            tmpSunStatus = (tmpSunStatus - nums) * 24 + rCountryLat;
            pYStartLocal.Add(tmpC, tmpSunStatus);
            pYStartDayLocal.Add(tmpC, weekdayIndex);
            tmpC++;
          }
          if (tmpTrans > 0)
          {
            pDayArrLocal.Add(tmpC, piday);
            tmpTrans = (tmpTrans - nums) * 24 + rCountryLat;
            pYEndingLocal.Add(tmpC, tmpTrans);
            pYEndingDayLocal.Add(tmpC, weekdayIndex);
            tmpC++;
          }

          piday = ppp.AddDaystoDate(piday, 1);
          searchDay = nextSunRiseDay;
          weekdayIndex = ( short ) ((weekdayIndex + 1) % 7);
        }
      }
      catch (Exception ex)
      {
        throw;
      }
      // Next free key; the number of entries is this value minus 2.
      return tmpC;
    }
    /// <summary>
    /// Only days with weekdayIndex 2 or 6 are examined, and both accept bands 3, 8 and 13; other days record
    /// nothing and skip all the angle work. Unlike the first two methods, the range is not
    /// shortened by a day, so it includes the date AddMonths reaches.
    /// </summary>
    public int CallRajPradYogaReport(DtType piday, int AddMonths, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
    {
      System.DateTime ToDt, FromDt;
      TimeSpan TotalDays;
      int NoOfDays;
      Astronomy ppp = new Astronomy();
      int Days;
      TmType jtm = new TmType();
      double curjd, nums;
      var pDayArrLocal = new Hashtable(); pDayArr = pDayArrLocal;
      var pYStartLocal = new Hashtable(); pYStart = pYStartLocal;
      Hashtable pYEndingLocal; pYEnding = pYEndingLocal = new Hashtable();
      var pYStartDayLocal = new Hashtable(); pYStartDay = pYStartDayLocal;
      var pYEndingDayLocal = new Hashtable(); pYEndingDay = pYEndingDayLocal;
      double rCountryLat = default( double );
      // tmpSunTypeTim and tmpMonTypeTim get initial values at declaration, unlike the other
      // methods.
      short tmpSunTypeTim = default( short ), tmpMonTypeTim = default( short ), tmpMonAstr, tmpY;
      int tmpC = 2;
      double tmpM = default( double );
      double tmpTrans = default( double );
      double tmpSunStatus = default( double );
      try
      {
        ToDt = new System.DateTime(piday.Year, piday.Month, piday.Day);    // From
        FromDt = ToDt.AddMonths(AddMonths); // to Given months
        // With no one-day step back, starting on the 1st of a 31-day month with AddMonths = 1
        // gives a span of 31 days and NoOfDays 32; AddMonths = 0 gives one day.
        TotalDays = FromDt.Subtract(ToDt);
        NoOfDays = TotalDays.Days + 1;

        // Shared static settings, left changed after the call.
        GlobalFunction.ActiveSet.OptSunRise = false;
        GlobalFunction.Lmt1 = 10964;
        jtm.Hour = 12;
        jtm.Minute = 0;
        jtm.Second = 0;
        for (Days = 0; Days < NoOfDays; Days++)
        {
          curjd = ppp.Days(piday, jtm);
          searchDay = ppp.SunRise(curjd);
          nums = searchDay;
          // weekdayIndex decides below whether the day is examined at all.
          weekdayIndex = ( short ) Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360.0 - 1, 7);

          // For weekdayIndex values other than 2 and 6 there is no matching case, so nextSunRiseDay, SunDeg and MonDeg
          // are not recomputed on those days and no entries are added.
          switch (weekdayIndex)
          {
            case 6:
            case 2:
              {
                nextSunRiseDay = ppp.SunRise(searchDay + 1.5);
                SunDeg = ppp.CalcDegreePanchang(1, searchDay);
                MonDeg = ppp.CalcDegreePanchang(2, searchDay);

                tmpTrans = 0;
                tmpSunStatus = 0;
                // Band number from the 12-degree split, then half and 0 to 14 position, exactly as
                // in the other reports.
                tmpMonTypeTim = ( short ) Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 12.0);
                tmpSunTypeTim = ( short ) (tmpMonTypeTim / 15);
                tmpMonTypeTim = ( short ) (tmpMonTypeTim % 15);
                switch (tmpMonTypeTim)
                {
                  // The band at searchDay matches: the window runs from nums to the band's upper edge,
                  // capped at nextSunRiseDay.
                  case 3:
                  case 8:
                  case 13:
                    {
                      tmpSunStatus = nums;
                      tmpM = CalculateTransit(tmpSunStatus, (tmpMonTypeTim + 1 + tmpSunTypeTim * 15) * 12, 3, 1);
                      if (tmpM > nextSunRiseDay)
                      {
                        tmpTrans = nextSunRiseDay;
                      }
                      else
                      {
                        tmpTrans = tmpM;
                      }

                      break;
                    }

                  default:
                    {
                      // No match at searchDay; the angles are re-read at nextSunRiseDay.
                      SunDeg = ppp.CalcDegreePanchang(1, nextSunRiseDay);
                      MonDeg = ppp.CalcDegreePanchang(2, nextSunRiseDay);
                      tmpMonAstr = ( short ) Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 12.0);
                      tmpY = ( short ) (tmpMonAstr / 15);
                      tmpMonAstr = ( short ) (tmpMonAstr % 15);

                      switch (tmpMonAstr)
                      {
                        // The band at nextSunRiseDay matches: the start is its lower edge when that crossing
                        // is positive, and the end is nextSunRiseDay.
                        case 3:
                        case 8:
                        case 13:
                          {
                            tmpM = CalculateTransit(nums, (tmpMonAstr + tmpY * 15) * 12, 3, 1);
                            if (tmpSunStatus < tmpM)
                            {
                              tmpSunStatus = tmpM;
                            }
                            tmpTrans = nextSunRiseDay;
                            break;
                          }

                        default:
                          {
                            // Only the case where exactly one band lies between searchDay and nextSunRiseDay is
                            // handled further; any other gap records nothing.
                            if ((tmpMonAstr - tmpMonTypeTim == 2))
                            {
                              switch (tmpMonTypeTim)
                              {
                                // Positions 2, 7 and 12 at searchDay mean the in-between band is 3, 8 or
                                // 13, one of the matching ones.
                                case 2:
                                case 7:
                                case 12:
                                  {
                                    // The window runs from the first band's upper edge to the
                                    // lower edge of the band at nextSunRiseDay.
                                    tmpSunStatus = CalculateTransit(nums, (tmpMonTypeTim + 1 + tmpSunTypeTim * 15) * 12, 3, 1);
                                    tmpTrans = CalculateTransit(tmpSunStatus, (tmpMonAstr + tmpY * 15) * 12, 3, 1);
                                    break;
                                  }

                                default:
                                  {
                                    tmpTrans = 0;
                                    tmpSunStatus = 0;
                                    break;
                                  }
                              }
                            }
                            else
                            {
                              tmpTrans = 0;
                              tmpSunStatus = 0;
                            }

                            break;
                          }
                      }

                      break;
                    }
                }

                // This block is inside the case, so Digits and the table writes run only on days
                // with weekdayIndex 2 or 6.
                rCountryLat = ToLocalHours(ref nums);
                if (tmpSunStatus > 0)
                {
                  // A start and an end take consecutive keys; pDayArr holds piday under both.
                  pDayArrLocal.Add(tmpC, piday);
                  // Days after nums times 24 give hours, plus rCountryLat.
                  tmpSunStatus = (tmpSunStatus - nums) * 24 + rCountryLat;
                  pYStartLocal.Add(tmpC, tmpSunStatus);
                  pYStartDayLocal.Add(tmpC, weekdayIndex);
                  tmpC++;
                }
                if (tmpTrans > 0)
                {
                  pDayArrLocal.Add(tmpC, piday);
                  tmpTrans = (tmpTrans - nums) * 24 + rCountryLat;
                  pYEndingLocal.Add(tmpC, tmpTrans);
                  pYEndingDayLocal.Add(tmpC, weekdayIndex);
                  tmpC++;
                }

                break;
              }
          }

          // piday advances on every day, examined or not.
          piday = ppp.AddDaystoDate(piday, 1);
          searchDay = nextSunRiseDay;
          weekdayIndex = ( short ) ((weekdayIndex + 1) % 7);
        }
      }
      catch (Exception ex)
      {
        throw;
      }
      // Next free key; 2 means no entries were added.
      return tmpC;
    }
    /// <summary>
    /// Uses the same walk and window logic as CallAmritYogaReport with this table: weekdayIndex 0 or 2 with
    /// bands 0, 5, 10; weekdayIndex 1 or 5 with 1, 6, 11; weekdayIndex 3 with 2, 7, 12; weekdayIndex 4 with 3, 8, 13; and weekdayIndex
    /// 6 with 4, 9, 14. Like CallRajPradYogaReport, the range includes the date AddMonths reaches.
    /// </summary>
    public int CallMrityuYogaReport(DtType piday, int AddMonths, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
    {
      System.DateTime ToDt, FromDt;
      TimeSpan TotalDays;
      int NoOfDays;
      Astronomy ppp = new Astronomy();
      int Days;
      TmType jtm = new TmType();
      double curjd, nums;
      var pDayArrLocal = new Hashtable(); pDayArr = pDayArrLocal;
      var pYStartLocal = new Hashtable(); pYStart = pYStartLocal;
      Hashtable pYEndingLocal; pYEnding = pYEndingLocal = new Hashtable();
      var pYStartDayLocal = new Hashtable(); pYStartDay = pYStartDayLocal;
      var pYEndingDayLocal = new Hashtable(); pYEndingDay = pYEndingDayLocal;
      double rCountryLat = default( double );
      short tmpSunTypeTim, tmpMonTypeTim, tmpMonAstr, tmpY;
      // Shared key counter for the five tables, starting at 2.
      int tmpC = 2;
      double tmpM = default( double );
      double tmpTrans = default( double );
      double tmpSunStatus = default( double );
      try
      {
        ToDt = new System.DateTime(piday.Year, piday.Month, piday.Day);    // From
        FromDt = ToDt.AddMonths(AddMonths); // to Given months
        // No one-day step back, so AddMonths = 0 still covers the start day.
        TotalDays = FromDt.Subtract(ToDt);
        NoOfDays = TotalDays.Days + 1;

        // Static settings changed here stay changed after the method returns.
        GlobalFunction.ActiveSet.OptSunRise = false;
        GlobalFunction.Lmt1 = 10964;
        jtm.Hour = 12;
        jtm.Minute = 0;
        jtm.Second = 0;
        for (Days = 0; Days < NoOfDays; Days++)
        {
          curjd = ppp.Days(piday, jtm);
          searchDay = ppp.SunRise(curjd);
          nums = searchDay;
          weekdayIndex = ( short ) Astronomy.Modulo(searchDay + GlobalFunction.ActiveSet.dZone / 360.0 - 1, 7);
          nextSunRiseDay = ppp.SunRise(searchDay + 1.5);
          SunDeg = ppp.CalcDegreePanchang(1, searchDay);
          MonDeg = ppp.CalcDegreePanchang(2, searchDay);

          tmpTrans = 0;
          tmpSunStatus = 0;
          // The 0 to 29 band number is split into half and position; band 22 gives half 1 and
          // position 7.
          tmpMonTypeTim = ( short ) Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 12.0);
          tmpSunTypeTim = ( short ) (tmpMonTypeTim / 15);
          tmpMonTypeTim = ( short ) (tmpMonTypeTim % 15);
          // Band at searchDay matches: the window opens at nums, and its end is the band's upper edge or
          // nextSunRiseDay, whichever is earlier.
          if (weekdayIndex == 0 && (tmpMonTypeTim == 0 || tmpMonTypeTim == 5 || tmpMonTypeTim == 10))
          {
            tmpSunStatus = nums;
            tmpM = CalculateTransit(tmpSunStatus, (tmpMonTypeTim + 1 + tmpSunTypeTim * 15) * 12, 3, 1);
            if (tmpM > nextSunRiseDay)
            {
              tmpTrans = nextSunRiseDay;
            }
            else
            {
              tmpTrans = tmpM;
            }
          }
          else if (weekdayIndex == 1 && (tmpMonTypeTim == 1 || tmpMonTypeTim == 6 || tmpMonTypeTim == 11))
          {
            tmpSunStatus = nums;
            tmpM = CalculateTransit(tmpSunStatus, (tmpMonTypeTim + 1 + tmpSunTypeTim * 15) * 12, 3, 1);
            if (tmpM > nextSunRiseDay)
            {
              tmpTrans = nextSunRiseDay;
            }
            else
            {
              tmpTrans = tmpM;
            }
          }
          else if (weekdayIndex == 2 && (tmpMonTypeTim == 0 || tmpMonTypeTim == 5 || tmpMonTypeTim == 10))
          {
            tmpSunStatus = nums;
            tmpM = CalculateTransit(tmpSunStatus, (tmpMonTypeTim + 1 + tmpSunTypeTim * 15) * 12, 3, 1);
            if (tmpM > nextSunRiseDay)
            {
              tmpTrans = nextSunRiseDay;
            }
            else
            {
              tmpTrans = tmpM;
            }
          }
          else if (weekdayIndex == 3 && (tmpMonTypeTim == 2 || tmpMonTypeTim == 7 || tmpMonTypeTim == 12))
          {
            tmpSunStatus = nums;
            tmpM = CalculateTransit(tmpSunStatus, (tmpMonTypeTim + 1 + tmpSunTypeTim * 15) * 12, 3, 1);
            if (tmpM > nextSunRiseDay)
            {
              tmpTrans = nextSunRiseDay;
            }
            else
            {
              tmpTrans = tmpM;
            }
          }
          else if (weekdayIndex == 4 && (tmpMonTypeTim == 3 || tmpMonTypeTim == 8 || tmpMonTypeTim == 13))
          {
            tmpSunStatus = nums;
            tmpM = CalculateTransit(tmpSunStatus, (tmpMonTypeTim + 1 + tmpSunTypeTim * 15) * 12, 3, 1);
            if (tmpM > nextSunRiseDay)
            {
              tmpTrans = nextSunRiseDay;
            }
            else
            {
              tmpTrans = tmpM;
            }
          }
          else if (weekdayIndex == 5 && (tmpMonTypeTim == 1 || tmpMonTypeTim == 6 || tmpMonTypeTim == 11))
          {
            tmpSunStatus = nums;
            tmpM = CalculateTransit(tmpSunStatus, (tmpMonTypeTim + 1 + tmpSunTypeTim * 15) * 12, 3, 1);
            if (tmpM > nextSunRiseDay)
            {
              tmpTrans = nextSunRiseDay;
            }
            else
            {
              tmpTrans = tmpM;
            }
          }
          else if (weekdayIndex == 6 && (tmpMonTypeTim == 4 || tmpMonTypeTim == 9 || tmpMonTypeTim == 14))
          {
            tmpSunStatus = nums;
            tmpM = CalculateTransit(tmpSunStatus, (tmpMonTypeTim + 1 + tmpSunTypeTim * 15) * 12, 3, 1);
            if (tmpM > nextSunRiseDay)
            {
              tmpTrans = nextSunRiseDay;
            }
            else
            {
              tmpTrans = tmpM;
            }
          }
          else
          {
            // Reached only without a match at searchDay; the angles are re-read at nextSunRiseDay.
            SunDeg = ppp.CalcDegreePanchang(1, nextSunRiseDay);
            MonDeg = ppp.CalcDegreePanchang(2, nextSunRiseDay);
            tmpMonAstr = ( short ) Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 12.0);
            tmpY = ( short ) (tmpMonAstr / 15);
            tmpMonAstr = ( short ) (tmpMonAstr % 15);

            // Band at nextSunRiseDay matches: the window runs from that band's lower edge, if positive, to
            // nextSunRiseDay.
            if (weekdayIndex == 0 && (tmpMonAstr == 0 || tmpMonAstr == 5 || tmpMonAstr == 10))
            {
              tmpM = CalculateTransit(nums, (tmpMonAstr + tmpY * 15) * 12, 3, 1);
              if (tmpSunStatus < tmpM)
              {
                tmpSunStatus = tmpM;
              }
              tmpTrans = nextSunRiseDay;
            }
            else if (weekdayIndex == 1 && (tmpMonAstr == 1 || tmpMonAstr == 6 || tmpMonAstr == 11))
            {
              tmpM = CalculateTransit(nums, (tmpMonAstr + tmpY * 15) * 12, 3, 1);
              if (tmpSunStatus < tmpM)
              {
                tmpSunStatus = tmpM;
              }
              tmpTrans = nextSunRiseDay;
            }
            else if (weekdayIndex == 2 && (tmpMonAstr == 0 || tmpMonAstr == 5 || tmpMonAstr == 10))
            {
              tmpM = CalculateTransit(nums, (tmpMonAstr + tmpY * 15) * 12, 3, 1);
              if (tmpSunStatus < tmpM)
              {
                tmpSunStatus = tmpM;
              }
              tmpTrans = nextSunRiseDay;
            }
            else if (weekdayIndex == 3 && (tmpMonAstr == 2 || tmpMonAstr == 7 || tmpMonAstr == 12))
            {
              tmpM = CalculateTransit(nums, (tmpMonAstr + tmpY * 15) * 12, 3, 1);
              if (tmpSunStatus < tmpM)
              {
                tmpSunStatus = tmpM;
              }
              tmpTrans = nextSunRiseDay;
            }
            else if (weekdayIndex == 4 && (tmpMonAstr == 3 || tmpMonAstr == 8 || tmpMonAstr == 13))
            {
              tmpM = CalculateTransit(nums, (tmpMonAstr + tmpY * 15) * 12, 3, 1);
              if (tmpSunStatus < tmpM)
              {
                tmpSunStatus = tmpM;
              }
              tmpTrans = nextSunRiseDay;
            }
            else if (weekdayIndex == 5 && (tmpMonAstr == 1 || tmpMonAstr == 6 || tmpMonAstr == 11))
            {
              tmpM = CalculateTransit(nums, (tmpMonAstr + tmpY * 15) * 12, 3, 1);
              if (tmpSunStatus < tmpM)
              {
                tmpSunStatus = tmpM;
              }
              tmpTrans = nextSunRiseDay;
            }
            else if (weekdayIndex == 6 && (tmpMonAstr == 4 || tmpMonAstr == 9 || tmpMonAstr == 14))
            {
              tmpM = CalculateTransit(nums, (tmpMonAstr + tmpY * 15) * 12, 3, 1);
              if (tmpSunStatus < tmpM)
              {
                tmpSunStatus = tmpM;
              }
              tmpTrans = nextSunRiseDay;
            }
            else if ((tmpMonAstr - tmpMonTypeTim + 15) % 15 == 2)
            {

              // The listed values are one below each weekday's matching values, so this checks the
              // band lying fully between searchDay and nextSunRiseDay. For example, weekdayIndex 4 with position 2 at searchDay
              // and 4 at nextSunRiseDay tests band 3.
              if ((weekdayIndex == 0 && (tmpMonTypeTim == 14 || tmpMonTypeTim == 4 || tmpMonTypeTim == 9)) || (weekdayIndex == 1 && (tmpMonTypeTim == 0 || tmpMonTypeTim == 5 || tmpMonTypeTim == 10)) || (weekdayIndex == 2 && (tmpMonTypeTim == 14 || tmpMonTypeTim == 4 || tmpMonTypeTim == 9)) || (weekdayIndex == 3 && (tmpMonTypeTim == 1 || tmpMonTypeTim == 6 || tmpMonTypeTim == 11)) || (weekdayIndex == 4 && (tmpMonTypeTim == 2 || tmpMonTypeTim == 7 || tmpMonTypeTim == 12)) || (weekdayIndex == 5 && (tmpMonTypeTim == 0 || tmpMonTypeTim == 5 || tmpMonTypeTim == 10)) || (weekdayIndex == 6 && (tmpMonTypeTim == 3 || tmpMonTypeTim == 8 || tmpMonTypeTim == 13)))
              {
                // The start is where the first band ends, and the end is where the band at nextSunRiseDay
                // begins, found from that start.
                tmpSunStatus = CalculateTransit(nums, (tmpMonTypeTim + 1 + tmpSunTypeTim * 15) * 12, 3, 1);
                tmpTrans = CalculateTransit(tmpSunStatus, (tmpMonAstr + tmpY * 15) * 12, 3, 1);
              }
              else
              {
                tmpTrans = 0;
                tmpSunStatus = 0;
              }
            }
            else
            {
              tmpTrans = 0;
              tmpSunStatus = 0;
            }
          }

          // Must run before the conversions, which use nums as this by-reference call leaves it.
          rCountryLat = ToLocalHours(ref nums);
          if (tmpSunStatus > 0)
          {
            // Start and end entries get consecutive keys, each tagged with piday and weekdayIndex.
            pDayArrLocal.Add(tmpC, piday);
            tmpSunStatus = (tmpSunStatus - nums) * 24 + rCountryLat;
            pYStartLocal.Add(tmpC, tmpSunStatus);
            pYStartDayLocal.Add(tmpC, weekdayIndex);
            tmpC++;
          }
          if (tmpTrans > 0)
          {
            pDayArrLocal.Add(tmpC, piday);
            tmpTrans = (tmpTrans - nums) * 24 + rCountryLat;
            pYEndingLocal.Add(tmpC, tmpTrans);
            pYEndingDayLocal.Add(tmpC, weekdayIndex);
            tmpC++;
          }

          piday = ppp.AddDaystoDate(piday, 1);
          searchDay = nextSunRiseDay;
          weekdayIndex = ( short ) ((weekdayIndex + 1) % 7);
        }
      }
      catch (Exception ex)
      {
        throw;
      }

      // Next free key; entries occupy keys 2 through this value minus 1.
      return tmpC;
    }
  }
}
