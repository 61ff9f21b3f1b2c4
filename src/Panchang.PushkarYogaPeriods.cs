using System;
using System.Collections;
using System.Web;
using System.Management;
using System.Data.SqlClient;

namespace DallaRa
{
    public partial class Panchang
    {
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
            count = 2;
            sunriseHour = 0;
            yogaStart = 0;
            yogaEnd = 0;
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
                    atw = astro.SunRise(julianDay);
                    sunriseTime = atw;
                    avc = (short)Astronomy.abb((atw + GlobalFunction.ActiveSet.dZone / 360) - 1, 7);


                    atx = astro.SunRise(atw + 1.5d);
                    MonDeg = astro.CalcDegreePanchang(2, atw);
                    nakshatra = (short)Math.Floor(Astronomy.abb(MonDeg, 360d) * 3d / 40d);
                    yogaEnd = 0;
                    yogaStart = 0;
                    if ((avc == 0 && nakshatra == 12) || (avc == 1 && nakshatra == 4) || (avc == 2 && nakshatra == 0) || (avc == 3 && nakshatra == 16) || (avc == 4 && nakshatra == 7) || (avc == 5 && nakshatra == 26) || (avc == 6 && nakshatra == 3))
                    {
                        yogaStart = sunriseTime;
                        transit = CalculateTransit(sunriseTime, (nakshatra + 1) * 40f / 3f, 2, 1);
                        if (transit > atx) yogaEnd = atx;
                        else yogaEnd = transit;
                    }
                    else
                    {
                        MonDeg = astro.CalcDegreePanchang(2, atx);
                        nextNakshatra = (short)Math.Floor(Astronomy.abb(MonDeg, 360d) * 3d / 40d);
                        if ((avc == 0 && nextNakshatra == 12) || (avc == 1 && nextNakshatra == 4) || (avc == 2 && nextNakshatra == 0) || (avc == 3 && nextNakshatra == 16) || (avc == 4 && nextNakshatra == 7) || (avc == 5 && nextNakshatra == 26) || (avc == 6 && nextNakshatra == 3))
                        {
                            yogaEnd = atx;
                            transit = CalculateTransit(sunriseTime, nextNakshatra * 40f / 3f, 2, 1);
                            yogaStart = transit;
                        }
                        else if (((nextNakshatra - nakshatra + 27) % 27) == 2 && (((avc == 0 && nextNakshatra == 13) || (avc == 1 && nextNakshatra == 5) || (avc == 2 && nextNakshatra == 1) || (avc == 3 && nextNakshatra == 17) || (avc == 4 && nextNakshatra == 8) || (avc == 5 && nextNakshatra == 0) || (avc == 6 && nextNakshatra == 4))))
                        {
                            transit = CalculateTransit(sunriseTime, (nakshatra + 1) * 40f / 3f, 2, 1);
                            yogaStart = transit;

                            transit = CalculateTransit(sunriseTime, (nextNakshatra % 27) * 40f / 3f, 2, 1);
                            yogaEnd = transit;
                        }
                        else
                        {
                            yogaEnd = 0;
                            yogaStart = 0;
                        }
                    }

                    sunriseHour = ToLocalHours(ref sunriseTime);
                    if (yogaStart > 0)
                    {
                        pDayArr.Add(count, pidayFrom);
                        yogaStart = ((yogaStart - sunriseTime) * 24) + sunriseHour;
                        pYStart.Add(count, yogaStart);
                        pYStartDay.Add(count, avc);
                        count++;
                    }
                    if (yogaEnd > 0)
                    {
                        pDayArr.Add(count, pidayFrom);
                        yogaEnd = ((yogaEnd - sunriseTime) * 24) + sunriseHour;
                        pYEnding.Add(count, yogaEnd);
                        pYEndingDay.Add(count, avc);
                        count++;
                    }

