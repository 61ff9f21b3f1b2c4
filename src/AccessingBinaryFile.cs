using System;
using System.Collections.Generic;
using System.Linq;

namespace DallaRa
{
    /// <summary>
    /// Class AccessingBinaryFile: the transit master records, record type 1: the panchang state timeline. Each record
    /// holds one state (the Sun's and the Moon's rasi-nakshatra segment, karana, yoga, lunar month, eclipse) and the
    /// day number at which it ends. No data file ships: the records are computed from the ephemeris for the days asked.
    /// </summary>
    public class AccessingBinaryFile
    {
        public struct TransitRecord
        {
            public double Date;
            public byte SunRasiNx, MonRasiNx, Karan, Yoga, Mah, Eclipse, Sansarp;
        }

        public TransitRecord N1TD;
        public long CurrRec = -1;
        private readonly List<TransitRecord> records = new List<TransitRecord>();

        // Starts of the 36 segments of the circle that the rasi (30 degrees) and nakshatra (13 degrees 20') boundaries cut.
        private static readonly double[] segmentStarts = Enumerable.Range(0, 12).Select(i => i * 30.0).Union(Enumerable.Range(0, 27).Select(i => i * 40.0 / 3)).Select(d => Math.Round(d, 6)).Distinct().OrderBy(d => d).ToArray();

        public void ReadFileHeader()
        {
            records.Clear();
            CurrRec = -1;
        }

        /// <summary>Computes the records from the state that holds at fromDay to the one that holds at toDay, and reads the first.</summary>
        public bool ReadForward(short recType, double fromDay, double toDay)
        {
            ReadFileHeader();
            records.AddRange(Timeline(fromDay, toDay));
            return ReadForward(recType);
        }

        /// <summary>Reads the next record.</summary>
        public bool ReadForward(short recType)
        {
            if (records.Count == 0)
            {
                return false;
            }
            if (CurrRec + 1 >= records.Count)
            {
                double end = records[records.Count - 1].Date;
                records.AddRange(Timeline(end + 0.00002, end + 1).Skip(1));
            }
            CurrRec++;
            N1TD = records[(int)CurrRec];
            return true;
        }

        private static byte Segment(double degree)
        {
            int index = Array.FindLastIndex(segmentStarts, start => start <= Math.Round(degree, 6));
            return (byte)Math.Max(index, 0);
        }

        /// <summary>The records from the state at fromDay until the first that ends after toDay.</summary>
        internal static List<TransitRecord> Timeline(double fromDay, double toDay)
        {
            Astronomy astronomy = new Astronomy();
            Panchang panchang = new Panchang();
            List<TransitRecord> timeline = new List<TransitRecord>();
            List<double[]> eclipses = GlobalFunction.Ephemeris.Eclipses(fromDay + GlobalFunction.DayNumberOffset, toDay + 30 + GlobalFunction.DayNumberOffset)
                .Select(e => new[] { e[0] - GlobalFunction.DayNumberOffset, e[1] - GlobalFunction.DayNumberOffset, e[2] }).ToList();
            double[] month = null;
            double day = fromDay;
            TransitRecord state = StateAt(astronomy, panchang, day, eclipses, ref month);
            double[] changes = new double[5];
            for (int i = 0; i < changes.Length; i++)
            {
                changes[i] = NextChange(astronomy, panchang, day, i, eclipses);
            }
            while (timeline.Count < 100000)
            {
                double next = changes.Min();
                TransitRecord nextState = StateAt(astronomy, panchang, next + 0.00001, eclipses, ref month);
                for (int i = 0; i < changes.Length; i++)
                {
                    if (changes[i] <= next + 0.00001)
                    {
                        changes[i] = NextChange(astronomy, panchang, next + 0.00001, i, eclipses);
                    }
                }
                nextState.Date = 0;
                if (!nextState.Equals(state))
                {
                    state.Date = next;
                    timeline.Add(state);
                    state = nextState;
                    if (next > toDay)
                    {
                        break;
                    }
                }
            }
            return timeline;
        }

