using System;
using System.Linq;
using System.Data;
using System.Web;


namespace DallaRa
{
    public partial class Panchang
    {
        public double SunDeg;
        public double MonDeg;
        public double AscDeg;
        public sbyte MinNextSet = 10;
        internal double atw = 0, atx = 0, aty = 0, atz = 0;
        double[] avy = new double[2];
        double[] avz = new double[3];
        double[] awb = new double[3];
        double[] awd = new double[2];
        double[] awf = new double[4];
        double[] awh = new double[3];
        double[] awj = new double[2];
        public double MyDaysBkp = 0;
        int avj;
        string awn = string.Empty;
        internal short aua = 0, aub = 0, auc = 0, aud = 0, aue = 0, auf = 0, aug = 0, auh = 0, aui = 0;
        internal static double auj;
        internal static double auk;
        internal static double aul;
        internal static double aum;
        internal static double aun;
        internal static double auo;
        internal static double aup;
        internal static double auq;
        internal static double aur;
        internal static double aus;
        public ushort TrDaysToAdd;
        internal ushort aut = 0;
        internal int auu = 0, auv = 0, auw = 0;
        internal int aux = 0, auy = 0;
        internal short auz = 0, ava = 0, avb = 0, avc = 0, avd = 0, ave = 0;
        internal byte avf = 0;
        int avh = 0, avi = 0, avk = 0, avl = 0, avg = 0, avm = 0, avo = 0;
        byte avp = 0, avq = 0, avr = 0, avs = 0, avt = 0, avu = 0, avv = 0, avw = 0;
        double avx = 0, avn = 0;
        byte awa = 0, awc = 0, awe = 0, awg = 0, awi = 0, awk = 0, awz = 0;

        public bool FillSubEventFlag = false;
        int awo = 0;
        double awp = 0;
        public System.Data.DataTable DTBinaryFile = new System.Data.DataTable();
        System.Data.DataTable awq = null;
        System.Data.DataTable awr = null;
        string[] aws = null,
                 awt = null,
                 awu = null,
                 awv = null,
                 aww = null;
        public DtType bakDOB;
        public TmType bakTOB;
        public TmType PanchtxtTime;
        public TmType TOBForRetro;
        AccessingBinaryFile awx;
        System.Data.DataTable awy = null;
        string axa = "", axb = "", axc = "";

        public sbyte HrNextSet;
        public bool HrMinNextSetFlag;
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
            Astronomy astronomy = new Astronomy();
            TmType noon = new TmType { Hour = 12 };
            string[] columns = { "SunRasiNx", "MoonRasiNx", "Eclipse", "Yoga", "Karan", "SrNo", "Sansarp" };
            foreach (string column in columns.Where(c => !DTBinaryFile.Columns.Contains(c)))
            {
                DTBinaryFile.Columns.Add(column, column == "SrNo" ? typeof(long) : typeof(int));
            }
            DTBinaryFile.Rows.Clear();
            double fromDay = astronomy.SunRise(astronomy.Days(fromDate, noon));
            double toDay = astronomy.SunRise(astronomy.Days(toDate, noon));
            long row = 0;
            foreach (AccessingBinaryFile.TransitRecord record in AccessingBinaryFile.Timeline(fromDay, toDay + 1.5))
            {
                int vaar = (int)Astronomy.abb(record.Date + GlobalFunction.ActiveSet.dZone / 360 - 1, 7);
                DTBinaryFile.Rows.Add(record.Date, record.Mah, record.Karan / 2 + 1, vaar, record.SunRasiNx, record.MonRasiNx, record.Eclipse, record.Yoga, record.Karan, row++, record.Sansarp);
            }
        }

        public double SidTmBack = 0;
        internal static DtType awl = default(DtType);
        internal static DtType awm = default(DtType);

        internal void axd(DtType d)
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
                aty = SunDeg;
                atz = MonDeg;

                tithi = (short)(System.Math.Floor(Astronomy.abb(MonDeg - SunDeg, 360) / (180 / 15)));

                nakshatra = (short)(System.Math.Floor(Astronomy.abb(MonDeg, 360) * 3 / 40));

                short yoga = (short)(System.Math.Floor(Astronomy.abb(MonDeg + SunDeg, 360) * 3 / 40));