                    pidayFrom = astro.AddDaystoDate(pidayFrom, 1);
                    atw = atx;
                    avc = (short)((avc + 1) % 7);
                }
            }
            catch (Exception)
            {
            }
            return count;
        }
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
                    atw = astro.SunRise(julianDay);
                    sunriseTime = atw;
                    avc = (short)Astronomy.abb((atw + GlobalFunction.ActiveSet.dZone / 360) - 1, 7);
                    if (avc == 0 || avc == 2 || avc == 6)
                    {

                        atx = astro.SunRise(atw + 1.5d);
                        MonDeg = astro.CalcDegreePanchang(2, atw);
                        nakshatra = (short)Math.Floor(Astronomy.abb(MonDeg, 360d) * 3d / 40d);
                        yogaEnd = 0;
                        yogaStart = 0;
                        switch (nakshatra)
                        {
                            case 4:
                            case 13:
                            case 22:
                                yogaStart = sunriseTime;
                                transit = CalculateTransit(sunriseTime, (nakshatra + 1) * 40f / 3f, 2, 1);
                                if (transit > atx) yogaEnd = atx; else yogaEnd = transit;
                                break;
                            default:
                                MonDeg = astro.CalcDegreePanchang(2, atx);
                                nextIndex = (short)Math.Floor(Astronomy.abb(MonDeg, 360d) * 3d / 40d);
                                switch (nextIndex)
                                {
                                    case 4:
                                    case 13:
                                    case 22:
                                        yogaEnd = atx;
                                        transit = CalculateTransit(sunriseTime, nextIndex * 40f / 3f, 2, 1);
                                        yogaStart = transit;
                                        break;
                                    default:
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
                        if (yogaStart != 0)
                        {
                            SunDeg = astro.CalcDegreePanchang(1, yogaStart);
                            MonDeg = astro.CalcDegreePanchang(2, yogaStart);
                            tithi = (short)Math.Floor(Astronomy.abb(MonDeg - SunDeg, 360d) / 12d);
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
                                    nextIndex = (short)Math.Floor(Astronomy.abb(MonDeg - SunDeg, 360d) / 12d);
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

                        sunriseHour = ToLocalHours(ref sunriseTime);

                        if (yogaStart > 0)
                        {
                            pDayArr.Add(count, pidayFrom);
                            yogaStart = ((yogaStart - sunriseTime) * 24) + sunriseHour;
                            pYStart.Add(count, yogaStart);
                            pYStartDay.Add(count, avc);
                            count++;
                        }
                        if (yogaEnd > 0)
                        {
                            pDayArr.Add(count, pidayFrom);
                            yogaEnd = ((yogaEnd - sunriseTime) * 24) + sunriseHour;
                            pYEnding.Add(count, yogaEnd);
                            pYEndingDay.Add(count, avc);
                            count++;
                        }
                    }
                    pidayFrom = astro.AddDaystoDate(pidayFrom, 1);
                    atw = atx;
                    avc = (short)((avc + 1) % 7);
                }
            }
            catch (Exception)
            {
            }
            return count;
        }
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
                    atw = astro.SunRise(julianDay);
                    sunriseTime = atw;
                    avc = (short)Astronomy.abb((atw + GlobalFunction.ActiveSet.dZone / 360) - 1, 7);
                    while (done == 0)
                    {
                        if (avc == 0 || avc == 2 || avc == 6)
                        {
                            yogaEnd = 0;
                            yogaStart = 0;

                            atx = astro.SunRise(atw + 1.5d);
                            MonDeg = astro.CalcDegreePanchang(2, atw);
                            nakshatra = (short)Math.Floor(Astronomy.abb(MonDeg, 360d) * 3d / 40d);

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
                                    if (transit > atx) yogaEnd = atx; else yogaEnd = transit;
                                    break;
                                default:
                                    MonDeg = astro.CalcDegreePanchang(2, atx);
                                    nextIndex = (short)Math.Floor(Astronomy.abb(MonDeg, 360d) * 3d / 40d);
                                    switch (nextIndex)
                                    {
                                        case 2:
                                        case 6:
                                        case 11:
                                        case 15:
                                        case 20:
                                        case 24:
                                            yogaEnd = atx;
                                            transit = CalculateTransit(sunriseTime, nextIndex * 40f / 3f, 2, 1);
                                            yogaStart = transit;
                                            break;
                                        default:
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
                                tithi = (short)Math.Floor(Astronomy.abb(MonDeg - SunDeg, 360d) / 12d);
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
                                        nextIndex = (short)Math.Floor(Astronomy.abb(MonDeg - SunDeg, 360d) / 12d);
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

                            sunriseHour = ToLocalHours(ref sunriseTime);

                            if (yogaStart > 0)
                            {
                                pDayArr.Add(count, pidayFrom);
                                yogaStart = ((yogaStart - sunriseTime) * 24) + sunriseHour;
                                pYStart.Add(count, yogaStart);
                                pYStartDay.Add(count, avc);
                                count++;
                            }
                            if (yogaEnd > 0)
                            {
                                pDayArr.Add(count, pidayFrom);
                                yogaEnd = ((yogaEnd - sunriseTime) * 24) + sunriseHour;
                                pYEnding.Add(count, yogaEnd);
                                pYEndingDay.Add(count, avc);
                                count++;
                            }
                        }
                        pidayFrom = astro.AddDaystoDate(pidayFrom, 1);
                        atw = atx;
                        avc = (short)((avc + 1) % 7);
                        done = 1;
                    }
                }
            }
            catch (Exception)
            {
            }
            return count;
        }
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
                    atw = astro.SunRise(julianDay);
                    sunriseTime = atw;
                    avc = (short)Astronomy.abb((atw + GlobalFunction.ActiveSet.dZone / 360) - 1, 7);
                    if (avc == 0)
                    {
                        yogaEnd = 0;
                        yogaStart = 0;

                        atx = astro.SunRise(atw + 1.5d);
                        MonDeg = astro.CalcDegreePanchang(2, atw);
                        nakshatra = (short)Math.Floor(Astronomy.abb(MonDeg, 360d) * 3d / 40d);

                        switch (nakshatra)
                        {
                            case 7:
                                yogaStart = sunriseTime;
                                transit = CalculateTransit(sunriseTime, (nakshatra + 1) * 40f / 3f, 2, 1);
                                if (transit > atx) yogaEnd = atx; else yogaEnd = transit;
                                break;
                            default:
                                MonDeg = astro.CalcDegreePanchang(2, atx);
                                nextNakshatra = (short)Math.Floor(Astronomy.abb(MonDeg, 360d) * 3d / 40d);
                                switch (nextNakshatra)
                                {
                                    case 7:
                                        yogaEnd = atx;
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

                        sunriseHour = ToLocalHours(ref sunriseTime);

                        if (yogaStart > 0)
                        {
                            pDayArr.Add(count, pidayFrom);
                            yogaStart = ((yogaStart - sunriseTime) * 24) + sunriseHour;
                            pYStart.Add(count, yogaStart);
                            pYStartDay.Add(count, avc);
                            count++;
                        }
                        if (yogaEnd > 0)
                        {
                            pDayArr.Add(count, pidayFrom);
                            yogaEnd = ((yogaEnd - sunriseTime) * 24) + sunriseHour;
                            pYEnding.Add(count, yogaEnd);
                            pYEndingDay.Add(count, avc);
                            count++;
                        }
                    }
                    pidayFrom = astro.AddDaystoDate(pidayFrom, 1);
                    atw = atx;
                    avc = (short)((avc + 1) % 7);
                }
            }
            catch (Exception)
            {
            }
            return count;
        }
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
                    atw = astro.SunRise(julianDay);
                    sunriseTime = atw;
                    avc = (short)Astronomy.abb((atw + GlobalFunction.ActiveSet.dZone / 360) - 1, 7);
                    if (avc == 4)
                    {
                        yogaEnd = 0;
                        yogaStart = 0;

                        atx = astro.SunRise(atw + 1.5d);
                        MonDeg = astro.CalcDegreePanchang(2, atw);
                        nakshatra = (short)Math.Floor(Astronomy.abb(MonDeg, 360d) * 3d / 40d);

                        switch (nakshatra)
                        {
                            case 7:
                                yogaStart = sunriseTime;
                                transit = CalculateTransit(sunriseTime, (nakshatra + 1) * 40f / 3f, 2, 1);
                                if (transit > atx) yogaEnd = atx; else yogaEnd = transit;
                                break;
                            default:
                                MonDeg = astro.CalcDegreePanchang(2, atx);
                                nextNakshatra = (short)Math.Floor(Astronomy.abb(MonDeg, 360d) * 3d / 40d);
                                switch (nextNakshatra)
                                {
                                    case 7:
                                        yogaEnd = atx;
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

                        sunriseHour = ToLocalHours(ref sunriseTime);

                        if (yogaStart > 0)
                        {
                            pDayArr.Add(count, pidayFrom);
                            yogaStart = ((yogaStart - sunriseTime) * 24) + sunriseHour;
                            pYStart.Add(count, yogaStart);
                            pYStartDay.Add(count, avc);
                            count++;
                        }
                        if (yogaEnd > 0)
                        {
                            pDayArr.Add(count, pidayFrom);
                            yogaEnd = ((yogaEnd - sunriseTime) * 24) + sunriseHour;
                            pYEnding.Add(count, yogaEnd);
                            pYEndingDay.Add(count, avc);
                            count++;
                        }
                    }
                    pidayFrom = astro.AddDaystoDate(pidayFrom, 1);
                    atw = atx;
                    avc = (short)((avc + 1) % 7);
                }
            }
            catch (Exception)
            {
            }
            return count;
        }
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
                    atw = astro.SunRise(julianDay);
                    atx = astro.SunRise(atw + 1.5d);
                    weekday = (short)Astronomy.abb((atw + GlobalFunction.ActiveSet.dZone / 360) - 1, 7);
                    SunDeg = astro.CalcDegreePanchang(1, atw);
                    MonDeg = astro.CalcDegreePanchang(2, atw);
                    nakshatra = (short)Math.Floor(Astronomy.abb(MonDeg, 360d) * 3d / 40d);
                    auf = (short)Astronomy.abb(nakshatra + 1, 27);
                    if (auf == 0) auf = (short)27;
                    aul = atw;
                    nextNakshatra = Astronomy.abb(nakshatra + 1, 27);
                    transit = CalculateTransit(aul, nextNakshatra * 40d / 3d, 2, 1);
                    aul = ToLocalHours(ref transit);
                    while (transit < atx)
                    {
                        AdjustAfterMidnight(ref aul);
                        if (nextNakshatra == 26 || nextNakshatra == 8 || nextNakshatra == 17)
                        {
                            pDayArr.Add(count, pidayFrom);
                            pYStart.Add(count, aul);
                            pYStartDay.Add(count, weekday);
                            count++;
                        }
                        if (nextNakshatra == 1 || nextNakshatra == 10 || nextNakshatra == 19)
                        {
                            pDayArr.Add(count, pidayFrom);
                            pYEnding.Add(count, aul);
                            pYEndingDay.Add(count, weekday);
                            count++;
                        }
                        aul = transit;
                        nextNakshatra = Astronomy.abb(nextNakshatra + 1, 27);
                        auf = (short)nextNakshatra;
                        if (auf == 0) auf = (short)27;
                        transit = CalculateTransit(aul, nextNakshatra * 40d / 3d, 2, 1);
                        aul = ToLocalHours(ref transit);
                        if (transit >= atx)
                        {
                            advance = 0;
                            break;
                        }
                        advance = 1;
                    }
                    advance = 0;
                    if (advance == 0)
                    {
                        pidayFrom = astro.AddDaystoDate(pidayFrom, 1);
                        atw = atx;
                        count++;
                    }
                }
            }
            catch (Exception)
            {
            }
            return count;
        }
    }
}
