/*
 * Computes the positions of ten bodies for a web request and returns them as a DataTable with one
 * row each. First it compares vCode, the encoded weburl, the encoded host addresses and the
 * encoded physical address with fixed values. Any mismatch silently replaces DOB and TOB with a
 * fixed date and time, so the call still returns rows but for that moment. The calculation then
 * writes process-wide GlobalFunction state before calling obj.SetAstroData and
 * teva.CallPlanetDegreeCalc.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.Services;
using System.Runtime.CompilerServices;
using System.Management;

namespace DallaRa
{
    public partial class Panchang
    {
        /// <summary>
        /// Serialises callers of CallPlanetDegreeForWebApp, because each call rewrites static
        /// GlobalFunction fields that the following calculation reads; CallPanchDetailsForWebApp
        /// does not take this lock.
        /// </summary>
        private static readonly object planetDegreeLock = new object();

        public DataTable CallPlanetDegreeForWebApp(int para1, string DOB, string TOB, string Latitude, string Longitude,
        string Zone, double TCor, char AyanCode, string vCode, string weburl, int para2)
        {
            string st;
            Astronomy obj = new Astronomy();
            // The four checks are independent and each only overwrites DOB and TOB, so passing
            // three and failing one still yields the fixed date; no error value is returned from
            // this method.
            if(vCode != "YOUR_ACCESS_CODE")
            {
                DOB = "01/01/2015";
                TOB = "05:30:00";
            }

            if (DBModule.EncodeString(weburl)!= "kcloo[k&hl")
            {
                DOB = "01/01/2015";
                TOB = "05:30:00";
            }

            // Passes when any one of the machine's encoded addresses equals one of the three
            // accepted values.
            string[] str = callSupp1();
            bool iswebvalid = false;
			foreach (var item in str)
            {
                if (item == "0.5*,0*&015*,,)" || item == "0.5*,0*&015*,+." || item == "1//*-,-&76+10")
                {
                       iswebvalid = true;
                        break;
                }
            }
            if (!iswebvalid)
            {
                DOB = "01/01/2015";
                TOB = "05:30:00";
            }

            // A failure in GetPCName is swallowed and leaves an empty string, which then fails the
            // comparison below.
            string asdf = "";
            try
            {
                asdf = GetPCName();
            }
            catch (Exception)
            {
            }

            if(asdf != "/..2.?$/833?" && asdf != "2?A?2;0=6/00")
            {
                DOB = "01/01/2015";
                TOB = "05:30:00";
            }

            lock (planetDegreeLock)
            {
            // The database path is only defaulted when unset, so a value left by an earlier call
            // is kept.
            if (GlobalFunction.SetDBPath == null)
            {
                GlobalFunction.SetDBPath = "LeoMaster";
            }

            GlobalFunction.Lmt = 12964;
            // Lmt1 is always Lmt less 2000, here 10964.
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;

            GlobalFunction.OptAyanamsaName = AyanCode;

            GlobalFunction.OptAyanamsaIndex = (byte)obj.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);
            SetClass set = new SetClass();

            set.DOB.StrToDtType(DOB);
            set.TOB.StrToTmType(TOB);
            set.Latitude.StrToLatLongType(Latitude);
            set.Longitude.StrToLatLongType(Longitude);
            set.Zone.StrToLatLongType(Zone);
            set.TCor = TCor;

            GlobalFunction.FemaleSet = null;
            // The same SetClass instance becomes both FemaleSet and ActiveSet, so later reads
            // through either see the same data.
            GlobalFunction.FemaleSet = set;

            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = set;

            obj.SetAstroData();

            Teva teva = new Teva();


            double[] porfy;
            int dd;
            double ml;

            int[] janmList;
            byte[] paksha, rasi, nakshatra;

            // The out arrays are indexed by body below, so each must hold at least ten entries.
            teva.CallPlanetDegreeCalc(out porfy,out  rasi,out nakshatra, out paksha, out janmList, out dd, out ml);

            DataTable dt = new DataTable();
            DataColumnCollection dtcolls = dt.Columns;
            dtcolls.AddRange(new DataColumn[] { new DataColumn("Pln", typeof(int)), new DataColumn("R", typeof(int)), new DataColumn("C", typeof(int)),
            new DataColumn("Rasi", typeof(int)), new DataColumn("Deg", typeof(string)),new DataColumn("Nak", typeof(int)), new DataColumn("Charan", typeof(int)) });

            try
            {

            // An exception in any row ends the loop, and the table is returned with only the rows
            // added before it.
            for (int l = 0; l < 10; l++)
            {
                    HoursToText(porfy[l], out st);
                    DataRow dr = dt.NewRow();
                    dr["Pln"] = l;
                    dr["R"] = GlobalFunction.ActiveSet.Retro[l];
                    dr["C"] = GlobalFunction.ActiveSet.Combust[l];
                    dr["Rasi"] = rasi[l];
                    dr["Deg"] = st;
                    dr["Nak"] = nakshatra[l];
                    dr["Charan"] = janmList[l];
                    dt.Rows.Add(dr);
            }
            }
            catch (Exception)
            {


            }

            return dt;
            }
        }
    }
}
