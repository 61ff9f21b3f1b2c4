using System;
using System.Runtime.InteropServices;
using System.Text;

namespace DallaRa
{
    /// <summary>
    /// Class SwissEph: the Swiss Ephemeris C library (libswe.so.2) behind GlobalFunction.Ephemeris.
    /// Body numbers are the library's own: 1 Sun, 2 Moon, 3 Mars, 4 Mercury, 5 Jupiter, 6 Venus, 7 Saturn,
    /// 8 true node, 9 mean node, 10 Uranus, 11 Neptune, 12 Pluto. Modes: 0 tropical, 2 heliocentric, 3 sidereal Lahiri.
    /// </summary>
    public class SwissEph
    {
        /// <summary>
        /// Settings of a calculation: the place (degrees, minutes, seconds and direction) and the names of the choices.
        /// </summary>
        public struct Settings
        {
            public int lon_deg, lon_min, lon_sec, lat_deg, lat_min, lat_sec;
            public int hour, min, sec;
            public string lon_e_w, lat_n_s, ephe, plansel, ctr, etut, hsysname;
        }

        private const string Lib = "libswe.so.2";
        private const int SEFLG_SWIEPH = 2, SEFLG_HELCTR = 8, SEFLG_SPEED = 256, SEFLG_TOPOCTR = 32 * 1024, SEFLG_SIDEREAL = 64 * 1024;
        private const int SE_SIDM_LAHIRI = 1, SE_ECL_NUT = -1, SE_EARTH = 14, SE_CALC_RISE = 1, SE_CALC_SET = 2;
        private static readonly int[] bodies = { 0, 0, 1, 4, 2, 5, 3, 6, 11, 10, 7, 8, 9 };

        [DllImport(Lib)] private static extern int swe_calc_ut(double tjd_ut, int ipl, int iflag, double[] xx, StringBuilder serr);
        [DllImport(Lib)] private static extern int swe_houses_ex(double tjd_ut, int iflag, double geolat, double geolon, int hsys, double[] cusps, double[] ascmc);
        [DllImport(Lib)] private static extern void swe_set_sid_mode(int sid_mode, double t0, double ayan_t0);
        [DllImport(Lib)] private static extern double swe_get_ayanamsa_ut(double tjd_ut);
        [DllImport(Lib)] private static extern void swe_set_topo(double geolon, double geolat, double geoalt);
        [DllImport(Lib)] private static extern int swe_rise_trans(double tjd_ut, int ipl, string starname, int epheflag, int rsmi, double[] geopos, double atpress, double attemp, out double tret, StringBuilder serr);
        [DllImport(Lib)] private static extern int swe_time_equ(double tjd_ut, out double te, StringBuilder serr);
        [DllImport(Lib)] private static extern int swe_sol_eclipse_when_glob(double tjd_start, int ifl, int ifltype, double[] tret, int backward, StringBuilder serr);
        [DllImport(Lib)] private static extern int swe_lun_eclipse_when(double tjd_start, int ifl, int ifltype, double[] tret, int backward, StringBuilder serr);

        // libswe keeps its sidereal mode per thread: each sidereal calculation sets Lahiri on the thread that asks.
        private static int Sidereal(int iflag)
        {
            if ((iflag & SEFLG_SIDEREAL) != 0)
            {
                swe_set_sid_mode(SE_SIDM_LAHIRI, 0, 0);
            }
            return iflag;
        }

        private static double[] Calc(double tjd_ut, int ipl, int iflag)
        {
            double[] xx = new double[6];
            Sidereal(iflag);
            swe_calc_ut(tjd_ut, ipl == 1 && (iflag & SEFLG_HELCTR) != 0 ? SE_EARTH : bodies[ipl], iflag | SEFLG_SWIEPH | SEFLG_SPEED, xx, new StringBuilder(256));
            return xx;
        }

        private static double Degrees(int deg, int min, int sec, string direction, string negative)
        {
            double value = deg + min / 60.0 + sec / 3600.0;
            return direction == negative ? -value : value;
        }

        public double swisseph(double tjd_ut, int ipl, int iflag, ref Settings pd)
        {
            return swissephOther(tjd_ut, ipl, iflag, ref pd)[0];
        }

        public double[] swissephOther(double tjd_ut, int ipl, int iflag, ref Settings pd)
        {
            if (iflag == 2)
            {
                // Mode 2 is heliocentric; there the Sun's number stands for the Earth.
                double[] xx = new double[6];
                swe_calc_ut(tjd_ut, ipl == 1 ? SE_EARTH : bodies[ipl], SEFLG_SWIEPH | SEFLG_HELCTR, xx, new StringBuilder(256));
                return xx;
            }
            return Calc(tjd_ut, ipl, iflag == 3 ? SEFLG_SIDEREAL : 0);
        }

        /// <summary>Tropical position of a body seen from the Earth's centre (geoFlag 0), the place of pd (1) or the Sun (2, where the Sun's number stands for the Earth).</summary>
        internal double[] swissephCentre(double tjd_ut, int ipl, int geoFlag, ref Settings pd)
        {
            int flag = 0;
            if (geoFlag == 1)
            {
                swe_set_topo(Degrees(pd.lon_deg, pd.lon_min, pd.lon_sec, pd.lon_e_w, "W"), Degrees(pd.lat_deg, pd.lat_min, pd.lat_sec, pd.lat_n_s, "S"), 0);
                flag = SEFLG_TOPOCTR;
            }
            else if (geoFlag == 2)
            {
                flag = SEFLG_HELCTR;
            }
            return Calc(tjd_ut, ipl, flag);
        }