        /// <summary>Day number after day at which quantity kind (0 Sun segment, 1 Moon segment, 2 karana, 3 yoga, 4 eclipse) next changes.</summary>
        private static double NextChange(Astronomy astronomy, Panchang panchang, double day, int kind, List<double[]> eclipses)
        {
            double sun = astronomy.CalcDegreePanchang(1, day);
            double moon = astronomy.CalcDegreePanchang(2, day);
            double next;
            switch (kind)
            {
                case 0:
                    next = panchang.CalculateTransit(day, segmentStarts[(Segment(sun) + 1) % 36], 1, 1);
                    break;
                case 1:
                    next = panchang.CalculateTransit(day, segmentStarts[(Segment(moon) + 1) % 36], 2, 1);
                    break;
                case 2:
                    next = panchang.CalculateTransit(day, Astronomy.Modulo((Math.Floor(Astronomy.Modulo(moon - sun, 360) / 6) + 1) * 6, 360), 3, 1);
                    break;
                case 3:
                    next = panchang.CalculateTransit(day, Astronomy.Modulo((Math.Floor(Astronomy.Modulo(moon + sun, 360) * 3 / 40) + 1) * 40 / 3, 360), 4, 1);
                    break;
                default:
                    return eclipses.SelectMany(e => new[] { e[0], e[1] }).Where(d => d > day).DefaultIfEmpty(double.MaxValue).Min();
            }
            return next > day ? next : day + 0.00002;
        }

        private static TransitRecord StateAt(Astronomy astronomy, Panchang panchang, double day, List<double[]> eclipses, ref double[] month)
        {
            double sun = astronomy.CalcDegreePanchang(1, day);
            double moon = astronomy.CalcDegreePanchang(2, day);
            if (month == null || day < month[0] || day >= month[1])
            {
                month = LunarMonth(astronomy, panchang, day);
            }
            double[] eclipse = eclipses.FirstOrDefault(e => e[0] <= day && day < e[1]);
            return new TransitRecord
            {
                SunRasiNx = Segment(sun),
                MonRasiNx = Segment(moon),
                Karan = (byte)Math.Floor(Astronomy.Modulo(moon - sun, 360) / 6),
                Yoga = (byte)Math.Floor(Astronomy.Modulo(moon + sun, 360) * 3 / 40),
                Mah = (byte)month[2],
                Sansarp = (byte)month[3],
                Eclipse = (byte)(eclipse == null ? 0 : eclipse[2])
            };
        }

        /// <summary>
        /// The amanta lunar month that holds day: its first and last day numbers (new moons), its number (0 Chaitra, from
        /// the Sun's rasi at its new moon; +12 when no sankranti falls in it (adhik), +24 when two do (kshaya)) and whether
        /// it is a samsarpa month (an adhik month with a kshaya month in the year after it).
        /// </summary>
        private static double[] LunarMonth(Astronomy astronomy, Panchang panchang, double day)
        {
            double elongation = Astronomy.Modulo(astronomy.CalcDegreePanchang(2, day) - astronomy.CalcDegreePanchang(1, day), 360);
            double start = panchang.CalculateTransit(day - elongation / 12.19 - 2, 0, 3, 1);
            if (start > day)
            {
                start = panchang.CalculateTransit(start - 31, 0, 3, 1);
            }
            double end = panchang.CalculateTransit(start + 1, 0, 3, 1);
            int kind = MonthKind(astronomy, start, end);
            double number = Astronomy.Modulo(Math.Floor(astronomy.CalcDegreePanchang(1, start) / 30) + 1, 12) + 12 * kind;
            double samsarpa = 0;
            double next = end;
            for (int i = 0; kind == 1 && i < 12; i++)
            {
                double after = panchang.CalculateTransit(next + 1, 0, 3, 1);
                if (MonthKind(astronomy, next, after) == 2)
                {
                    samsarpa = 1;
                }
                next = after;
            }
            return new[] { start, end, number, samsarpa };
        }

        /// <summary>0 for a month with one sankranti, 1 with none (adhik), 2 with two (kshaya).</summary>
        private static int MonthKind(Astronomy astronomy, double start, double end)
        {
            double passed = Math.Floor(astronomy.CalcDegreePanchang(1, end) / 30) - Math.Floor(astronomy.CalcDegreePanchang(1, start) / 30);
            int sankrantis = (int)Astronomy.Modulo(passed, 12);
            return sankrantis == 0 ? 1 : sankrantis == 2 ? 2 : 0;
        }
    }
}
