/*
 * Scans a range of calendar days and, for each day from sunrise to the next sunrise, finds the
 * stretches in which the Moon's nakshatra band meets a weekday-dependent rule. The band is one of
 * 27 slices of 40/3 degrees of Moon longitude, numbered 0 to 26, and two of the reports also apply
 * a tithi rule on the Moon–Sun angle. Every method first writes the same global sunrise settings,
 * then walks day by day through the Astronomy helper and CalculateTransit. Class fields such as
 * searchDay, nextSunRiseDay, weekdayIndex, MonDeg and SunDeg serve as scratch state, so two calls
 * must not run at the same time on one instance. Results go into five hashtables under one running
 * integer key: pDayArr holds the date for every key, while each key also lands either in pYStart
 * and pYStartDay or in pYEnding and pYEndingDay.
 */
using System;
using System.Collections;
using System.Web;
using System.Management;
using System.Data.SqlClient;

namespace DallaRa
{
    public partial class Panchang
    {
        /// <summary>
        /// Looks for the window in which the weekday's paired band rules: index 0 with band 12, 1
        /// with 4, 2 with 0, 3 with 16, 4 with 7, 5 with 26 and 6 with 3. There are three cases. If
        /// the band rules at sunrise, the window runs from sunrise to the band's end. If it rules
        /// at the next sunrise, the window runs from its start to that sunrise. If it lies wholly
        /// inside the day, the window is bounded by its two edges. Start and end times come back as
        /// local hours.
        /// </summary>
        public int CallAmritSiddhiYogaReport_FP(DtType pidayFrom, DtType pidayTo, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
        {
            Astronomy astro = new Astronomy();
            int dayIndex, nextNakshatra;
            TmType noon = new TmType();
            double julianDay, sunriseTime, transit = 0;
            int count;
            double sunriseHour, yogaStart, yogaEnd;
            short nakshatra;
            pDayArr = new Hashtable();
            pYStart = new Hashtable();
            pYEnding = new Hashtable();
            pYStartDay = new Hashtable();
            pYEndingDay = new Hashtable();
            // Keys start at 2. An empty or reversed range therefore returns 2, and otherwise the
            // stored keys run from 2 up to the returned value minus one.
            count = 2;
            sunriseHour = 0;
            yogaStart = 0;
            yogaEnd = 0;
            try
            {
                DateTime fromDate = new DateTime(pidayFrom.Year, pidayFrom.Month, pidayFrom.Day);
                DateTime toDate = new DateTime(pidayTo.Year, pidayTo.Month, pidayTo.Day);
                TimeSpan span = toDate.Subtract(fromDate);
                // Both ends of the range are included: three consecutive dates give span.Days 2
                // and dayCount 3. If pidayTo is earlier than pidayFrom, dayCount is zero or less
                // and the loop body never runs.
                int dayCount = span.Days + 1;
                // These global settings are written before the first SunRise call in the loop.
                // Nothing here restores them afterwards, so later callers see the changed values.
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964;
                noon.Hour = 12;
                noon.Minute = 0;
                noon.Second = 0;
                for (dayIndex = 0; dayIndex < dayCount; dayIndex++)
                {
                    // The date at 12:00:00 local time is turned into a day number that serves as
                    // the starting point for SunRise. Its result is the sunrise day number held in
                    // both searchDay and sunriseTime.
                    julianDay = astro.Days(pidayFrom, noon);
                    searchDay = astro.SunRise(julianDay);
                    sunriseTime = searchDay;
                    // The weekday index is the sunrise day number, shifted by dZone/360 and by
                    // minus one, reduced modulo 7 and truncated to a whole value from 0 to 6.
                    weekdayIndex = (short)Astronomy.Modulo((searchDay + GlobalFunction.ActiveSet.dZone / 360) - 1, 7);


                    // The sunrise found from 1.5 days past today's sunrise is taken as the end of
                    // today's window. Every window below is compared with it or capped by it.
                    nextSunRiseDay = astro.SunRise(searchDay + 1.5d);
                    MonDeg = astro.CalcDegreePanchang(2, searchDay);
                    // Multiplying the longitude by 3/40 divides it into 40/3-degree bands. For
                    // example, a Moon longitude of 100 degrees gives 7.5, and the floor makes it
                    // band 7.
                    nakshatra = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360d) * 3d / 40d);
                    yogaEnd = 0;
                    yogaStart = 0;
                    if ((weekdayIndex == 0 && nakshatra == 12) || (weekdayIndex == 1 && nakshatra == 4) || (weekdayIndex == 2 && nakshatra == 0) || (weekdayIndex == 3 && nakshatra == 16) || (weekdayIndex == 4 && nakshatra == 7) || (weekdayIndex == 5 && nakshatra == 26) || (weekdayIndex == 6 && nakshatra == 3))
                    {
                        yogaStart = sunriseTime;
                        // CalculateTransit, started at sunrise with kind 2, returns the day number
                        // at which the angle reaches (nakshatra+1)*40/3, the upper edge of the
                        // current band. For band 12 that edge is 173.33 degrees. The result is
                        // then capped at the next sunrise so the window never leaves the day.
                        transit = CalculateTransit(sunriseTime, (nakshatra + 1) * 40f / 3f, 2, 1);
                        if (transit > nextSunRiseDay) yogaEnd = nextSunRiseDay;
                        else yogaEnd = transit;
                    }
                    else
                    {
                        // The target did not rule at sunrise, so the band is read again at the
                        // next sunrise. MonDeg is overwritten with that later position.
                        MonDeg = astro.CalcDegreePanchang(2, nextSunRiseDay);
                        nextNakshatra = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360d) * 3d / 40d);
                        if ((weekdayIndex == 0 && nextNakshatra == 12) || (weekdayIndex == 1 && nextNakshatra == 4) || (weekdayIndex == 2 && nextNakshatra == 0) || (weekdayIndex == 3 && nextNakshatra == 16) || (weekdayIndex == 4 && nextNakshatra == 7) || (weekdayIndex == 5 && nextNakshatra == 26) || (weekdayIndex == 6 && nextNakshatra == 3))
                        {
                            yogaEnd = nextSunRiseDay;
                            // Here the target rules at the next sunrise, so the window opens when
                            // the angle reaches the band's lower edge, nextNakshatra*40/3, and
                            // closes at the next sunrise.
                            transit = CalculateTransit(sunriseTime, nextNakshatra * 40f / 3f, 2, 1);
                            yogaStart = transit;
                        }
                        else if (((nextNakshatra - nakshatra + 27) % 27) == 2 && (((weekdayIndex == 0 && nextNakshatra == 13) || (weekdayIndex == 1 && nextNakshatra == 5) || (weekdayIndex == 2 && nextNakshatra == 1) || (weekdayIndex == 3 && nextNakshatra == 17) || (weekdayIndex == 4 && nextNakshatra == 8) || (weekdayIndex == 5 && nextNakshatra == 0) || (weekdayIndex == 6 && nextNakshatra == 4))))
                        {
                            // This branch is taken when the band moved exactly two places between
                            // the two sunrises and the later band is the one right after the
                            // weekday's target, so the target began and ended inside the day. For
                            // example, weekday 0 with band 11 at sunrise and 13 at the next
                            // sunrise puts band 12 between the crossings of 160 and 173.33
                            // degrees. The +27 before % 27 handles the wrap: going from 26 to 1
                            // gives (1-26+27)%27 = 2.
                            transit = CalculateTransit(sunriseTime, (nakshatra + 1) * 40f / 3f, 2, 1);
                            yogaStart = transit;

                            // nextNakshatra is already between 0 and 26, so % 27 leaves it as is.
                            // Its lower edge is the upper edge of the target band, which is where
                            // the window closes.
                            transit = CalculateTransit(sunriseTime, (nextNakshatra % 27) * 40f / 3f, 2, 1);
                            yogaEnd = transit;
                        }
                        else
                        {
                            yogaEnd = 0;
                            yogaStart = 0;
                        }
                    }