                int karana = (int)System.Math.Floor(Astronomy.abb(MonDeg - SunDeg, 360) / 6);

                auw = (short)(System.Math.Floor(MonDeg / (360 / 12)) + 1);

                aua = (short)(tithi % 15 + 1);

                aub = (short)(nakshatra + 1);

                auc = (short)(yoga + 1);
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
                aud = (short)(karana + 1);

                GlobalFunction.Lmt1 = 10964;
                GlobalFunction.ActiveSet.OptSunRise = false;
                atw = astro.SunRise(GlobalFunction.ActiveSet.DayNum);
                sunriseTm.NumToTimeType(atw);

                atx = astro.SunRise(atw + 1.5);

                SunDeg = astro.CalcDegreePanchang(1, atw);
                MonDeg = astro.CalcDegreePanchang(2, atw);

                tithi = (short)(System.Math.Floor(Astronomy.abb(MonDeg - SunDeg, 360) / (180 / 15)));
                nakshatra = (short)(System.Math.Floor(Astronomy.abb(MonDeg, 360) * 3 / 40));
                yoga = (short)(System.Math.Floor(Astronomy.abb(MonDeg + SunDeg, 360) * 3 / 40));

                karana = (int)(System.Math.Floor(Astronomy.abb(MonDeg - SunDeg, 360) / 6));

                aue = (short)(tithi % 15 + 1);
                auf = (short)(nakshatra + 1);
                aug = (short)(yoga + 1);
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
                auh = (short)(karana + 1);

                karana = (int)(System.Math.Floor(Astronomy.abb(MonDeg - SunDeg, 360) / 6));

