using System;

namespace DallaRa
{
    /// <summary>
    /// Class Mundane: the mundane charts, cast in ActiveSet at its place for the moment in the year of its
    /// date of birth when the Sun enters Aries (CastAriesIngress), Cancer (CastCancerIngress), Libra (CastLibraIngress) or Capricorn (CastCapricornIngress).
    /// </summary>
    public class Mundane
    {
        internal void CastAriesIngress() { CastIngress(0); }

        internal void CastCancerIngress() { CastIngress(90); }

        internal void CastLibraIngress() { CastIngress(180); }

        internal void CastCapricornIngress() { CastIngress(270); }

        private void CastIngress(double sunDegree)
        {
            Astronomy astronomy = new Astronomy();
            SetClass set = GlobalFunction.ActiveSet;
            DtType yearStart = new DtType { Day = 1, Month = 1, Year = set.DOB.Year };
            double day = astronomy.Days(yearStart, new TmType());
            day += Astronomy.Modulo(sunDegree - astronomy.CalcDegree(1, day), 360) * 365.2422 / 360;
            for (int i = 0; i < 10; i++)
            {
                double difference = Astronomy.Modulo(sunDegree - astronomy.CalcDegree(1, day) + 180, 360) - 180;
                day += difference * 365.2422 / 360;
            }
            day = Math.Ceiling(day * 86400) / 86400;
            set.DOB.NumToDateType(day);
            set.TOB.NumToTimeType(day);
            set.PlanetDegreeCalcFlag = false;
            astronomy.SetAstroData();
        }
    }
}