                    // ToLocalHours turns the sunrise into a local clock hour and takes sunriseTime
                    // by reference. The offsets below use whatever value sunriseTime holds after
                    // that call.
                    sunriseHour = ToLocalHours(ref sunriseTime);
                    if (yogaStart > 0)
                    {
                        // A start and an end take separate keys. A window found on one day
                        // therefore uses two consecutive keys, and both map to the same date in
                        // pDayArr.
                        pDayArr.Add(count, pidayFrom);
                        // A day-number instant becomes local hours as its offset from sunrise plus
                        // the sunrise hour. With sunriseHour 6.0 and a start a quarter day after
                        // sunrise, 0.25*24 + 6 gives 12.0. Nothing here wraps the result at 24.
                        yogaStart = ((yogaStart - sunriseTime) * 24) + sunriseHour;
                        pYStart.Add(count, yogaStart);
                        pYStartDay.Add(count, weekdayIndex);
                        count++;
                    }
                    if (yogaEnd > 0)
                    {
                        // The end gets its own key and goes only into pYEnding and pYEndingDay.
                        // This keeps a start and an end from sharing a key, which Hashtable.Add
                        // would reject.
                        pDayArr.Add(count, pidayFrom);
                        yogaEnd = ((yogaEnd - sunriseTime) * 24) + sunriseHour;
                        pYEnding.Add(count, yogaEnd);
                        pYEndingDay.Add(count, weekdayIndex);
                        count++;
                    }