        /// <summary>Latitude, distance and speed of bodies 1 to 12 (result[body][0..2]), seen as swissephCentre says.</summary>
        public void swisseph_CalcSpeed(double tjd_ut, ref double[][] result, int geoFlag, ref Settings pd)
        {
            for (int p = 1; p <= 12; p++)
            {
                double[] xx = swissephCentre(tjd_ut, p, geoFlag, ref pd);
                result[p][0] = xx[1];
                result[p][1] = xx[2];
                result[p][2] = xx[3];
            }
        }

        /// <summary>Longitude, latitude and speed of bodies 1 to 12 (result[0..2][body]), geocentric.</summary>
        public void swisseph_CalcSpeed(double tjd_ut, ref double[][] result)
        {
            for (int p = 1; p <= 12; p++)
            {
                double[] xx = Calc(tjd_ut, p, 0);
                result[0][p] = xx[0];
                result[1][p] = xx[1];
                result[2][p] = xx[3];
            }
        }

        public int swe_houses_ex(ref Settings pd, double tjd_ut, string hsys, ref double[] cusps, ref double[] ascmc, int iflag)
        {
            double[] houseCusps = new double[13];
            double[] points = new double[10];
            int result = swe_houses_ex(tjd_ut, Sidereal(iflag == 3 ? SEFLG_SIDEREAL : 0), Degrees(pd.lat_deg, pd.lat_min, pd.lat_sec, pd.lat_n_s, "S"), Degrees(pd.lon_deg, pd.lon_min, pd.lon_sec, pd.lon_e_w, "W"), hsys[0], houseCusps, points);
            Array.Copy(houseCusps, cusps, Math.Min(houseCusps.Length, cusps.Length));
            Array.Copy(points, ascmc, Math.Min(points.Length, ascmc.Length));
            return result;
        }

        /// <summary>Sidereal (Lahiri) longitude and speed of a body; 8 is Rahu and 9 Ketu, from the true or the mean node.</summary>
        public double CalcPlanetDegreeRetro(double tjd_ut, int ipl, ref double speed, int mode, bool trueNode)
        {
            double[] xx = Calc(tjd_ut, ipl == 8 || ipl == 9 ? (trueNode ? 8 : 9) : ipl, SEFLG_SIDEREAL);
            speed = xx[3];
            return ipl == 9 ? Astronomy.Modulo(xx[0] + 180, 360) : xx[0];
        }

        public double GetNutation(double tjd_ut)
        {
            double[] xx = new double[6];
            swe_calc_ut(tjd_ut, SE_ECL_NUT, 0, xx, new StringBuilder(256));
            return xx[2];
        }

        public double GetAyanamsa(int sidMode, double tjd_ut)
        {
            swe_set_sid_mode(sidMode, 0, 0);
            return swe_get_ayanamsa_ut(tjd_ut);
        }

        public string strpbrk(string s, string accept)
        {
            int index = s.IndexOfAny(accept.ToCharArray());
            return index < 0 ? null : s.Substring(index);
        }

        /// <summary>Julian Day (UT) of the next rising (or setting) of the Sun (body 1) or the Moon (body 2) after tjd_ut; 0 when there is none.</summary>
        internal double RiseSet(double tjd_ut, int ipl, bool rise, double longitude, double latitude)
        {
            double tret;
            int found = swe_rise_trans(tjd_ut, bodies[ipl], null, SEFLG_SWIEPH, rise ? SE_CALC_RISE : SE_CALC_SET, new double[] { longitude, latitude, 0 }, 0, 0, out tret, new StringBuilder(256));
            return found == 0 ? tret : 0;
        }

        /// <summary>Equation of time in days (apparent less mean solar time).</summary>
        internal double EquationOfTime(double tjd_ut)
        {
            double te;
            swe_time_equ(tjd_ut, out te, new StringBuilder(256));
            return te;
        }

        /// <summary>Solar (type 1, from first to last contact anywhere on the Earth) and lunar (type 2, umbral phase) eclipses between two Julian Days (UT): begin, end and type of each.</summary>
        internal System.Collections.Generic.List<double[]> Eclipses(double fromJd, double toJd)
        {
            var eclipses = new System.Collections.Generic.List<double[]>();
            double[] tret = new double[10];
            for (double jd = fromJd; swe_sol_eclipse_when_glob(jd, SEFLG_SWIEPH, 0, tret, 0, new StringBuilder(256)) > 0 && tret[2] < toJd; jd = tret[3] + 1)
            {
                eclipses.Add(new[] { tret[2], tret[3], 1 });
            }
            for (double jd = fromJd; swe_lun_eclipse_when(jd, SEFLG_SWIEPH, 0, tret, 0, new StringBuilder(256)) > 0 && tret[6] < toJd; jd = tret[7] + 1)
            {
                if (tret[2] > 0)
                {
                    eclipses.Add(new[] { tret[2], tret[3], 2 });
                }
            }
            return eclipses;
        }
    }
}