                double angle = Astronomy.abb(MonDeg - SunDeg, 360);
                if (angle > 180)
                {
                    angle = angle - 360;
                }
                double newMoonDays = atw;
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
                double sunSign = System.Math.Floor(SunDeg / 30);
                auz = 0;
                double signDeg = SunDeg - (sunSign * 30);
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
                    if (sunSign == System.Math.Floor(SunDeg / 30))
                    {
                        auz = 1;
                    }
                }

                ava = (short)(System.Math.Floor(tithi / 15.0));

                avb = (short)((sunSign + 1) % 12);

                CallForSamvat(d, out auu);

                avb = (short)(avb + 1);
                ava = (short)(ava + 1);

                auv = auu - 135;

                avc = (short)Astronomy.abb(atw + GlobalFunction.ActiveSet.dZone / 360 - 1, 7);

                auo = atw;
                aul = atw;
                auk = atw;
                aum = atw;
                auj = atw - 0.00001;


                double degree1 = Astronomy.abb(tithi + 1, 30);
                double transit1 = CalculateTransit(auo, degree1 * 360 / 30, 3, 1);
                auo = ToLocalHours(ref transit1);
                AdjustAfterMidnight(ref auo);
                aup = (transit1 - atw) * 60.0;

                double degree2 = Astronomy.abb(nakshatra + 1, 27);
                double transit2 = CalculateTransit(aul, degree2 * 40 / 3, 2, 1);
                aul = ToLocalHours(ref transit2);
                AdjustAfterMidnight(ref aul);
                auq = (transit2 - atw) * 60.0;


                double degree3 = Astronomy.abb(yoga + 1, 27);
                double transit3 = CalculateTransit(auk, degree3 * 40 / 3, 4, 1);
                auk = ToLocalHours(ref transit3);
                AdjustAfterMidnight(ref auk);
                aur = (transit3 - atw) * 60.0;

                double degree4 = Astronomy.abb(karana + 1, 60);
                double transit4 = CalculateTransit(aum, degree4 * 360 / 60.0, 3, 1);
                aum = ToLocalHours(ref transit4);
                AdjustAfterMidnight(ref aum);
                aus = (transit4 - atw) * 60.0f;

                double degree5 = Astronomy.abb(auw - 1d, 360 / 30.0);
                double transit5 = CalculateTransit(auj, degree5 * 360 / 12.0, 2, 1);
                auj = ToLocalHours(ref transit5);
                AdjustAfterMidnight(ref auj);

            }
            catch (Exception ex)
            {

            }
        }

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

                if (aut == 1)
                {

                    step = 1;
                    aut = 0;
                }

                SunDeg = astro.CalcDegreePanchang(1, MyDateTime);
                if (Pno != 1)
                {
                    MonDeg = astro.CalcDegreePanchang(2, MyDateTime);
                }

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
                            diff = EndDegree - Astronomy.abb(MonDeg - SunDeg, 360);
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
                            minTransitTm = Astronomy.abb(EndDegree - Astronomy.abb(MonDeg - SunDeg, 360), 360);
                        }
                    }
                    else if (Pno == 4)
                    {
                        if (step >= 2)
                        {
                            diff = EndDegree - Astronomy.abb(MonDeg + SunDeg, 360);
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
                            minTransitTm = Astronomy.abb(EndDegree - Astronomy.abb(MonDeg + SunDeg, 360), 360);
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
                            minTransitTm = Astronomy.abb(EndDegree - MonDeg, 360);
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
                            minTransitTm = Astronomy.abb(EndDegree - SunDeg, 360);
                        }
                    }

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

        public void CallPanchangCalc(DtType piday, out double[] pPanchangArray)
        {
            pPanchangArray = new double[18];
            try
            {
                if (GlobalFunction.ActiveSet.PlanetDegree[1] != aty || GlobalFunction.ActiveSet.PlanetDegree[2] != atz)
                {
                    axd(piday);
                }
                pPanchangArray[0] = (double)Math.Abs(auu);
                pPanchangArray[1] = (double)Math.Abs(auv); ;
                pPanchangArray[2] = avb - 1;
                pPanchangArray[3] = ava - 1;
                pPanchangArray[4] = aue;
                pPanchangArray[5] = auo;
                pPanchangArray[6] = aua;
                pPanchangArray[7] = avc;
                pPanchangArray[8] = (short)Astronomy.abb((GlobalFunction.ActiveSet.DayNum + (GlobalFunction.ActiveSet.dZone / 360.0 - GlobalFunction.ActiveSet.TCor / 24.0) - 1), 7);
                pPanchangArray[9] = auf - 1;
                pPanchangArray[10] = aul;
                pPanchangArray[11] = aub - 1;
                pPanchangArray[12] = aug - 1;
                pPanchangArray[13] = auk;
                pPanchangArray[14] = auc - 1;
                pPanchangArray[15] = auh - 1;
                pPanchangArray[16] = aum;
                pPanchangArray[17] = aud - 1;

            }
            catch (Exception ex)
            {

            }
        }

        public void CallPanchangCalc(DtType piday, out double[] pPanchangArray, out double[] pEndingGhati)
        {
            pPanchangArray = new double[18];
            pEndingGhati = new double[4];

            try
            {
                if (GlobalFunction.ActiveSet.PlanetDegree[1] != aty || GlobalFunction.ActiveSet.PlanetDegree[2] != atz)
                {
                    axd(piday);
                }
                pPanchangArray[0] = (double)Math.Abs(auu);
                pPanchangArray[1] = (double)Math.Abs(auv); ;
                pPanchangArray[2] = avb - 1;
                pPanchangArray[3] = ava - 1;
                pPanchangArray[4] = aue;
                pPanchangArray[5] = auo;
                pPanchangArray[6] = aua;
                pPanchangArray[7] = avc;
                pPanchangArray[8] = (short)Astronomy.abb((GlobalFunction.ActiveSet.DayNum + (GlobalFunction.ActiveSet.dZone / 360.0 - GlobalFunction.ActiveSet.TCor / 24.0) - 1), 7);
                pPanchangArray[9] = auf - 1;
                pPanchangArray[10] = aul;
                pPanchangArray[11] = aub - 1;
                pPanchangArray[12] = aug - 1;
                pPanchangArray[13] = auk;
                pPanchangArray[14] = auc - 1;
                pPanchangArray[15] = auh - 1;
                pPanchangArray[16] = aum;
                pPanchangArray[17] = aud - 1;
                pEndingGhati[0] = aup;
                pEndingGhati[1] = auq;
                pEndingGhati[2] = aur;
                pEndingGhati[3] = aus;
            }
            catch (Exception ex)
            {

            }
        }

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


            GlobalFunction.Lmt = 12964;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;

            days = astro.Days(piday, birthTm);
            daysAtMidnight = days - birthTm.StrToDec() / 24;
            daysAtNoon = daysAtMidnight + 1 / 2.0;
            for (month = 0; month < 12; month++)
            {
                pDates[month] = (piday.Day).ToString();

                double lDiff = (GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15;
                pVal1[month] = Astronomy.abb(((daysAtMidnight + Convert.ToDouble(month) + 1) / 365.2422 * 24 - 17.401211) + lDiff + GlobalFunction.ActiveSet.TCor, 24);

                pVal2[month] = Astronomy.abb(((daysAtNoon + Convert.ToDouble(month) + 1) / 365.2422 * 24 - 17.401211) + 12 + lDiff + GlobalFunction.ActiveSet.TCor, 24);

                double tmHrs = Convert.ToDouble(birthTm.Hour) + Convert.ToDouble(birthTm.Minute) / 60 + Convert.ToDouble(birthTm.Second) / 3600 + lDiff + GlobalFunction.ActiveSet.TCor;
                pVal3[month] = Astronomy.abb(((days + Convert.ToDouble(month) + 1) / 365.2422 * 24 - 17.401211) + tmHrs, 24);

                piday = astro.AddDaystoDate(piday, 1);
            }
        }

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
                    BeginDeg = Astronomy.abb(BeginDeg, 24);
                    pSidTime[half * 12 + row] = BeginDeg;
                    #endregion
                    sidDeg = BeginDeg * 15;

                    sidRad = sidDeg * (Math.PI / 180);

                    centuries = days / 36525d + 1;
                    double obliquity = (23.4522944 - 0.0130125 * centuries);

                    double mcDeg;
                    mcDeg = Math.Atan(Math.Tan(sidRad) / Math.Cos((obliquity) * (Math.PI / 180)));

                    mcDeg = mcDeg * 180 / Math.PI;


                    if (sidDeg > 90 && sidDeg < 270)
                    {
                        mcDeg += 180;

                    }

                    double ayanamsa = 0;

                    if (GlobalFunction.OptAyanamsaIndex > 0)
                    {
                        ayanamsa = astro.CalcCustomAyanamsa(days, GlobalFunction.OptAyanamsaIndex);
                    }
                    else
                    {
                        ayanamsa = astro.CalcAyanamsa(days) + astro.CalcNutation(days);
                    }

                    pDeg[half * 12 + row] = Astronomy.abb(mcDeg - ayanamsa, 360);

                    BeginDeg = BeginDeg + (24.0 / 1440) * MinNextSet;
                }
            }
        }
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
                    BeginDeg = Astronomy.abb(BeginDeg, 24);

                    pSidTime[half * 12 + row] = BeginDeg;
                    #endregion
                    sidDeg = BeginDeg * 15;

                    centuries = days / 36525D + 1;

                    double obliquity = (23.4522944 - 0.0130125 * centuries);
                    double latRad = GlobalFunction.ActiveSet.dLatitude * (Math.PI / 180);
                    double eastDeg = sidDeg + 90;

                    eastLon = Math.Atan((Math.Tan(eastDeg * (Math.PI / 180))) * Math.Cos(obliquity * (Math.PI / 180)));

                    if (eastDeg > 90 && eastDeg <= 270)
                    {
                        eastLon += Math.PI;
                    }

                    double sinEastDecl = Math.Sin(eastDeg * (Math.PI / 180)) * Math.Sin(obliquity * (Math.PI / 180));
                    double eastDecl = Math.Atan(sinEastDecl / Math.Sqrt(-sinEastDecl * sinEastDecl + 1));
                    double sinPole = Math.Sin(obliquity * (Math.PI / 180)) * Math.Cos(eastLon);
                    double poleAngle = Math.Atan(sinPole / Math.Sqrt(-sinPole * sinPole + 1));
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



                    pDeg[half * 12 + row] = Astronomy.abb((eastLon + ascCorrection) * (180 / Math.PI) - ayanamsa, 360);

                    SidTmBack = BeginDeg;

                    BeginDeg = BeginDeg + (24.0 / 1440) * MinNextSet;
                }
            }
        }
    }
}