                    // The date moves forward by one day. searchDay and weekdayIndex are recomputed
                    // from the new date at the top of the next pass.
                    pidayFrom = astro.AddDaystoDate(pidayFrom, 1);
                    searchDay = nextSunRiseDay;
                    weekdayIndex = (short)((weekdayIndex + 1) % 7);
                }
            }
            catch (Exception)
            {
            }
            // Any exception in the scan is caught and dropped. The caller then receives the
            // tables, and the counter, exactly as far as they had been filled.
            return count;
        }
        /// <summary>
        /// Runs the same sunrise-to-sunrise band search as the method above, but only on weekday
        /// indices 0, 2 and 6, with target bands 4, 13 and 22. It then narrows the window to the
        /// part where the tithi within its half is 1, 6 or 11. Days on other weekdays store nothing
        /// but still move the date forward.
        /// </summary>
        public int CallDwipushkarYogaReport_FP(DtType pidayFrom, DtType pidayTo, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
        {
            Astronomy astro = new Astronomy();
            int dayIndex;
            TmType noon = new TmType();
            double julianDay, sunriseTime, transit = 0;
            pDayArr = new Hashtable();
            pYStart = new Hashtable();
            pYEnding = new Hashtable();
            pYStartDay = new Hashtable();
            pYEndingDay = new Hashtable();
            short nakshatra, nextIndex, tithi, paksha;
            int count = 2;
            double yogaEnd = 0, yogaStart = 0, nextPaksha = 0;
            double sunriseHour = 0;
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964;
            noon.Hour = 12;
            noon.Minute = 0;
            noon.Second = 0;
            try
            {
                DateTime fromDate = new DateTime(pidayFrom.Year, pidayFrom.Month, pidayFrom.Day);
                DateTime toDate = new DateTime(pidayTo.Year, pidayTo.Month, pidayTo.Day);
                TimeSpan span = toDate.Subtract(fromDate);
                int dayCount = span.Days + 1;
                for (dayIndex = 0; dayIndex < dayCount; dayIndex++)
                {
                    julianDay = astro.Days(pidayFrom, noon);
                    searchDay = astro.SunRise(julianDay);
                    sunriseTime = searchDay;
                    weekdayIndex = (short)Astronomy.Modulo((searchDay + GlobalFunction.ActiveSet.dZone / 360) - 1, 7);
                    // Only weekday indices 0, 2 and 6 are examined; every other day goes straight
                    // to the date advance.
                    if (weekdayIndex == 0 || weekdayIndex == 2 || weekdayIndex == 6)
                    {

                        nextSunRiseDay = astro.SunRise(searchDay + 1.5d);
                        MonDeg = astro.CalcDegreePanchang(2, searchDay);
                        nakshatra = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360d) * 3d / 40d);
                        yogaEnd = 0;
                        yogaStart = 0;
                        // The same three band cases as CallAmritSiddhiYogaReport_FP apply here,
                        // except that any of bands 4, 13 and 22 qualifies on all three examined
                        // weekdays.
                        switch (nakshatra)
                        {
                            case 4:
                            case 13:
                            case 22:
                                yogaStart = sunriseTime;
                                transit = CalculateTransit(sunriseTime, (nakshatra + 1) * 40f / 3f, 2, 1);
                                if (transit > nextSunRiseDay) yogaEnd = nextSunRiseDay; else yogaEnd = transit;
                                break;
                            default:
                                MonDeg = astro.CalcDegreePanchang(2, nextSunRiseDay);
                                nextIndex = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360d) * 3d / 40d);
                                switch (nextIndex)
                                {
                                    case 4:
                                    case 13:
                                    case 22:
                                        yogaEnd = nextSunRiseDay;
                                        transit = CalculateTransit(sunriseTime, nextIndex * 40f / 3f, 2, 1);
                                        yogaStart = transit;
                                        break;
                                    default:
                                        // The target band lies wholly inside the day when the band
                                        // at the next sunrise is two places ahead and is 5, 14 or
                                        // 23, the band right after 4, 13 or 22. For example, band
                                        // 3 at sunrise and 5 at the next sunrise encloses band 4.
                                        if (((nextIndex - nakshatra + 27) % 27) == 2)
                                        {
                                            switch (nextIndex)
                                            {
                                                case 5:
                                                case 14:
                                                case 23:
                                                    transit = CalculateTransit(sunriseTime, (nakshatra + 1) * 40f / 3f, 2, 1);
                                                    yogaStart = transit;
                                                    transit = CalculateTransit(sunriseTime, (nextIndex % 27) * 40f / 3f, 2, 1);
                                                    yogaEnd = transit;
                                                    break;
                                                default:
                                                    yogaEnd = 0;
                                                    yogaStart = 0;
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            yogaEnd = 0;
                                            yogaStart = 0;
                                        }
                                        break;
                                }
                                break;
                        }
                        // Tithi narrowing runs only when the band search produced a start; a start
                        // of zero stands for no window.
                        if (yogaStart != 0)
                        {
                            SunDeg = astro.CalcDegreePanchang(1, yogaStart);
                            MonDeg = astro.CalcDegreePanchang(2, yogaStart);
                            // The Moon minus Sun angle, taken mod 360 and divided by 12, gives
                            // tithi 0 to 29. paksha splits that into halves 0 and 1, and tithi
                            // keeps the position 0 to 14 within the half. An angle of 260 degrees
                            // gives 21, then paksha 1 and tithi 6.
                            tithi = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360d) / 12d);
                            paksha = (short)(tithi / 15);
                            tithi = (short)(tithi % 15);
                            switch (tithi)
                            {
                                case 1:
                                case 6:
                                case 11:
                                    // The tithi at the window's start matches, so the window is
                                    // cut where that tithi ends: the angle (tithi+1+paksha*15)*12,
                                    // searched with kind 3 from yogaStart. In the 260-degree
                                    // example this is 22*12 = 264 degrees. The end moves only if
                                    // it was later than that crossing.
                                    transit = CalculateTransit(yogaStart, ((tithi + 1 + paksha * 15) * 12), 3, 1);
                                    if (yogaEnd > transit) yogaEnd = transit;
                                    break;
                                default:
                                    // The start tithi does not match, so the tithi at the window's
                                    // end decides. It is read with the same fold into nextIndex
                                    // and nextPaksha.
                                    SunDeg = astro.CalcDegreePanchang(1, yogaEnd);
                                    MonDeg = astro.CalcDegreePanchang(2, yogaEnd);
                                    nextIndex = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360d) / 12d);
                                    nextPaksha = (short)(nextIndex / 15);
                                    nextIndex = (short)(nextIndex % 15);
                                    switch (nextIndex)
                                    {
                                        case 1:
                                        case 6:
                                        case 11:
                                            // The tithi at the end matches, so the start moves
                                            // forward to the crossing of
                                            // (nextIndex+nextPaksha*15)*12, the angle where that
                                            // tithi began. It moves only if the current start is
                                            // earlier.
                                            transit = CalculateTransit(yogaStart, (nextIndex + nextPaksha * 15) * 12, 3, 1);
                                            if (yogaStart < transit) yogaStart = transit;
                                            break;
                                        default:
                                            // Neither end matches. The window is kept only if a
                                            // matching tithi lies wholly inside it, meaning the
                                            // end tithi is exactly two past the start tithi and
                                            // the start tithi is 0, 5 or 10.
                                            if ((nextIndex - tithi) == 2)
                                            {
                                                switch (tithi)
                                                {
                                                    case 0:
                                                    case 5:
                                                    case 10:
                                                        // The start becomes the end of tithi 0, 5 or 10,
                                                        // which is the start of the enclosed 1, 6 or 11. The
                                                        // end is then searched from that new start up to the
                                                        // beginning of tithi nextIndex, so these two lines
                                                        // must stay in this order. For example, start tithi
                                                        // 5 in the first half moves the start to the
                                                        // 72-degree crossing.
                                                        yogaStart = CalculateTransit(yogaStart, (tithi + 1 + (paksha * 15)) * 12, 3, 1);
                                                        yogaEnd = CalculateTransit(yogaStart, (nextIndex + (nextPaksha * 15)) * 12, 3, 1);
                                                        break;
                                                    default:
                                                        yogaEnd = 0;
                                                        yogaStart = 0;
                                                        break;
                                                }
                                            }
                                            else
                                            {
                                                yogaEnd = 0;
                                                yogaStart = 0;
                                            }
                                            break;
                                    }
                                    break;
                            }
                        }

                        // The local-hour conversion and storing work as in
                        // CallAmritSiddhiYogaReport_FP, but only for the examined weekdays.
                        sunriseHour = ToLocalHours(ref sunriseTime);

                        if (yogaStart > 0)
                        {
                            pDayArr.Add(count, pidayFrom);
                            yogaStart = ((yogaStart - sunriseTime) * 24) + sunriseHour;
                            pYStart.Add(count, yogaStart);
                            pYStartDay.Add(count, weekdayIndex);
                            count++;
                        }
                        if (yogaEnd > 0)
                        {
                            pDayArr.Add(count, pidayFrom);
                            yogaEnd = ((yogaEnd - sunriseTime) * 24) + sunriseHour;
                            pYEnding.Add(count, yogaEnd);
                            pYEndingDay.Add(count, weekdayIndex);
                            count++;
                        }
                    }
                    // The date advance sits outside the weekday test, so every day in the range is
                    // stepped over even when nothing was examined.
                    pidayFrom = astro.AddDaystoDate(pidayFrom, 1);
                    searchDay = nextSunRiseDay;
                    weekdayIndex = (short)((weekdayIndex + 1) % 7);
                }
            }
            catch (Exception)
            {
            }
            return count;
        }
        /// <summary>
        /// Follows CallDwipushkarYogaReport_FP, including the weekday filter and tithi narrowing,
        /// but the band targets are 2, 6, 11, 15, 20 and 24. Bands 3, 7, 12, 16, 21 and 25 are the
        /// ones checked when a target lies wholly inside the day.
        /// </summary>
        public int CallTripushkarYogaReport_FP(DtType pidayFrom, DtType pidayTo, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
        {
            Astronomy astro = new Astronomy();
            int dayIndex, done;
            TmType noon = new TmType();
            double julianDay, sunriseTime, transit = 0;
            pDayArr = new Hashtable();
            pYStart = new Hashtable();
            pYEnding = new Hashtable();
            pYStartDay = new Hashtable();
            pYEndingDay = new Hashtable();
            short nakshatra, nextIndex, tithi, paksha;
            int count = 2;
            double yogaEnd = 0, yogaStart = 0, nextPaksha = 0;
            double sunriseHour = 0;
            try
            {
                DateTime fromDate = new DateTime(pidayFrom.Year, pidayFrom.Month, pidayFrom.Day);
                DateTime toDate = new DateTime(pidayTo.Year, pidayTo.Month, pidayTo.Day);
                TimeSpan span = toDate.Subtract(fromDate);
                int dayCount = span.Days + 1;
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964;
                noon.Hour = 12;
                noon.Minute = 0;
                noon.Second = 0;
                for (dayIndex = 0; dayIndex < dayCount; dayIndex++)
                {
                    done = 0;
                    julianDay = astro.Days(pidayFrom, noon);
                    searchDay = astro.SunRise(julianDay);
                    sunriseTime = searchDay;
                    weekdayIndex = (short)Astronomy.Modulo((searchDay + GlobalFunction.ActiveSet.dZone / 360) - 1, 7);
                    // The loop body ends by setting done to 1 and has no continue, so it runs
                    // exactly once per day.
                    while (done == 0)
                    {
                        if (weekdayIndex == 0 || weekdayIndex == 2 || weekdayIndex == 6)
                        {
                            yogaEnd = 0;
                            yogaStart = 0;

                            nextSunRiseDay = astro.SunRise(searchDay + 1.5d);
                            MonDeg = astro.CalcDegreePanchang(2, searchDay);
                            nakshatra = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360d) * 3d / 40d);

                            // A window exists if any of the six target bands rules at sunrise, and
                            // each is handled the same way.
                            switch (nakshatra)
                            {
                                case 2:
                                case 6:
                                case 11:
                                case 15:
                                case 20:
                                case 24:
                                    yogaStart = sunriseTime;
                                    transit = CalculateTransit(sunriseTime, (nakshatra + 1) * 40f / 3f, 2, 1);
                                    if (transit > nextSunRiseDay) yogaEnd = nextSunRiseDay; else yogaEnd = transit;
                                    break;
                                default:
                                    MonDeg = astro.CalcDegreePanchang(2, nextSunRiseDay);
                                    nextIndex = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360d) * 3d / 40d);
                                    switch (nextIndex)
                                    {
                                        case 2:
                                        case 6:
                                        case 11:
                                        case 15:
                                        case 20:
                                        case 24:
                                            yogaEnd = nextSunRiseDay;
                                            transit = CalculateTransit(sunriseTime, nextIndex * 40f / 3f, 2, 1);
                                            yogaStart = transit;
                                            break;
                                        default:
                                            // A two-band jump means the target began and ended
                                            // inside the day. For example, band 1 at sunrise and
                                            // band 3 at the next sunrise encloses band 2.
                                            if (((nextIndex - nakshatra + 27) % 27) == 2)
                                            {
                                                switch (nextIndex)
                                                {
                                                    case 3:
                                                    case 7:
                                                    case 12:
                                                    case 16:
                                                    case 21:
                                                    case 25:
                                                        transit = CalculateTransit(sunriseTime, (nakshatra + 1) * 40f / 3f, 2, 1);
                                                        yogaStart = transit;
                                                        transit = CalculateTransit(sunriseTime, (nextIndex % 27) * 40f / 3f, 2, 1);
                                                        yogaEnd = transit;
                                                        break;
                                                    default:
                                                        yogaEnd = 0;
                                                        yogaStart = 0;
                                                        break;
                                                }
                                            }
                                            else
                                            {
                                                yogaEnd = 0;
                                                yogaStart = 0;
                                            }
                                            break;
                                    }
                                    break;
                            }

                            if (yogaStart != 0)
                            {
                                SunDeg = astro.CalcDegreePanchang(1, yogaStart);
                                MonDeg = astro.CalcDegreePanchang(2, yogaStart);
                                // The same tithi fold is used as before. For instance, 130 degrees
                                // gives 10, paksha 0 and tithi 10, which does not match and falls
                                // through to the end check.
                                tithi = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360d) / 12d);
                                paksha = (short)(tithi / 15);
                                tithi = (short)(tithi % 15);
                                switch (tithi)
                                {
                                    case 1:
                                    case 6:
                                    case 11:
                                        transit = CalculateTransit(yogaStart, ((tithi + 1 + paksha * 15) * 12), 3, 1);
                                        if (yogaEnd > transit) yogaEnd = transit;
                                        break;
                                    default:
                                        SunDeg = astro.CalcDegreePanchang(1, yogaEnd);
                                        MonDeg = astro.CalcDegreePanchang(2, yogaEnd);
                                        nextIndex = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360d) / 12d);
                                        nextPaksha = (short)(nextIndex / 15);
                                        nextIndex = (short)(nextIndex % 15);
                                        switch (nextIndex)
                                        {
                                            case 1:
                                            case 6:
                                            case 11:
                                                transit = CalculateTransit(yogaStart, (nextIndex + nextPaksha * 15) * 12, 3, 1);
                                                if (yogaStart < transit) yogaStart = transit;
                                                break;
                                            default:
                                                // A start tithi of 5 with an end tithi of 7 means
                                                // tithi 6 ran entirely inside the window, and the
                                                // window is then trimmed to that tithi.
                                                if ((nextIndex - tithi) == 2)
                                                {
                                                    switch (tithi)
                                                    {
                                                        case 0:
                                                        case 5:
                                                        case 10:
                                                            yogaStart = CalculateTransit(yogaStart, (tithi + 1 + (paksha * 15)) * 12, 3, 1);
                                                            yogaEnd = CalculateTransit(yogaStart, (nextIndex + (nextPaksha * 15)) * 12, 3, 1);
                                                            break;
                                                        default:
                                                            yogaEnd = 0;
                                                            yogaStart = 0;
                                                            break;
                                                    }
                                                }
                                                else
                                                {
                                                    yogaEnd = 0;
                                                    yogaStart = 0;
                                                }
                                                break;
                                        }
                                        break;
                                }
                            }

                            // The local-hour conversion and storing work as in the earlier
                            // reports.
                            sunriseHour = ToLocalHours(ref sunriseTime);

                            if (yogaStart > 0)
                            {
                                pDayArr.Add(count, pidayFrom);
                                yogaStart = ((yogaStart - sunriseTime) * 24) + sunriseHour;
                                pYStart.Add(count, yogaStart);
                                pYStartDay.Add(count, weekdayIndex);
                                count++;
                            }
                            if (yogaEnd > 0)
                            {
                                pDayArr.Add(count, pidayFrom);
                                yogaEnd = ((yogaEnd - sunriseTime) * 24) + sunriseHour;
                                pYEnding.Add(count, yogaEnd);
                                pYEndingDay.Add(count, weekdayIndex);
                                count++;
                            }
                        }
                        // The date advance runs inside the single-pass loop for every day, whether
                        // or not its weekday was examined.
                        pidayFrom = astro.AddDaystoDate(pidayFrom, 1);
                        searchDay = nextSunRiseDay;
                        weekdayIndex = (short)((weekdayIndex + 1) % 7);
                        done = 1;
                    }
                }
            }
            catch (Exception)
            {
            }
            return count;
        }
        /// <summary>
        /// Runs the three-case band search for weekday index 0 and band 7 alone, with band 8 at the
        /// next sunrise marking band 7 as enclosed. There is no tithi narrowing.
        /// </summary>
        public int CallRaviPushyaYogaReport_FP(DtType pidayFrom, DtType pidayTo, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
        {
            Astronomy astro = new Astronomy();
            int dayIndex;
            TmType noon = new TmType();
            double julianDay, sunriseTime, transit = 0;
            pDayArr = new Hashtable();
            pYStart = new Hashtable();
            pYEnding = new Hashtable();
            pYStartDay = new Hashtable();
            pYEndingDay = new Hashtable();
            short nakshatra, nextNakshatra;
            int count = 2;
            double yogaEnd = 0, yogaStart = 0;
            double sunriseHour = 0;
            try
            {
                DateTime fromDate = new DateTime(pidayFrom.Year, pidayFrom.Month, pidayFrom.Day);
                DateTime toDate = new DateTime(pidayTo.Year, pidayTo.Month, pidayTo.Day);
                TimeSpan span = toDate.Subtract(fromDate);
                int dayCount = span.Days + 1;
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964;
                noon.Hour = 12;
                noon.Minute = 0;
                noon.Second = 0;
                for (dayIndex = 0; dayIndex < dayCount; dayIndex++)
                {
                    julianDay = astro.Days(pidayFrom, noon);
                    searchDay = astro.SunRise(julianDay);
                    sunriseTime = searchDay;
                    weekdayIndex = (short)Astronomy.Modulo((searchDay + GlobalFunction.ActiveSet.dZone / 360) - 1, 7);
                    // Only weekday index 0 is examined; other days just move the date forward.
                    if (weekdayIndex == 0)
                    {
                        yogaEnd = 0;
                        yogaStart = 0;

                        nextSunRiseDay = astro.SunRise(searchDay + 1.5d);
                        MonDeg = astro.CalcDegreePanchang(2, searchDay);
                        nakshatra = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360d) * 3d / 40d);

                        switch (nakshatra)
                        {
                            // Band 7 covers Moon longitudes from 93.33 to 106.67 degrees. When it
                            // rules at sunrise, the window ends at 106.67 degrees or at the next
                            // sunrise, whichever comes first.
                            case 7:
                                yogaStart = sunriseTime;
                                transit = CalculateTransit(sunriseTime, (nakshatra + 1) * 40f / 3f, 2, 1);
                                if (transit > nextSunRiseDay) yogaEnd = nextSunRiseDay; else yogaEnd = transit;
                                break;
                            default:
                                MonDeg = astro.CalcDegreePanchang(2, nextSunRiseDay);
                                nextNakshatra = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360d) * 3d / 40d);
                                switch (nextNakshatra)
                                {
                                    case 7:
                                        yogaEnd = nextSunRiseDay;
                                        transit = CalculateTransit(sunriseTime, nextNakshatra * 40f / 3f, 2, 1);
                                        yogaStart = transit;
                                        break;
                                    default:
                                        // A two-band jump ending in band 8, such as band 6 at
                                        // sunrise, places all of band 7 inside the day.
                                        if (((nextNakshatra - nakshatra + 27) % 27) == 2)
                                        {
                                            switch (nextNakshatra)
                                            {
                                                case 8:
                                                    transit = CalculateTransit(sunriseTime, (nakshatra + 1) * 40f / 3f, 2, 1);
                                                    yogaStart = transit;
                                                    transit = CalculateTransit(sunriseTime, (nextNakshatra % 27) * 40f / 3f, 2, 1);
                                                    yogaEnd = transit;
                                                    break;
                                                default:
                                                    yogaEnd = 0;
                                                    yogaStart = 0;
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            yogaEnd = 0;
                                            yogaStart = 0;
                                        }
                                        break;
                                }
                                break;
                        }

                        // The local-hour conversion and storing work as in
                        // CallAmritSiddhiYogaReport_FP.
                        sunriseHour = ToLocalHours(ref sunriseTime);

                        if (yogaStart > 0)
                        {
                            pDayArr.Add(count, pidayFrom);
                            yogaStart = ((yogaStart - sunriseTime) * 24) + sunriseHour;
                            pYStart.Add(count, yogaStart);
                            pYStartDay.Add(count, weekdayIndex);
                            count++;
                        }
                        if (yogaEnd > 0)
                        {
                            pDayArr.Add(count, pidayFrom);
                            yogaEnd = ((yogaEnd - sunriseTime) * 24) + sunriseHour;
                            pYEnding.Add(count, yogaEnd);
                            pYEndingDay.Add(count, weekdayIndex);
                            count++;
                        }
                    }
                    pidayFrom = astro.AddDaystoDate(pidayFrom, 1);
                    searchDay = nextSunRiseDay;
                    weekdayIndex = (short)((weekdayIndex + 1) % 7);
                }
            }
            catch (Exception)
            {
            }
            return count;
        }
        /// <summary>
        /// Identical in steps to CallRaviPushyaYogaReport_FP except that the examined weekday index
        /// is 4.
        /// </summary>
        public int CallGuruPushyaYogaReport_FP(DtType pidayFrom, DtType pidayTo, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
        {
            Astronomy astro = new Astronomy();
            int dayIndex;
            TmType noon = new TmType();
            double julianDay, sunriseTime, transit = 0;
            pDayArr = new Hashtable();
            pYStart = new Hashtable();
            pYEnding = new Hashtable();
            pYStartDay = new Hashtable();
            pYEndingDay = new Hashtable();
            short nakshatra, nextNakshatra;
            int count = 2;
            double yogaEnd = 0, yogaStart = 0;
            double sunriseHour = 0;
            try
            {
                DateTime fromDate = new DateTime(pidayFrom.Year, pidayFrom.Month, pidayFrom.Day);
                DateTime toDate = new DateTime(pidayTo.Year, pidayTo.Month, pidayTo.Day);
                TimeSpan span = toDate.Subtract(fromDate);
                int dayCount = span.Days + 1;
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964;
                noon.Hour = 12;
                noon.Minute = 0;
                noon.Second = 0;
                for (dayIndex = 0; dayIndex < dayCount; dayIndex++)
                {
                    julianDay = astro.Days(pidayFrom, noon);
                    searchDay = astro.SunRise(julianDay);
                    sunriseTime = searchDay;
                    weekdayIndex = (short)Astronomy.Modulo((searchDay + GlobalFunction.ActiveSet.dZone / 360) - 1, 7);
                    // Only weekday index 4 is examined; other days just move the date forward.
                    if (weekdayIndex == 4)
                    {
                        yogaEnd = 0;
                        yogaStart = 0;

                        nextSunRiseDay = astro.SunRise(searchDay + 1.5d);
                        MonDeg = astro.CalcDegreePanchang(2, searchDay);
                        nakshatra = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360d) * 3d / 40d);

                        switch (nakshatra)
                        {
                            case 7:
                                yogaStart = sunriseTime;
                                transit = CalculateTransit(sunriseTime, (nakshatra + 1) * 40f / 3f, 2, 1);
                                if (transit > nextSunRiseDay) yogaEnd = nextSunRiseDay; else yogaEnd = transit;
                                break;
                            default:
                                MonDeg = astro.CalcDegreePanchang(2, nextSunRiseDay);
                                nextNakshatra = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360d) * 3d / 40d);
                                switch (nextNakshatra)
                                {
                                    case 7:
                                        yogaEnd = nextSunRiseDay;
                                        transit = CalculateTransit(sunriseTime, nextNakshatra * 40f / 3f, 2, 1);
                                        yogaStart = transit;
                                        break;
                                    default:
                                        if (((nextNakshatra - nakshatra + 27) % 27) == 2)
                                        {
                                            switch (nextNakshatra)
                                            {
                                                case 8:
                                                    transit = CalculateTransit(sunriseTime, (nakshatra + 1) * 40f / 3f, 2, 1);
                                                    yogaStart = transit;
                                                    transit = CalculateTransit(sunriseTime, (nextNakshatra % 27) * 40f / 3f, 2, 1);
                                                    yogaEnd = transit;
                                                    break;
                                                default:
                                                    yogaEnd = 0;
                                                    yogaStart = 0;
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            yogaEnd = 0;
                                            yogaStart = 0;
                                        }
                                        break;
                                }
                                break;
                        }

                        // The local-hour conversion and storing work as in the other reports.
                        sunriseHour = ToLocalHours(ref sunriseTime);

                        if (yogaStart > 0)
                        {
                            pDayArr.Add(count, pidayFrom);
                            yogaStart = ((yogaStart - sunriseTime) * 24) + sunriseHour;
                            pYStart.Add(count, yogaStart);
                            pYStartDay.Add(count, weekdayIndex);
                            count++;
                        }
                        if (yogaEnd > 0)
                        {
                            pDayArr.Add(count, pidayFrom);
                            yogaEnd = ((yogaEnd - sunriseTime) * 24) + sunriseHour;
                            pYEnding.Add(count, yogaEnd);
                            pYEndingDay.Add(count, weekdayIndex);
                            count++;
                        }
                    }
                    pidayFrom = astro.AddDaystoDate(pidayFrom, 1);
                    searchDay = nextSunRiseDay;
                    weekdayIndex = (short)((weekdayIndex + 1) % 7);
                }
            }
            catch (Exception)
            {
            }
            return count;
        }
        /// <summary>
        /// Walks every band edge the Moon crosses between each sunrise and the next. It records a
        /// start when the Moon enters band 26, 8 or 17 and an end when it enters band 1, 10 or 19,
        /// so each start and its following end bracket the band pairs 26–0, 8–9 and 17–18. A start
        /// and its end may be stored on different days. Keys begin at 0 here.
        /// </summary>
        public int CallGandMoolNakshatra_FP(DtType pidayFrom, DtType pidayTo, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
        {
            Astronomy astro = new Astronomy();
            int dayIndex;
            TmType noon = new TmType();
            double julianDay, transit;
            pDayArr = new Hashtable();
            pYStart = new Hashtable();
            pYEnding = new Hashtable();
            pYStartDay = new Hashtable();
            pYEndingDay = new Hashtable();
            short nakshatra, weekday;
            double nextNakshatra;
            int count = 0;
            double advance = 0;
            try
            {
                DateTime fromDate = new DateTime(pidayFrom.Year, pidayFrom.Month, pidayFrom.Day);
                DateTime toDate = new DateTime(pidayTo.Year, pidayTo.Month, pidayTo.Day);
                TimeSpan span = toDate.Subtract(fromDate);
                int dayCount = span.Days + 1;
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964;
                noon.Hour = 12;
                noon.Minute = 0;
                noon.Second = 0;
                for (dayIndex = 0; dayIndex < dayCount; dayIndex++)
                {
                    julianDay = astro.Days(pidayFrom, noon);
                    searchDay = astro.SunRise(julianDay);
                    nextSunRiseDay = astro.SunRise(searchDay + 1.5d);
                    // The weekday uses the same formula as the other reports but goes into a local
                    // variable rather than the weekdayIndex field.
                    weekday = (short)Astronomy.Modulo((searchDay + GlobalFunction.ActiveSet.dZone / 360) - 1, 7);
                    SunDeg = astro.CalcDegreePanchang(1, searchDay);
                    MonDeg = astro.CalcDegreePanchang(2, searchDay);
                    nakshatra = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360d) * 3d / 40d);
                    // curNakshatra holds the sunrise band as a number from 1 to 27: band 26 gives
                    // 27 mod 27 = 0, which the next line turns into 27. It is a class field.
                    curNakshatra = (short)Astronomy.Modulo(nakshatra + 1, 27);
                    if (curNakshatra == 0) curNakshatra = (short)27;
                    // nakshatraEndTime first holds a day number as the search start and then a
                    // local hour after ToLocalHours. It switches between the two units throughout
                    // the loop below.
                    nakshatraEndTime = searchDay;
                    // This is the band after the sunrise band, with 26 wrapping to 0. Its lower
                    // edge, nextNakshatra*40/3 degrees, is where the current band ends.
                    nextNakshatra = Astronomy.Modulo(nakshatra + 1, 27);
                    transit = CalculateTransit(nakshatraEndTime, nextNakshatra * 40d / 3d, 2, 1);
                    nakshatraEndTime = ToLocalHours(ref transit);
                    // Each pass handles one crossing that comes before the next sunrise. transit
                    // stays a day number for this comparison, while nakshatraEndTime carries its
                    // local-hour form.
                    while (transit < nextSunRiseDay)
                    {
                        // AdjustAfterMidnight receives the local hour by reference before it is
                        // stored in either table.
                        AdjustAfterMidnight(ref nakshatraEndTime);
                        // Entering band 26, 8 or 17 is stored as a start under its own key.
                        if (nextNakshatra == 26 || nextNakshatra == 8 || nextNakshatra == 17)
                        {
                            pDayArr.Add(count, pidayFrom);
                            pYStart.Add(count, nakshatraEndTime);
                            pYStartDay.Add(count, weekday);
                            count++;
                        }
                        // Entering band 1, 10 or 19 means band 0, 9 or 18 has just ended, and this
                        // is stored as an end.
                        if (nextNakshatra == 1 || nextNakshatra == 10 || nextNakshatra == 19)
                        {
                            pDayArr.Add(count, pidayFrom);
                            pYEnding.Add(count, nakshatraEndTime);
                            pYEndingDay.Add(count, weekday);
                            count++;
                        }
                        // The next search starts from the crossing just handled, as a day number
                        // again.
                        nakshatraEndTime = transit;
                        nextNakshatra = Astronomy.Modulo(nextNakshatra + 1, 27);
                        curNakshatra = (short)nextNakshatra;
                        if (curNakshatra == 0) curNakshatra = (short)27;
                        // After entering band 8, for example, the next target is 9*40/3 = 120
                        // degrees.
                        transit = CalculateTransit(nakshatraEndTime, nextNakshatra * 40d / 3d, 2, 1);
                        nakshatraEndTime = ToLocalHours(ref transit);
                        // Once the next crossing reaches or passes the next sunrise, the day's
                        // scan stops. That crossing is left to the next day's pass, which starts
                        // from its own sunrise.
                        if (transit >= nextSunRiseDay)
                        {
                            advance = 0;
                            break;
                        }
                        advance = 1;
                    }
                    // advance is 0 at this point on every pass, so the block below runs for each
                    // day.
                    advance = 0;
                    if (advance == 0)
                    {
                        pidayFrom = astro.AddDaystoDate(pidayFrom, 1);
                        searchDay = nextSunRiseDay;
                        // The counter also steps once per day. Keys therefore skip a value between
                        // days, and when no exception occurs the returned count equals the stored
                        // entries plus the days scanned.
                        count++;
                    }
                }
            }
            catch (Exception)
            {
            }
            // As in the other reports, any exception ends the scan quietly, and the count reached
            // so far is returned.
            return count;
        }
    }
}
