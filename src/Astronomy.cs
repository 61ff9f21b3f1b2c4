using System;

namespace DallaRa
{
    public partial class Astronomy
    {
        private const double DegToRad = 0.0174532925199433;
        private const double RadToDeg = 57.2957795130824;

        private short statusCode;
        internal double currentValue;
        internal double[] planetValues;
        private string statusText;
        internal static double observerLongitude;
        internal static double observerLatitude;
        internal static double observerZone;
        private double workValue1;
        private double workValue2;
        private double workValue3;
        private double workValue4;
        private double workValue5;
        private double workValue6;
        private bool useDefaultLatitude;
        public bool[] RiseSet;
        private bool[] riseSetStarted;
        internal bool[] eveningPhase;
        private double[] visibilityArc;
        internal int[] daysInMonth;

        public Astronomy()
        {
            planetValues = new double[13];
            statusText = string.Empty;
            useDefaultLatitude = true;
            RiseSet = new bool[13];
            riseSetStarted = new bool[13];
            eveningPhase = new bool[13];
            this.visibilityArc = new double[] { 11d, 6d, 12d, 14d, 10d, 8.5d, 6d, 12d, 15d, 15d, 15d, 15d, 15d };
            daysInMonth = new int[] { 0, 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
        }

        internal void InitEphemerisSettings()
        {
            try
            {
                GlobalFunction.aij.lon_deg = GlobalFunction.ActiveSet.Longitude.Deg;
                GlobalFunction.aij.lon_min = GlobalFunction.ActiveSet.Longitude.Min;
                GlobalFunction.aij.lon_sec = GlobalFunction.ActiveSet.Longitude.Sec;
                GlobalFunction.aij.lat_deg = GlobalFunction.ActiveSet.Latitude.Deg;
                GlobalFunction.aij.lat_min = GlobalFunction.ActiveSet.Latitude.Min;
                GlobalFunction.aij.lat_sec = GlobalFunction.ActiveSet.Latitude.Sec;
                GlobalFunction.aij.ephe = "Swiss Ephemeris";
                GlobalFunction.aij.plansel = "main planets";
                GlobalFunction.aij.ctr = "sidereal Lahiri";
                GlobalFunction.aij.etut = GlobalFunction.aim[0];
                GlobalFunction.aij.lon_e_w = GlobalFunction.ActiveSet.Longitude.Direction.ToString();
                GlobalFunction.aij.lat_n_s = GlobalFunction.ActiveSet.Latitude.Direction.ToString();
                GlobalFunction.aij.hsysname = GlobalFunction.ail[0];
            }
            catch (Exception)
            {
            }
        }

        public double CalcDegree(byte Plno, double tjd_ut)
        {
            if (!GlobalFunction.aif && !GlobalFunction.aig)
            {
                double degree = 0d;
                try
                {
                    if (GlobalFunction.ModernCalculationFlag == 0)
                    {
                        degree = GlobalFunction.aii.swisseph(tjd_ut + GlobalFunction.DayNumberOffset, (int)Plno, 3, ref GlobalFunction.aij);
                        if (GlobalFunction.OptAyanamsaIndex > 0)
                        {
                            degree += this.CalcAyanamsa(tjd_ut) + this.CalcNutation(tjd_ut) - this.CalcCustomAyanamsa(tjd_ut, GlobalFunction.OptAyanamsaIndex);
                        }
                    }
                    else
                    {
                        double ahargan = GlobalFunction.aik.GetAhargan(tjd_ut);
                        degree = GlobalFunction.aik.CalPlanetDegree(ahargan, Plno);
                    }
                }
                catch (Exception)
                {
                }
                return degree;
            }
            return 0d;
        }

        public double CalcDegreePanchang(byte Plno, double tjd_ut)
        {
            if (!GlobalFunction.aif && !GlobalFunction.aig)
            {
                double degree = 0d;
                try
                {
                    if (GlobalFunction.ModernCalculationFlag == 0)
                    {
                        degree = GlobalFunction.aii.swisseph(tjd_ut + GlobalFunction.DayNumberOffset, (int)Plno, 3, ref GlobalFunction.aij);
                        if (GlobalFunction.OptAyanamsaIndex > 0)
                        {
                            degree += this.CalcAyanamsa(tjd_ut) + this.CalcNutation(tjd_ut) - this.CalcCustomAyanamsa(tjd_ut, GlobalFunction.OptAyanamsaIndex);
                        }
                    }
                    else
                    {
                        double ahargan = GlobalFunction.aik.GetAhargan(tjd_ut);
                        degree = GlobalFunction.aik.CalPlanetDegree(ahargan, Plno);
                    }
                }
                catch (Exception)
                {
                }
                return degree;
            }
            return 0d;
        }

        internal double CalcDegreeRaw(byte planetNo, double julianDay)
        {
            double degree;
            if (!GlobalFunction.aif && !GlobalFunction.aig)
            {
                try
                {
                    degree = GlobalFunction.aii.swisseph(julianDay + GlobalFunction.DayNumberOffset, (int)planetNo, 2, ref GlobalFunction.aij);
                }
                catch (Exception)
                {
                    return 0;
                }
                return degree;
            }
            return 0d;
        }

        internal double CalcDegreeWithSpeed(byte planetNo, double julianDay, ref double[] values)
        {
            double degree;
            if (!GlobalFunction.aif && !GlobalFunction.aig)
            {
                try
                {
                    values = GlobalFunction.aii.swissephOther(julianDay + GlobalFunction.DayNumberOffset, (int)planetNo, 3, ref GlobalFunction.aij);
                    if (GlobalFunction.ModernCalculationFlag == 1)
                    {
                        double ahargan = GlobalFunction.aik.GetAhargan(julianDay);
                        values[0] = GlobalFunction.aik.CalPlanetDegree(ahargan, planetNo);
                    }
                }
                catch (Exception)
                {
                }
                degree = values[0];
            }
            else
            {
                degree = 0;
            }
            return degree;
        }

        internal double CalcTropicalDegree(byte planetNo, double julianDay, ref double[] values)
        {
            double degree;
            if (!GlobalFunction.aif && !GlobalFunction.aig)
            {
                try
                {
                    values = GlobalFunction.aii.swissephOther(julianDay + GlobalFunction.DayNumberOffset, (int)planetNo, 0, ref GlobalFunction.aij);
                }
                catch (Exception)
                {
                }
                degree = values[0];
            }
            else
            {
                degree = 0;
            }
            return degree;
        }

        public double CalcDegSayan(byte Plno, double tjd_ut)
        {
            double[] aString = null;
            if (!GlobalFunction.aif && !GlobalFunction.aig)
            {
                try
                {
                    aString = GlobalFunction.aii.swissephOther(tjd_ut + GlobalFunction.DayNumberOffset, (int)Plno, 0, ref GlobalFunction.aij);
                }
                catch (Exception)
                {
                }
                return aString[0];
            }
            return 0d;
        }

        internal double CalcHouseCusps(double julianDay)
        {
            double[] aString = new double[10];
            if (!GlobalFunction.aif && !GlobalFunction.aig)
            {
                try
                {
                    if (GlobalFunction.ModernCalculationFlag == 0)
                    {
                        GlobalFunction.aii.swe_houses_ex(ref GlobalFunction.aij, julianDay + GlobalFunction.DayNumberOffset, "P", ref GlobalFunction.ActiveSet.Cusp, ref aString, 3);
                    }
                    else
                    {
                        aString[0] = GlobalFunction.aik.CalcAscendant(julianDay);
                    }
                    if (GlobalFunction.gPackageType == 6)
                    {
                        House_KP house_KP = new House_KP();
                        house_KP.amz(GlobalFunction.ActiveSet.KPNo);
                    }
                    else
                    {
                        House_KP house_KP = new House_KP();
                        house_KP.amz(0);
                    }
                }
                catch (Exception)
                {
                }
                return aString[0];
            }
            return 0d;
        }

        internal double CalcAyanamsa(double julianDay)
        {
            double result;
            if (!GlobalFunction.aif && !GlobalFunction.aig)
            {
                double ayanamsa;
                double fallback = 0d;
                try
                {
                    if (GlobalFunction.ModernCalculationFlag == 0)
                    {
                        ayanamsa = GlobalFunction.aii.GetAyanamsa(1, julianDay + GlobalFunction.DayNumberOffset);
                        if (ayanamsa > 180d)
                        {
                            ayanamsa -= 360d;
                        }
                    }
                    else
                    {
                        double ahargan = GlobalFunction.aik.GetAhargan(julianDay);
                        ayanamsa = GlobalFunction.aik.bab(ahargan);
                    }
                }
                catch (Exception)
                {
                    result = fallback;
                    return result;
                }
                result = ayanamsa;
                return result;
            }
            result = 0d;
            return result;
        }

        internal double CalcCustomAyanamsa(double julianDay, byte index)
        {
            DtType[] dtTypes;
            byte i;
            double ayanamsa = 0;
            try
            {
                dtTypes = new DtType[GlobalFunction.AyanamsaDates.Length / 3];
                for (i = 0; i < GlobalFunction.AyanamsaDates.Length / 3; i = (byte)(i + 1))
                {
                    dtTypes[i].Year = GlobalFunction.AyanamsaDates[i * 3];
                    dtTypes[i].Month = GlobalFunction.AyanamsaDates[i * 3 + 1];
                    dtTypes[i].Day = GlobalFunction.AyanamsaDates[i * 3 + 2];
                }
                ayanamsa = ((julianDay - this.aba(dtTypes[index])) * GlobalFunction.AyanamsaDayChange[index]) + GlobalFunction.AyanamsaBase[index];
            }
            catch (Exception)
            {
            }
            return ayanamsa;
        }

        public void CalcAyanamsaOther(double tjd_ut, byte tIndex, out double tSpeed, out double tOffset, out DtType tDateParam)
        {
            DtType[] dtTypes;
            byte i;
            double offset = 0;
            double speed = 0;
            DtType dt;
            tDateParam = default(DtType);
            try
            {
                dtTypes = new DtType[GlobalFunction.AyanamsaDates.Length / 3];
                for (i = 0; i < GlobalFunction.AyanamsaDates.Length / 3; i = (byte)(i + 1))
                {
                    dtTypes[i].Year = GlobalFunction.AyanamsaDates[i * 3];
                    dtTypes[i].Month = GlobalFunction.AyanamsaDates[i * 3 + 1];
                    dtTypes[i].Day = GlobalFunction.AyanamsaDates[i * 3 + 2];
                }
                dt = dtTypes[tIndex];
                tDateParam = dt;
                speed = GlobalFunction.AyanamsaDayChange[tIndex];
                offset = GlobalFunction.AyanamsaBase[tIndex];
            }
            catch (Exception)
            {
            }
            tSpeed = speed;
            tOffset = offset;
        }

        internal double CalcNutation(double julianDay)
        {
            double nutation = 0;
            try
            {
                nutation = GlobalFunction.aii.GetNutation(julianDay + GlobalFunction.DayNumberOffset);
            }
            catch (Exception)
            {
            }
            return nutation;
        }

        internal void CalcRetrograde(double julianDay)
        {
            byte i;
            double[][] aTempSpeed;
            try
            {
                aTempSpeed = new double[3][];
                for (i = 0; i < 3; i = (byte)(i + 1))
                {
                    aTempSpeed[i] = new double[13];
                }
                double ahargan = GlobalFunction.aik.GetAhargan(julianDay);
                for (i = 0; i < 13; i = (byte)(i + 1))
                {
                    GlobalFunction.ActiveSet.RetroDegree[i] = GlobalFunction.ActiveSet.PlanetSpeed[i];
                    if (GlobalFunction.ModernCalculationFlag == 0)
                    {
                        if (GlobalFunction.ActiveSet.RetroDegree[i] < 0d)
                        {
                            GlobalFunction.ActiveSet.Retro[i] = 1;
                        }
                        else
                        {
                            GlobalFunction.ActiveSet.Retro[i] = 0;
                        }
                    }
                    else
                    {
                        GlobalFunction.ActiveSet.Retro[i] = GlobalFunction.aik.CalRetro(ahargan, i);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        internal string FormatDegree(double degree)
        {
            string planetSetDetail;
            double seconds;
            double minutes = 0;
            double degrees = 0;
            int sign = 0;
            if (degree >= 0)
            {
                sign = 1;
            }
            else
            {
                sign = -1;
                degree = -degree;
            }
            degree %= 30d;
            degrees = Convert.ToInt32(Math.Floor(degree));
            degree -= degrees;
            degree *= 60d;
            minutes = Convert.ToInt32(Math.Floor(degree));
            degree -= minutes;
            degree *= 60d;
            seconds = Math.Round(degree);
            if (seconds > 59d)
            {
                minutes++;
                if (minutes > 59d)
                {
                    degrees++;
                    minutes -= 60d;
                }
                seconds -= 60d;
            }
            planetSetDetail = string.Format("{0:D2}:{1:D2}:{2:D2}", (int)degrees, (int)minutes, (int)seconds);
            if (sign < 0)
            {
                GlobalFunction.aii.strpbrk(planetSetDetail, "0123456789");
                planetSetDetail = string.Concat("-", planetSetDetail);
            }
            return planetSetDetail;
        }

        public void InitCombust()
        {
            Astronomy.observerLongitude = (double)GlobalFunction.ActiveSet.dLongitude;
            Astronomy.observerZone = GlobalFunction.ActiveSet.dZone;
            Astronomy.observerLatitude = 23.183333333333334;
            if (!this.useDefaultLatitude)
            {
                Astronomy.observerLatitude = GlobalFunction.ActiveSet.dLatitude;
            }
        }

        public double FirstAproxDayNum(double DayNum, byte PlNo)
        {
            if (PlNo <= 2 || PlNo == 8 || PlNo == 9)
            {
                return DayNum;
            }
            double[] synodicPeriod = new double[] { 0, 0, 29.5d, 780d, 116d, 399d, 584d, 378d, 346d, 346d, 369d, 367d, 366d };
            double[] elongationLimit = new double[] { 18d, 2.3d, 12d, 23d, 40d, 10d, 14.3d, 13.2d, 15d, 15d, 15d, 15d, 15d };
            int iteration = 0;
            double sunOpposite = 0;
            double planetDegree = 0;
            double correction = 0;
            double elongation = 0;
            double limit = 0;
            this.eveningPhase[PlNo] = false;
            this.riseSetStarted[PlNo] = false;
            this.RiseSet[PlNo] = false;
            do
            {
                sunOpposite = this.abb(this.CalcDegreeRaw(1, DayNum) + 180, 360);
                planetDegree = this.CalcDegreeRaw(PlNo, DayNum);
                elongation = this.abb(planetDegree - sunOpposite, 360);
                if (PlNo == 4 || PlNo == 6)
                {
                    if (iteration > 0)
                    {
                        elongation = -elongation;
                        if (this.eveningPhase[PlNo])
                        {
                            elongation += 180;
                        }
                        else if (elongation < -180)
                        {
                            elongation += 360;
                        }
                    }
                    if (iteration == 0)
                    {
                        if (elongation < 180)
                        {
                            this.eveningPhase[PlNo] = true;
                            if (PlNo == 4)
                            {
                                limit = elongationLimit[0];
                            }
                            else
                            {
                                limit = elongationLimit[1];
                            }
                            elongation = 180 - elongation;
                        }
                        else
                        {
                            this.eveningPhase[PlNo] = false;
                            elongation = 360 - elongation;
                            limit = elongationLimit[PlNo];
                        }
                    }
                    correction = synodicPeriod[PlNo] * (elongation - limit) / 360;
                }
                else
                {
                    correction = synodicPeriod[PlNo] * (elongation - elongationLimit[PlNo]) / 360;
                }
                DayNum += correction;
                iteration++;
            }
            while (Math.Abs(correction) > 1d && iteration < 10);
            return DayNum;
        }

        public double NextRiseSet(double DayNum, byte PlNo)
        {
            double nextAltitude = 0;
            double altitude = 0;
            double targetArc = 0;
            double[] riseStep = new double[] { 15, 10, 1, 90, 30, 30, 50, 30, 28, 28, 30, 30, 30 };
            double[] setStep = new double[] { 30, 0, 28, 690, 35, 369, 260, 348, 318, 318, 340, 337, 336 };
            targetArc = this.visibilityArc[PlNo];
            if (this.riseSetStarted[PlNo])
            {
                if (this.RiseSet[PlNo])
                {
                    if (PlNo == 4 && this.eveningPhase[PlNo])
                    {
                        DayNum += riseStep[0];
                        targetArc = this.visibilityArc[0];
                    }
                    else if (PlNo != 6 || !this.eveningPhase[PlNo])
                    {
                        DayNum += riseStep[PlNo];
                    }
                    else
                    {
                        DayNum += riseStep[1];
                    }
                }
                else
                {
                    if (PlNo == 4 || PlNo == 6)
                    {
                        this.eveningPhase[PlNo] = !this.eveningPhase[PlNo];
                    }
                    if (PlNo != 4 || !this.eveningPhase[PlNo])
                    {
                        DayNum += setStep[PlNo];
                    }
                    else
                    {
                        targetArc = this.visibilityArc[0];
                        DayNum += setStep[0];
                    }
                    if (PlNo == 4)
                    {
                        DayNum = this.FirstAproxDayNum(DayNum, PlNo);
                    }
                }
            }
            this.RiseSet[PlNo] = !this.RiseSet[PlNo];
            this.riseSetStarted[PlNo] = true;
            this.CalcCombustionAt(DayNum, PlNo, ref altitude);
            this.CalcCombustionAt(DayNum + 1, PlNo, ref nextAltitude);
            double previousDay = DayNum;
            double slope = altitude - nextAltitude;
            for (int i = 0; Math.Abs(altitude - targetArc) > 0.0001 && i < 10; i++)
            {
                DayNum += (altitude - targetArc) / slope;
                this.CalcCombustionAt(DayNum, PlNo, ref nextAltitude);
                slope = (altitude - nextAltitude) / (DayNum - previousDay);
                altitude = nextAltitude;
                previousDay = DayNum;
            }
            return DayNum;
        }

        internal void CalcCombustion()
        {
            GlobalFunction.ActiveSet.Combust[0] = 0;
            GlobalFunction.ActiveSet.Combust[1] = 0;
            double longitude = 0;
            double latitude = 0;
            double obliquity = 23.439281d;
            double declination = 0;
            double rightAscension = 0;
            double azimuth = 0;
            double altitude = 0;
            double distance = 0;
            double sunAzimuth = 0;
            double sunDeclination = 0;
            double sunRightAscension = 0;
            latitude = GlobalFunction.ActiveSet.PlanetLat[1];
            longitude = GlobalFunction.ActiveSet.PlanetDegree[1] + GlobalFunction.ActiveSet.Dayan;
            sunDeclination = this.CalcDeclination(obliquity, longitude, latitude);
            sunRightAscension = this.CalcRightAscension(obliquity, longitude, latitude);
            sunAzimuth = this.CalcAzimuth(Astronomy.observerLatitude, sunDeclination, sunRightAscension);
            for (byte i = 1; i < 13; i = (byte)(i + 1))
            {
                GlobalFunction.ActiveSet.Combust[i] = 0;
                latitude = GlobalFunction.ActiveSet.PlanetLat[i];
                longitude = GlobalFunction.ActiveSet.PlanetDegree[i] + GlobalFunction.ActiveSet.Dayan;
                declination = this.CalcDeclination(obliquity, longitude, latitude);
                rightAscension = this.CalcRightAscension(obliquity, longitude, latitude);
                this.CalcZenithDistance(Astronomy.observerLatitude, declination, rightAscension);
                azimuth = this.CalcAzimuth(Astronomy.observerLatitude, declination, rightAscension);
                altitude = this.CalcSunAltitudeAtSetting(Astronomy.observerLatitude, declination, sunDeclination, rightAscension, sunRightAscension);
                distance = Math.Abs(altitude);
                GlobalFunction.ActiveSet.Combust[i] = this.GetCombustFlag(i, distance, GlobalFunction.ActiveSet.PlanetSpeed[i], azimuth, sunAzimuth);
                GlobalFunction.ActiveSet.plnZen[i] = altitude;
            }
        }

        internal byte CalcCombustionAt(double julianDay, byte planetNo, ref double sunAltitude)
        {
            byte flag = 0;
            double longitude = 0;
            double latitude = 0;
            double obliquity = 23.439281d;
            double declination = 0;
            double rightAscension = 0;
            double azimuth = 0;
            double altitude = 0;
            double sunAzimuth = 0;
            double sunDeclination = 0;
            double sunRightAscension = 0;
            double distance = 0;
            double[] values = new double[4];
            longitude = this.CalcTropicalDegree(1, julianDay, ref values);
            latitude = values[1];
            sunDeclination = this.CalcDeclination(obliquity, longitude, latitude);
            sunRightAscension = this.CalcRightAscension(obliquity, longitude, latitude);
            sunAzimuth = this.CalcAzimuth(Astronomy.observerLatitude, sunDeclination, sunRightAscension);
            longitude = this.CalcTropicalDegree(planetNo, julianDay, ref values);
            latitude = values[1];
            declination = this.CalcDeclination(obliquity, longitude, latitude);
            rightAscension = this.CalcRightAscension(obliquity, longitude, latitude);
            this.CalcZenithDistance(Astronomy.observerLatitude, declination, rightAscension);
            azimuth = this.CalcAzimuth(Astronomy.observerLatitude, declination, rightAscension);
            altitude = this.CalcSunAltitudeAtSetting(Astronomy.observerLatitude, declination, sunDeclination, rightAscension, sunRightAscension);
            distance = Math.Abs(altitude);
            flag = this.GetCombustFlag(planetNo, distance, values[3], azimuth, sunAzimuth);
            sunAltitude = altitude;
            return flag;
        }

        internal double CalcDeclination(double obliquity, double longitude, double latitude)
        {
            return Math.Asin((Math.Sin(obliquity * DegToRad) * Math.Sin(longitude * DegToRad) * Math.Cos(latitude * DegToRad)) + (Math.Cos(obliquity * DegToRad) * Math.Sin(latitude * DegToRad))) * RadToDeg;
        }

        internal double CalcRightAscension(double obliquity, double longitude, double latitude)
        {
            double tanValue = (Math.Atan((((Math.Cos(obliquity * DegToRad) * Math.Sin(longitude * DegToRad) * Math.Cos(latitude * DegToRad)) - (Math.Sin(obliquity * DegToRad) * Math.Sin(latitude * DegToRad))) / (Math.Cos(longitude * DegToRad) * Math.Cos(latitude * DegToRad)))) * RadToDeg);
            if (Math.Cos(longitude * DegToRad) < 0)
            {
                tanValue = 180 + tanValue;
            }
            if (tanValue < 0)
            {
                tanValue = 360 + tanValue;
            }
            return tanValue;
        }

        internal double CalcZenithDistance(double latitude, double declination, double rightAscension)
        {
            double result;
            double hourAngle = this.abb(((GlobalFunction.ActiveSet.Rlst * 15) - rightAscension) + Astronomy.observerLongitude, 360);
            result = (Math.Acos(Math.Sin(latitude * DegToRad) * Math.Sin(declination * DegToRad) + Math.Cos(latitude * DegToRad) * Math.Cos(declination * DegToRad) * Math.Cos(hourAngle * DegToRad)) * RadToDeg);
            return result;
        }

        internal double CalcAzimuth(double latitude, double declination, double rightAscension)
        {
            double hourAngle = this.abb(((GlobalFunction.ActiveSet.Rlst * 15) - rightAscension) + Astronomy.observerLongitude, 360);
            double sinValue = Math.Sin(hourAngle * DegToRad);
            double denominator = (Math.Cos(hourAngle * DegToRad) * Math.Sin(latitude * DegToRad)) - (Math.Tan(declination * DegToRad) * Math.Cos(latitude * DegToRad));
            double tanValue = (Math.Atan(sinValue / denominator) * RadToDeg);
            if (denominator < 0)
            {
                tanValue = tanValue + 180;
            }
            if (tanValue < 0)
            {
                tanValue = tanValue + 360;
            }
            return tanValue;
        }

        internal double CalcSunAltitudeAtSetting(double latitude, double declination, double sunDeclination, double rightAscension, double sunRightAscension)
        {
            double hourAngle = (Math.Acos(-Math.Tan(latitude * DegToRad) * Math.Tan(declination * DegToRad)) * RadToDeg);
            double raDifference = Math.Abs(rightAscension - sunRightAscension);
            if (raDifference > 180)
            {
                raDifference = 360 - raDifference;
            }
            hourAngle = hourAngle + raDifference;
            double zenith = (Math.Acos((Math.Sin(latitude * DegToRad) * Math.Sin(sunDeclination * DegToRad)) + (Math.Cos(latitude * DegToRad) * Math.Cos(sunDeclination * DegToRad) * Math.Cos(hourAngle * DegToRad))) * RadToDeg);
            return zenith - 90;
        }

        internal byte GetCombustFlag(int planetNo, double distance, double speed, double azimuth, double sunAzimuth)
        {
            byte flag = 0;
            double azimuthDifference = this.abb(azimuth - sunAzimuth, 360);
            if (azimuthDifference < 60 || azimuthDifference > 300)
            {
                if (planetNo == 1)
                {
                    flag = 0;
                }
                else if (planetNo == 2)
                {
                    flag = 0;
                }
                else if (planetNo == 3)
                {
                    if (distance < 14)
                    {
                        flag = 1;
                    }
                }
                else if (planetNo == 4)
                {
                    if (distance < 10)
                    {
                        flag = 1;
                    }
                    if (distance < 11 && speed < 0)
                    {
                        flag = 1;
                    }
                }
                else if (planetNo == 5)
                {
                    if (distance < 8.5)
                    {
                        flag = 1;
                    }
                }
                else if (planetNo == 6)
                {
                    if (distance < 6)
                    {
                        flag = 1;
                    }
                }
                else if (planetNo == 7 && distance < 12)
                {
                    flag = 1;
                }
            }
            return flag;
        }
    }
}
