/*
 * Derives chart values from the shared GlobalFunction.ActiveSet: planet placements, Avakhada and
 * Ghatak parameters, hora and chaugharia numbers, Rahu/Yam/Gulika periods, tara lists, friendship
 * matrices and aspect matrices with strengths. Each public Call method is a driver: it reads
 * ActiveSet, sometimes calls an internal Calc helper, and returns results through out parameters,
 * usually turning 1-based indices into 0-based ones. Every method wraps its work in a try/catch
 * that discards the exception, so outputs keep whatever was assigned before the failure. The
 * sunrise-based methods set ActiveSet.OptSunRise to false before they query sunrise or sunset.
 */
using System;

namespace DallaRa
{
	// Class defines all functions related with Teva suit
	public class Teva
	{
		#region Declarations

		#endregion

		#region Functions

		#region Calculation Core Functions

		/// <summary>
		/// Calculates Planet Positions in Basic Rasi Chart (D1)
		/// </summary>
		/// <param name="Placement">Output Placement Array which contains MD Planet Positions in Rasi Chart</param>
		/// <param name="Rasi">Input Rasi Array which contains MD Planet Positions</param>
		/// <param name="plnDegree">Planets Degree</param>
		public void GetPlacement(ref byte[] Placement, byte[] Rasi, double[] plnDegree)
		{
			// Pln walks planets 1 to 9 and t walks the 12 entries of one table row; index 0 of
			// Placement is never written by the loop.
			byte Pln = 0, t = default(byte);
			// Holds 108 bytes, read as nine consecutive rows of 12: one row per planet, one column
			// per rasi.
			byte[] RPln = new byte[] { 1, 6, 5, 4, 3, 5, 7, 4, 4, 6, 6, 4, 5, 1, 4, 3, 4, 4, 5, 7, 5, 5, 5, 5, 3, 5, 6, 7, 4, 6, 5, 3, 4, 1, 5, 4, 5, 4, 3, 6, 4, 1, 4, 5, 5, 5, 5, 7, 4, 6, 6, 1, 4, 6, 6, 4, 3, 7, 5, 3, 5, 3, 4, 6, 6, 7, 3, 5, 5, 4, 4, 1, 7, 4, 4, 6, 6, 4, 1, 6, 5, 3, 3, 5, 6, 4, 1, 6, 6, 2, 4, 6, 7, 4, 4, 5, 4, 5, 7, 4, 6, 6, 5, 4, 1, 6, 6, 2 };
			// Scratch copy of the current planet's row, refilled on each pass of the outer loop.
			byte[] p = new byte[12];
			byte[] dtPlnDir = RPln;

			try
			{

				// i is never reset, so planet Pln reads entries (Pln-1)*12 to (Pln-1)*12+11; for
				// example planet 3 uses entries 24 to 35.
				byte i = 0;
				for (Pln = 1; Pln <= 9; Pln++)
				{
					for (t = 0; t <= 11; t++)
					{
						p[t] = dtPlnDir[i];
						i++;
					}

					// Only planets 8 and 9 accept a Rasi of 0 and get placement 0; for planets 1
					// to 7 a Rasi of 0 gives index -1, which throws, and the catch ends the method
					// with the later planets unset.
					if (Pln == 8 | Pln == 9)
					{
						if (Rasi[Pln] == 0)
							Placement[Pln] = 0;
						else
							Placement[Pln] = (byte)p[Rasi[Pln] - 1];
					}
					else {
						Placement[Pln] = (byte)p[Rasi[Pln] - 1];
					}

				}


				// Table results are then overridden for single rasi values when the degree within
				// the sign (degree mod 30) falls in a range; for example Rasi[1] = 5 with degree
				// 124 gives 124 mod 30 = 4, which is below 20, so Placement[1] becomes 2.
				if (Rasi[1] == 5 && Astronomy.Modulo(plnDegree[1], 30) < 20)
					Placement[1] = 2;

				if (Rasi[2] == 2 && Astronomy.Modulo(plnDegree[2], 30) >= 3)
					Placement[2] = 2;

				if (Rasi[3] == 1 && Astronomy.Modulo(plnDegree[3], 30) < 12)
					Placement[3] = 2;

				// These two checks must stay in this order: degrees 15 to 20 within the sign end
				// at 2, and degrees from 20 up are first set to 2 and then overwritten with 3.
				if (Rasi[4] == 6 && Astronomy.Modulo(plnDegree[4], 30) >= 15)
					Placement[4] = 2;

				if (Rasi[4] == 6 && Astronomy.Modulo(plnDegree[4], 30) >= 20)
					Placement[4] = 3;

				if (Rasi[5] == 9 && Astronomy.Modulo(plnDegree[5], 30) < 5)
					Placement[5] = 2;

				if (Rasi[6] == 7 && Astronomy.Modulo(plnDegree[6], 30) < 20)
					Placement[6] = 2;

				if (Rasi[7] == 11 && Astronomy.Modulo(plnDegree[7], 30) < 20)
					Placement[7] = 2;


				// Callers read index 0, so it is forced to 0 even though the loop starts at planet
				// 1.
				Placement[0] = 0;
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Driver routine which calculates Planet Positions in Basic Rasi Chart (D1)
		/// </summary>
		/// <param name="pPlanetDeg">Output Degrees Array</param>
		/// <param name="pRasi">Output Rasi Array</param>
		/// <param name="pNakshatra">Output Nakshatra Array</param>
		/// <param name="pPlacement">Output Placement Array</param>
		/// <param name="pCharan">Output Padam Array</param>
		/// <param name="pAyanDeg">Ayanamsa Degrees</param>
		/// <param name="pAyanIndex">Ayanamsa index</param>
		public void CallPlanetDegreeCalc(out double[] pPlanetDeg, out byte[] pRasi, out byte[] pNakshatra, out byte[] pPlacement, out int[] pCharan, out int pAyanIndex, out double pAyanDeg)
		{
			// objAstro is used only for the ayanamsa block at the end.
			Astronomy objAstro = default(Astronomy);
			int iPlanets = default(int), iPlnCount = default(int);
			byte[] Placement = default(byte[]);

			// Out parameters are assigned before the try so they are defined even when the body
			// throws; on failure they stay null or 0.
			pPlanetDeg = null;
			pRasi = null;
			pNakshatra = null;
			pPlacement = null;
			pCharan = null;
			pAyanIndex = 0;
			pAyanDeg = 0;

			try
			{

				objAstro = new Astronomy();

				//'Setting Rasi Details
				Placement = new byte[10];

				//'Methods
				GetPlacement(ref Placement, GlobalFunction.ActiveSet.Rasi, GlobalFunction.ActiveSet.PlanetDegree);


				//'Preparing the Output Structures/objects
				iPlnCount = 12;

				// Thirteen slots, indices 0 to 12; ActiveSet.Rasi, PlanetDegree and Nakshatra must
				// have at least 13 entries each, or the loop throws partway through.
				pPlanetDeg = new double[13];
				pCharan = new int[13];
				pRasi = new byte[13];
				pNakshatra = new byte[13];
				pPlacement = Placement;
				pAyanIndex = 0;
				pAyanDeg = 0;


				// Each row converts the 1-based ActiveSet rasi and nakshatra to 0-based and
				// reduces the absolute degree to a 0–30 degree within the sign.
				for (iPlanets = 0; iPlanets <= iPlnCount; iPlanets++)
				{
					pRasi[iPlanets] = (byte)(GlobalFunction.ActiveSet.Rasi[iPlanets] - 1);
					pPlanetDeg[iPlanets] = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[iPlanets], 30);
					// Charan comes from the number of whole 10/3-degree steps in the longitude,
					// taken mod 4 and shifted to 1–4; for 45 degrees, 45*3/10 = 13.5, floor 13, 13
					// mod 4 = 1, so charan 2.
					pCharan[iPlanets] = (int)(Astronomy.Modulo(Math.Floor(GlobalFunction.ActiveSet.PlanetDegree[iPlanets] * 3 / 10), 4) + 1);
					pNakshatra[iPlanets] = (byte)(GlobalFunction.ActiveSet.Nakshatra[iPlanets] - 1);
				}


				//'Finally AyanamsaDegree values
				if (GlobalFunction.gPackageType == 12 || GlobalFunction.gPackageType == 2)
				{
					double Ayanamsa;
					ushort iAyan;

					// The index looked up from OptAyanamsaName only decides the branch; the custom
					// call is then passed OptAyanamsaIndex.
					iAyan = objAstro.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);

					// A positive index selects the custom ayanamsa; otherwise the standard
					// ayanamsa is used with nutation added.
					if (iAyan > 0)
						Ayanamsa = objAstro.CalcCustomAyanamsa(GlobalFunction.ActiveSet.DayNum, GlobalFunction.OptAyanamsaIndex);
					else
						Ayanamsa = objAstro.CalcAyanamsa(GlobalFunction.ActiveSet.DayNum) + objAstro.CalcNutation(GlobalFunction.ActiveSet.DayNum);

					// These are set only for package types 12 and 2; for any other type pAyanIndex
					// and pAyanDeg stay 0.
					pAyanIndex = iAyan;
					pAyanDeg = Ayanamsa;
				}

			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Driver routine which calculates Planet Positions in Basic Rasi Chart (D1)
		/// </summary>
		/// <param name="pPlanetDeg">Output Degrees Array</param>
		/// <param name="pRasi">Output Rasi Array</param>
		/// <param name="pNakshatra">Output Nakshatra Array</param>
		/// <param name="pPlacement">Output Placement Array</param>
		/// <param name="pCharan">Output Padam Array</param>
		/// <param name="pRasiLord">Output RasiLord Array</param>
		public void CallPlanetDegreeCalc(out double[] pPlanetDeg, out byte[] pRasi, out byte[] pNakshatra, out byte[] pPlacement, out int[] pCharan, out byte[] pRasiLord)
		{
			Astronomy objAstro = default(Astronomy);
			byte[] Placement = default(byte[]);
			int iPlanets = default(int), iPlnCount = default(int);

			pPlanetDeg = null;
			pRasi = null;
			pNakshatra = null;
			pPlacement = null;
			pCharan = null;
			pRasiLord = null;

			try
			{

				objAstro = new Astronomy();

				//'Setting Rasi Details
				Placement = new byte[10];

				//'Methods
				GetPlacement(ref Placement, GlobalFunction.ActiveSet.Rasi, GlobalFunction.ActiveSet.PlanetDegree);


				//'Preparing the Output Structures/objects
				iPlnCount = 12;

				pPlanetDeg = new double[13];
				pCharan = new int[13];
				pRasi = new byte[13];
				// Same arrays as the other overload plus the lord of each rasi; this overload
				// computes no ayanamsa.
				pRasiLord = new byte[13];
				pNakshatra = new byte[13];
				pPlacement = Placement;


				for (iPlanets = 0; iPlanets <= iPlnCount; iPlanets++)
				{
					pRasi[iPlanets] = (byte)(GlobalFunction.ActiveSet.Rasi[iPlanets] - 1);
					pPlanetDeg[iPlanets] = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[iPlanets], 30);
					pCharan[iPlanets] = (int)(Astronomy.Modulo(Math.Floor(GlobalFunction.ActiveSet.PlanetDegree[iPlanets] * 3 / 10), 4) + 1);
					pNakshatra[iPlanets] = (byte)(GlobalFunction.ActiveSet.Nakshatra[iPlanets] - 1);
					// RLord receives the 1-based rasi straight from ActiveSet, not the 0-based
					// value stored in pRasi.
					pRasiLord[iPlanets] = Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[iPlanets]);
				}

			}
			catch (Exception ex)
			{
			}
		}


		#endregion
		#region Internal Functions
		/// <summary>
		/// Calculates the Avakhada values based on Moon, Sun and Lagna
		/// </summary>
		/// <param name="avakhadaValues">Output table values (6 items)</param>
		/// <param name="yogaNumber">Output Yoga number</param>
		/// <param name="karanaNumber">Output Karana number</param>
		/// <param name="nakshatraGroup">Output Nakshatra group</param>
		/// <param name="rasiQuarter">Output Moon Rasi quarter</param>
		/// <param name="moonPada">Output Moon Pada number</param>
		/// <param name="moonHouse">Output Moon house from Lagna</param>
		/// <param name="nakshatraClass">Output Nakshatra class</param>
		/// <param name="sunSign">Output Sun sign</param>
		internal void CalcAvakhadaParams(ref short[] avakhadaValues, ref short yogaNumber, ref short karanaNumber, ref short nakshatraGroup, ref short rasiQuarter, ref short moonPada, ref short moonHouse, ref short nakshatraClass, ref short sunSign)
		{
			// bn is the Moon's 0-based nakshatra, bq the 0-based lagna rasi and bnav the 6-degree
			// segment index used for the karana.
			Astronomy objAstro = default(Astronomy);
			byte bn = default(byte), bq = default(byte), bnav = default(byte);
			byte[] tbl1 = default(byte[]), tbl2 = default(byte[]), tbl3 = default(byte[]), tbl4 = default(byte[]), tbl5 = default(byte[]), tbl6 = default(byte[]);

			try
			{

				// SetAstroData is called before any ActiveSet value is read.
				objAstro = new Astronomy();
				objAstro.SetAstroData();

				//'Table 1
				tbl1 = new byte[] {
				 3
				, 3
				, 3
				, 7
				, 7
				, 7
				, 7
				, 7
				, 1
				, 1
				, 1
				, 1
				, 1
				, 7
				, 7
				, 7
				, 7
				, 7
				, 2
				, 2
				, 2
				, 2
				, 2
				, 3
				, 2
				, 2
				, 8
				, 8
				, 8
				, 8
				, 8
				, 4
				, 4
				, 4
				, 4
				, 4
				, 6
				, 6
				, 6
				, 6
				, 6
				, 4
				, 4
				, 4
				, 4
				, 4
				, 6
				, 6
				, 6
				, 8
				, 4
				, 4
				, 6
				, 6
				, 7
				, 7
				, 7
				, 7
				, 7
				, 5
				, 5
				, 5
				, 5
				, 5
				, 5
				, 5
				, 5
				, 5
				, 5
				, 7
				, 7
				, 7
				, 7
				, 7
				, 6
				, 6
				, 6
				, 5
				, 6
				, 4
				, 6
				, 6
				, 3
				, 3
				, 2
				, 2
				, 2
				, 2
				, 2
				, 2
				, 2
				, 2
				, 2
				, 8
				, 8
				, 8
				, 8
				, 8
				, 5
				, 5
				, 5
				, 5
				, 3
				, 3
				, 5
				, 5
				, 3
				, 3
			}

		;
				//'Table 2
				tbl2 = new byte[] { 1, 2, 3, 2, 1, 2, 1, 1, 3, 3, 2, 2, 1, 3, 1, 3, 1, 3, 3, 2, 2, 1, 3, 3, 2, 2, 1 };


				//'Table 3
				tbl3 = new byte[] { 0, 1, 2, 3, 3, 4, 5, 2, 5, 6, 6, 7, 8, 9, 8, 9, 10, 10, 4, 11, 12, 11, 13, 0, 13, 7, 1 };


				//'Table 4
				tbl4 = new byte[] { 1, 2, 3, 3, 2, 1, 1, 2, 3, 3, 2, 1, 1, 2, 3, 3, 2, 1, 1, 2, 3, 3, 2, 1, 1, 2, 3 };

				//'Table 5
				tbl5 = new byte[] { 1, 1, 2, 3, 4, 2, 2, 5, 2, 3, 2, 3 };

				//'Table 6
				tbl6 = new byte[] { 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 2, 2, 2, 2, 3, 3, 0 };


				//'Source
				bn = (byte)(GlobalFunction.ActiveSet.Nakshatra[2] - 1);
				// Index 0 of ActiveSet.Rasi is taken as the lagna and index 2 as the Moon; tbl2,
				// tbl3, tbl4 and tbl6 each hold 27 entries indexed by bn, tbl5 holds 12 indexed by
				// the Moon rasi, and tbl1 holds 108.
				bq = (byte)(GlobalFunction.ActiveSet.Rasi[0] - 1);

				// The yoga below is (Sun + Moon) mod 360 divided into 40/3-degree spans, giving 1
				// to 27; for a sum of 100 degrees, 100*3/40 = 7.5, floor 7, so yoga 8.
				var mon = (byte)(GlobalFunction.ActiveSet.Rasi[2] - 1);

				//'Algorithm
				yogaNumber = (short)(Math.Floor(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[1] + GlobalFunction.ActiveSet.PlanetDegree[2], 360d) * 3d / 40d) + 1);

				// bnav is the Moon-minus-Sun elongation in whole 6-degree steps, 0 to 59.
				bnav = (byte)(Math.Floor(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[2] - GlobalFunction.ActiveSet.PlanetDegree[1], 360) / 6d));
				byte nav;
				// Steps 1 to 56 cycle through karanas 1 to 7, step 0 gives karana 11, and steps 57
				// to 59 give 8 to 10; for example bnav 15 gives 14 mod 7 = 0, karana 1, and bnav
				// 58 gives 8, karana 9. Step 0 is replaced because bnav - 1 would be -1.
				nav = (byte)((bnav - 1) % 7);
				if (bnav == 0)
					nav = 10;
				if (bnav > 56)
					nav = (byte)(bnav - 50);

				karanaNumber = (short)(nav + 1);

				byte t2, t3;
				// Outputs t2, t4 and t6 are raw table values; t3 is shifted up by one.
				t2 = tbl2[bn];
				t3 = (byte)(tbl3[bn] + 1);
				byte t4, t5, t6;
				t4 = tbl4[bn];
				// t5 cycles 2, 3, 4, 1 over the Moon rasi: mon 0 gives 2 and mon 3 gives 1.
				t5 = (byte)((mon + 1) % 4 + 1);
				t6 = tbl5[mon];

				// The Moon longitude is cut into 108 slots of 10/3 degrees, the slot picks a tbl1
				// entry, and (x - 1) mod 8 + 1 keeps the result in 1 to 8; for 45 degrees the slot
				// is 13.
				nav = (byte)(Math.Floor((GlobalFunction.ActiveSet.PlanetDegree[2] * 3d / 10d) % 108));
				nav = (byte)((tbl1[nav] - 1) % 8 + 1);

				byte t7;
				t7 = nav;

				// Nakshatras 0–4 and 26 form group 0, 5–16 group 1 and 17–25 group 2, so every bn
				// from 0 to 26 gets exactly one group.
				if (bn < 5 || bn == 26)
					nav = 0;
				if (bn < 17 && bn >= 5)
					nav = 1;
				if (bn < 26 && bn >= 17)
					nav = 2;

				nakshatraGroup = (short)(nav + 1);

				// Quarter 1 to 4 repeats every four rasis of the Moon.
				rasiQuarter = (short)((mon) % 4 + 1);

				// Unlike the charan, this pada index is not reduced mod 4, so it runs 1 to 108
				// across the zodiac.
				moonPada = (short)(Math.Floor(GlobalFunction.ActiveSet.PlanetDegree[2] * 3d / 10d) + 1);
				// Counts houses from lagna to Moon, with 12 added to avoid a negative remainder;
				// lagna rasi 10 (bq 9) and Moon rasi 2 (mon 1) give (1 - 9 + 12) mod 12 + 1 = 5.
				moonHouse = (short)((mon - bq + 12) % 12 + 1);
				nakshatraClass = (short)(tbl6[bn] + 1);

				// The Sun degree is shifted by ActiveSet.Dayan before it is split into 30-degree
				// signs, giving 1 to 12.
				nav = (byte)(Math.Floor(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[1] + GlobalFunction.ActiveSet.Dayan, 360) / 30d) + 1);
				sunSign = nav;

				//'Results
				avakhadaValues[0] = t5;
				// Slot order here is t5, t6, t3, t2, t4, t7; CallAvakhadaCalc reads these slots
				// back in a different order.
				avakhadaValues[1] = t6;
				avakhadaValues[2] = t3;
				avakhadaValues[3] = t2;
				avakhadaValues[4] = t4;
				avakhadaValues[5] = t7;

			}
			catch (Exception ex)
			{

			}
		}

		/// <summary>
		/// Calculates the Ghatak values based on Moon Rasi
		/// </summary>
		internal void CalcGhatakParams(ref byte ghatakMonth, ref byte ghatakTithi, ref byte ghatakWeekday, ref byte ghatakNakshatra, ref byte ghatakYoga, ref byte ghatakKarana, ref byte ghatakPrahar, ref byte padaValue, ref byte rasiValueA, ref byte rasiValueB, ref byte sexValue, ref byte rasiValueC, ref byte rasiValueD, ref byte rasiValueE, ref byte rasiValueF, ref byte rasiValueG, ref byte rasiValueH)
		{
			byte[] tbl2311, tbl2312, tbl2321, tbl2322, tbl26, tbl31, tbl32, tbl42, tbl51;

			try
			{
				// Holds the same 108 values as tbl1 in CalcAvakhadaParams; every other table here
				// has 12 entries indexed by the Moon's 0-based rasi.
				tbl2311 = new byte[] { 3, 3, 3, 7, 7, 7, 7, 7, 1, 1, 1, 1, 1, 7, 7, 7, 7, 7, 2, 2, 2, 2, 2, 3, 2, 2, 8, 8, 8, 8, 8, 4, 4, 4, 4, 4, 6, 6, 6, 6, 6, 4, 4, 4, 4, 4, 6, 6, 6, 8, 4, 4, 6, 6, 7, 7, 7, 7, 7, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 7, 7, 7, 7, 7, 6, 6, 6, 5, 6, 4, 6, 6, 3, 3, 2, 2, 2, 2, 2, 2, 2, 2, 2, 8, 8, 8, 8, 8, 5, 5, 5, 5, 3, 3, 5, 5, 3, 3 };
				tbl2312 = new byte[] { 7, 8, 3, 9, 2, 5, 10, 6, 4, 1, 0, 11 };
				tbl2321 = new byte[] { 1, 5, 2, 2, 3, 5, 4, 1, 3, 4, 3, 5 };
				tbl2322 = new byte[] { 0, 6, 1, 3, 6, 6, 4, 5, 5, 2, 4, 5 };
				tbl26 = new byte[] { 9, 12, 14, 16, 18, 21, 23, 26, 1, 3, 5, 8 };
				tbl31 = new byte[] { 0, 23, 18, 12, 7, 23, 23, 16, 14, 26, 9, 14 };
				tbl32 = new byte[] { 0, 7, 2, 9, 0, 2, 3, 4, 3, 7, 10, 8 };
				tbl42 = new byte[] { 1, 4, 3, 1, 1, 1, 4, 1, 1, 4, 3, 4 };
				tbl51 = new byte[] { 0, 1, 3, 6, 11, 11, 5, 7, 8, 10, 2, 4 };
				byte[] tbl411 = new byte[] { 3, 7, 11, 4, 8, 0, 5, 9, 6, 10, 1, 2 };
				byte[] tbl21 = new byte[] { 0, 5, 10, 4, 9, 2, 8, 1, 11, 4, 8, 10 };
				byte[] tbl2 = new byte[] { 0, 8, 8, 11, 7, 7, 11, 8, 5, 7, 2, 10 };
				byte[] tbl412 = new byte[] { 4, 8, 0, 5, 9, 1, 6, 10, 7, 11, 2, 3 };
				byte[] tbl431 = new byte[] { 1, 5, 9, 2, 6, 11, 3, 7, 4, 8, 1, 10 };
				byte[] tbl432 = new byte[] { 5, 9, 1, 6, 10, 2, 7, 11, 8, 0, 3, 4 };
				byte[] tbl41 = new byte[] { 6, 9, 2, 7, 11, 3, 8, 0, 10, 1, 4, 5 };
				byte[] tbl433 = new byte[] { 2, 6, 10, 3, 7, 11, 4, 3, 5, 9, 0, 1 };
				byte[] tbl434 = new byte[] { 7, 9, 3, 8, 0, 4, 9, 1, 10, 2, 5, 6 };
				byte t31;
				byte t32;

				// Every output except padaValue is a direct lookup by the Moon rasi; a Moon rasi
				// of 0 or above 12 throws, and the ref outputs keep the caller's values.
				t31 = (byte)(GlobalFunction.ActiveSet.Rasi[2] - 1);
				ghatakMonth = tbl2312[t31];
				ghatakTithi = tbl2321[t31];
				ghatakWeekday = tbl2322[t31];
				ghatakNakshatra = tbl26[t31];
				ghatakYoga = tbl31[t31];
				ghatakKarana = tbl32[t31];
				ghatakPrahar = tbl42[t31];
				// Same 108-slot index of the Moon longitude as in CalcAvakhadaParams.
				t32 = (byte)Math.Floor((GlobalFunction.ActiveSet.PlanetDegree[2] * 3d / 10d) % 108d);
				// Adds 3 and wraps to 0–7, so a table value of 3 gives 6 and a value of 5 gives 0.
				t32 = (byte)((tbl2311[t32] + 3) % 8);
				padaValue = t32;

				rasiValueA = tbl51[t31];
				rasiValueB = tbl411[t31];

				// Sex 0 selects tbl21; any other value selects tbl2.
				if (GlobalFunction.ActiveSet.Sex == 0)
				{
					sexValue = tbl21[t31];
				}
				else
				{
					sexValue = tbl2[t31];
				}
				rasiValueC = tbl412[t31];
				rasiValueD = tbl431[t31];
				rasiValueE = tbl432[t31];
				rasiValueF = tbl41[t31];
				rasiValueG = tbl433[t31];
				rasiValueH = tbl434[t31];
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Calculates the Hora number of the birth time
		/// </summary>
		internal byte CalcHoraNumber()
		{
			// tmznNum stays 0 if no hora slot contains the birth time and the method returns that
			// 0 on an exception.
			Astronomy objAstro = default(Astronomy);
			byte tmznNum = 0;
			byte i = default(byte);

			try
			{

				objAstro = new Astronomy();
				// OptSunRise is cleared through objSetClass, taken from ActiveSet, before SunRise
				// is queried.
				SetClass objSetClass = GlobalFunction.ActiveSet;
				bool bTmp = false;
				objSetClass.OptSunRise = bTmp;

				//'Calculate Hora Number
				double Tst, Strz, Nrterz, Tdnz;
				// Birth time in decimal hours; 14:30:00 gives 14.5.
				Tst = GlobalFunction.ActiveSet.TOB.Hour + GlobalFunction.ActiveSet.TOB.Minute / 60d + GlobalFunction.ActiveSet.TOB.Second / 3600d;
				// Nrterz, the end of the cycle, reuses this day's sunrise, so the cycle is taken
				// as exactly 24 hours long.
				Strz = objAstro.TimeNum(objAstro.SunRise(GlobalFunction.ActiveSet.DayNum));
				Nrterz = Strz;


				int i2;
				// Weekday 1 to 7 from the day number after the fractional zone and time
				// corrections.
				i2 = (int)Astronomy.Modulo(GlobalFunction.ActiveSet.DayNum + GlobalFunction.ActiveSet.dZone / 360d - GlobalFunction.ActiveSet.TCor / 24d - 1d, (double)7) + 1;
				// A birth before sunrise belongs to the previous day: the time moves past 24 and
				// the weekday steps back one, so i2 = 3 becomes Modulo(1, 7) + 1 = 2.
				if (Tst < Nrterz)
				{
					Tst = Tst + 24d;
					i2 = (int)Astronomy.Modulo(i2 - 2, 7d) + 1;
				}

				// Because Nrterz equals Strz, this is always 24/24, so each of the 24 horas lasts
				// one hour.
				Tdnz = (Nrterz + 24d - Strz) / 24d;

				// Walks the hours from sunrise and keeps the first one containing Tst; setting i
				// to 24 ends the loop, and a time on a boundary matches the earlier hora.
				for (i = 1; i <= 24; i++)
				{
					if (Tst >= Strz && Tst <= (Strz + Tdnz))
					{
						tmznNum = i;
						i = 24;
					}
					else {
						Strz = Strz + Tdnz;
					}
				}

				// The weekday advances by 5 for each hora after the first, wrapped to 1–7; weekday
				// 2 and hora 3 give (2 + 10) mod 7 = 5.
				tmznNum = (byte)Astronomy.Modulo(i2 + 5 * (tmznNum - 1), 7d);
				if (tmznNum == 0)
					tmznNum = 7;
			}
			catch (Exception ex)
			{
			}


			return tmznNum;
		}

		/// <summary>
		/// Calculates the Chaugharia number of the birth time
		/// </summary>
		internal byte CalcChaughariaNumber()
		{
			// nt is the weekday step per chaugharia, 5 by day and 4 by night, and chvt2 returns 0
			// on an exception.
			short nt = default(short);

			double Tst = default(double);
			double Strz = default(double);
			double Nrterz = default(double);
			double Dnd = default(double);
			double Tdnz = default(double);
			Astronomy objAstro = default(Astronomy);

			byte chvt2 = 0;

			try
			{

				objAstro = new Astronomy();
				SetClass objSetClass = GlobalFunction.ActiveSet;

				bool bTmp = false;
				objSetClass.OptSunRise = bTmp;

				Tst = GlobalFunction.ActiveSet.TOB.Hour + GlobalFunction.ActiveSet.TOB.Minute / 60d + GlobalFunction.ActiveSet.TOB.Second / 3600d;

				//'Sunrise Fielding
				Strz = objAstro.TimeNum(objAstro.SunRise(GlobalFunction.ActiveSet.DayNum));
				// Sunset marks the end of the eight day parts and the start of the eight night
				// parts.
				Dnd = objAstro.TimeNum(objAstro.SunSet(GlobalFunction.ActiveSet.DayNum));
				Nrterz = Strz;

				byte hvDay;
				// Weekday 0 to 6 here; cs below moves it to 1–7.
				hvDay = (byte)Astronomy.Modulo(GlobalFunction.ActiveSet.DayNum + GlobalFunction.ActiveSet.dZone / 360d - GlobalFunction.ActiveSet.TCor / 24d - 1d, (double)7);

				//'Time Correction: both Tst & Nrtrz

				int cs;
				cs = hvDay + 1;
				// Before sunrise the time moves past 24 and the weekday steps back one; a time
				// moved this way is past sunset, so it always takes the night branch.
				if (Tst < Nrterz)
				{
					Tst = Tst + 24d;
					cs = (int)Astronomy.Modulo(hvDay - 1, 7d) + 1;
				}

				// By day, sunrise to sunset is split into 8 equal parts; sunrise 6.0 and sunset
				// 18.0 give parts of 1.5 hours.
				if (Tst <= Dnd)
				{
					Tdnz = (Dnd - Strz) / 8d;
					nt = 5;
				}
				else {
					// By night, sunset to the next sunrise (this sunrise + 24) is split into 8
					// parts, counting starts at sunset, and the starting weekday shifts back 3
					// with 0 mapped to 7.
					Tdnz = (Nrterz + 24d - Dnd) / 8d;
					Strz = Dnd;
					nt = 4;
					cs = (int)Astronomy.Modulo(cs - 3, (double)7);
					if (cs == 0)
						cs = 7;
				}

				// Finds the part 1 to 8 holding Tst; setting t to 8 stops the loop, and boundaries
				// match the earlier part.
				for (byte t = 1; t <= 8; t++)
				{
					if (Tst >= Strz && Tst <= (Strz + Tdnz))
					{
						chvt2 = t;
						t = 8;
					}
					else {
						Strz = Strz + Tdnz;
					}
				}

				//'Day Number Conversion
				chvt2 = (byte)Astronomy.Modulo(cs + nt * (chvt2 - 1), 7);
				// The preceding step advances cs by nt per part; by day with cs 1 and part 3, (1 +
				// 10) mod 7 = 4, and a remainder of 0 becomes 7.
				if (chvt2 == 0)
					chvt2 = 7;
			}
			catch (Exception ex)
			{
			}

			return chvt2;
		}
		#endregion
		#region Call Functions
		/// <summary>
		/// Driver routine which calculates Avakhada Chakra parameters (pages 22 - 24)
		/// </summary>
		public void CallAvakhadaCalc(out byte[] pAvakhadaArray)
		{
			// Only slots 0 to 20 are written; slots 21 and 22 stay 0.
			pAvakhadaArray = new byte[23];

			try
			{

				short[] ast = new short[6];
				short yogaNumber = 0, karanaNumber = 0, nakshatraGroup = 0, rasiQuarter = 0, moonPada = 0, moonHouse = 0, nakshatraClass = 0, sunSign = 0;
				CalcAvakhadaParams(ref ast, ref yogaNumber, ref karanaNumber, ref nakshatraGroup, ref rasiQuarter, ref moonPada, ref moonHouse, ref nakshatraClass, ref sunSign);


				//'Out Ayurdha array
				pAvakhadaArray[0] = (byte)(GlobalFunction.ActiveSet.Rasi[0] - 1);
				// Lords are looked up from the 1-based rasi and nakshatra, while the stored rasi
				// and nakshatra are 0-based.
				pAvakhadaArray[1] = Astronomy.RLord((byte)GlobalFunction.ActiveSet.Rasi[0]);
				pAvakhadaArray[2] = (byte)(GlobalFunction.ActiveSet.Rasi[2] - 1);
				pAvakhadaArray[3] = Astronomy.RLord((byte)GlobalFunction.ActiveSet.Rasi[2]);
				pAvakhadaArray[4] = (byte)(GlobalFunction.ActiveSet.Nakshatra[2] - 1);
				// Moon charan, computed the same way as in CallPlanetDegreeCalc.
				pAvakhadaArray[5] = (byte)(Astronomy.Modulo(Math.Floor(GlobalFunction.ActiveSet.PlanetDegree[2] * 3 / 10), 4) + 1);
				pAvakhadaArray[6] = Astronomy.nLord((byte)GlobalFunction.ActiveSet.Nakshatra[2]);
				pAvakhadaArray[7] = (byte)(yogaNumber - 1);
				pAvakhadaArray[8] = (byte)(karanaNumber - 1);
				// Slots 9 to 14 come out in the order t2, t3, t4, t5, t6, t7 of
				// CalcAvakhadaParams, undoing the order it stored them in; each value is made
				// 0-based.
				pAvakhadaArray[9] = (byte)(ast[3] - 1);
				pAvakhadaArray[10] = (byte)(ast[2] - 1);
				pAvakhadaArray[11] = (byte)(ast[4] - 1);
				pAvakhadaArray[12] = (byte)(ast[0] - 1);
				pAvakhadaArray[13] = (byte)(ast[1] - 1);
				pAvakhadaArray[14] = (byte)(ast[5] - 1);
				pAvakhadaArray[15] = (byte)(nakshatraGroup - 1);
				pAvakhadaArray[16] = (byte)(rasiQuarter - 1);
				pAvakhadaArray[17] = (byte)(moonPada - 1);
				pAvakhadaArray[18] = (byte)(moonHouse - 1);
				pAvakhadaArray[19] = (byte)(nakshatraClass - 1);
				pAvakhadaArray[20] = (byte)(sunSign - 1);
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Driver routine which calculates Ghatak Chakra parameters (page 24 - 26)
		/// </summary>
		public void CallGhatakCalc(out byte[] pGhatakArray)
		{
			short iCount = 0;
			pGhatakArray = new byte[19];

			try
			{
				byte ghatakMonth = 0, ghatakTithi = 0, ghatakWeekday = 0, ghatakNakshatra = 0, ghatakYoga = 0, ghatakKarana = 0, ghatakPrahar = 0, padaValue = 0, rasiValueA = 0, rasiValueB = 0, sexValue = 0, rasiValueC = 0, rasiValueD = 0, rasiValueE = 0, rasiValueF = 0, rasiValueG = 0, rasiValueH = 0;
				CalcGhatakParams(ref ghatakMonth, ref ghatakTithi, ref ghatakWeekday, ref ghatakNakshatra, ref ghatakYoga, ref ghatakKarana, ref ghatakPrahar, ref padaValue, ref rasiValueA, ref rasiValueB, ref sexValue, ref rasiValueC, ref rasiValueD, ref rasiValueE, ref rasiValueF, ref rasiValueG, ref rasiValueH);


				//'Out Gruha Vighsana array
				pGhatakArray[0] = ghatakMonth;
				// Three tithis are emitted, each 5 after the previous, and anything above 30 wraps
				// by subtracting 30; a ghatak tithi of 28 gives 28, 3 and 8.
				iCount = ghatakTithi;
				pGhatakArray[1] = (byte)iCount;
				iCount = (short)(iCount + 5);
				if (iCount > 30)
					iCount = (short)(iCount - 30);
				pGhatakArray[2] = (byte)iCount;
				iCount = (short)(iCount + 5);
				if (iCount > 30)
					iCount = (short)(iCount - 30);
				pGhatakArray[3] = (byte)iCount;
				pGhatakArray[4] = ghatakWeekday;
				pGhatakArray[5] = ghatakNakshatra;
				pGhatakArray[6] = ghatakYoga;
				pGhatakArray[7] = ghatakKarana;
				pGhatakArray[8] = ghatakPrahar;
				pGhatakArray[9] = padaValue;
				pGhatakArray[10] = rasiValueA;
				pGhatakArray[11] = rasiValueB;
				pGhatakArray[12] = sexValue;
				pGhatakArray[13] = rasiValueC;
				pGhatakArray[14] = rasiValueD;
				pGhatakArray[15] = rasiValueE;
				pGhatakArray[16] = rasiValueF;
				pGhatakArray[17] = rasiValueG;
				pGhatakArray[18] = rasiValueH;
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Driver routine which calculates Birth Details - Page 91
		/// </summary>
		public void CallBirthDetailsCalc(out double[] pBirthDetailArray, out double pSRDays)
		{
			Astronomy objAstro = default(Astronomy);
			pBirthDetailArray = new double[2];
			pSRDays = 0;

			try
			{

				objAstro = new Astronomy();

				// Weekday 0 to 6 by the same formula as the hora routine without the +1, truncated
				// to a whole number through the short cast.
				pBirthDetailArray[0] = (short)(Astronomy.Modulo(GlobalFunction.ActiveSet.DayNum + GlobalFunction.ActiveSet.dZone / 360d - GlobalFunction.ActiveSet.TCor / 24d - 1d, 7d));
				// Birth time converted by TimeToGhati from the date and time of birth.
				pBirthDetailArray[1] = objAstro.TimeToGhati(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);

				// The raw SunRise value is returned, not converted by TimeNum.
				pSRDays = objAstro.SunRise(GlobalFunction.ActiveSet.DayNum);
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Driver routine which calculates Sun position Details - Page 93
		/// </summary>
		public void CallSunPositionCalc(out double[] pSunPosArray)
		{

			double sunSet = default(double), sunRise = default(double), calcValue = default(double), sunLongitude = default(double);
			Astronomy objAstro = default(Astronomy);

			pSunPosArray = new double[12];

			try
			{

				objAstro = new Astronomy();
				// SetAstroData is called before the equation of time and sunrise are computed.
				objAstro.SetAstroData();

				pSunPosArray[0] = objAstro.EquTime(GlobalFunction.ActiveSet.DayNum);
				pSunPosArray[1] = GlobalFunction.ActiveSet.Rlst;

				sunRise = objAstro.SunRise(GlobalFunction.ActiveSet.DayNum);
				sunSet = objAstro.SunSet(GlobalFunction.ActiveSet.DayNum);

				pSunPosArray[2] = sunRise;
				pSunPosArray[3] = sunSet;

				// Day length in decimal hours from the TimeNum forms of sunset and sunrise.
				calcValue = objAstro.TimeNum(sunSet) - objAstro.TimeNum(sunRise);

				pSunPosArray[4] = objAstro.SunRise(GlobalFunction.ActiveSet.DayNum);
				pSunPosArray[5] = objAstro.SunSet(GlobalFunction.ActiveSet.DayNum);
				pSunPosArray[6] = calcValue;

				// Sun longitude shifted by ActiveSet.Dayan and wrapped to 0–360; the three values
				// below truncate divisions of it through the short cast, and the +1 - 1 cancels.
				sunLongitude = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[1] + GlobalFunction.ActiveSet.Dayan, 360);

				// Gives 0 or 1 depending on which half the longitude + 90 falls in; longitude 100
				// gives 190/180 = 1.05, so 1.
				pSunPosArray[7] = (short)(Astronomy.Modulo(sunLongitude + 90, 360) / 180d + 1 - 1);
				// Gives 0 below 180 degrees and 1 from 180; longitude 100 gives 0.
				pSunPosArray[8] = (short)(sunLongitude / 180d + 1 - 1);
				// Sixty-degree sector 0 to 5 of the longitude + 90; longitude 100 gives 190/60 =
				// 3.17, so 3.
				pSunPosArray[9] = (short)(Astronomy.Modulo(sunLongitude + 90, 360) / 60d + 1 - 1);

				// Here the branch tests OptAyanamsaIndex itself, while CallPlanetDegreeCalc tests
				// the index looked up from the name.
				if (GlobalFunction.OptAyanamsaIndex > 0)
					calcValue = objAstro.CalcCustomAyanamsa(GlobalFunction.ActiveSet.DayNum, GlobalFunction.OptAyanamsaIndex);
				else
					calcValue = objAstro.CalcAyanamsa(GlobalFunction.ActiveSet.DayNum) + objAstro.CalcNutation(GlobalFunction.ActiveSet.DayNum);

				pSunPosArray[10] = calcValue;
				// The name-derived index is stored as a double in the last slot.
				pSunPosArray[11] = objAstro.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);

			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Driver routine which calculates Tara Chakra Details - Page 107
		/// </summary>
		public void CallTaraChakraCalc(out byte[] pCol1, out byte[] pCol2, out byte[] pCol3)
		{
			int iCount = default(int);
			pCol1 = new byte[9];
			pCol2 = new byte[9];
			pCol3 = new byte[9];

			try
			{

				for (iCount = 0; iCount <= 8; iCount++)
				{
					// Three columns of nine consecutive nakshatras starting at the Moon's 0-based
					// nakshatra, offset by 0, 9 and 18 and wrapped at 27, so together they list
					// all 27 once; a Moon nakshatra of 20 gives 19–26 and 0, then 1–9, then 10–18.
					pCol1[iCount] = (byte)((GlobalFunction.ActiveSet.Nakshatra[2] - 1 + iCount) % 27);
					pCol2[iCount] = (byte)((GlobalFunction.ActiveSet.Nakshatra[2] - 1 + iCount + 9) % 27);
					pCol3[iCount] = (byte)((GlobalFunction.ActiveSet.Nakshatra[2] - 1 + iCount + 18) % 27);
				}
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Driver routine which calculates Graha Taras - Page 109
		/// </summary>
		public void CallGrahTaraCalc(out byte[] pTara)
		{
			int iCount = default(int);
			pTara = new byte[10];

			try
			{

				for (iCount = 1; iCount <= 9; iCount++)
				{
					// Distance of each planet's nakshatra from that of index 2, reduced mod 9;
					// index 2 compared with itself gives 0, a nakshatra of 25 against 20 gives 5,
					// and slot 0 stays 0.
					pTara[iCount] = (byte)(Astronomy.Modulo(GlobalFunction.ActiveSet.Nakshatra[iCount] - GlobalFunction.ActiveSet.Nakshatra[2], 9));
				}
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Driver routine which calculates RahuKaal time, Yam Kaal, Gulika Kaal, Sun rise, Sunset, Day Duration, Hora, Chaugharia & Day number
		/// </summary>
		/// <param name="RahuKalStart">Rahu Kaal Start Time</param>
		/// <param name="RahuKalEnd">Rahu Kaal End Time</param>
		/// <param name="YamKalStart">Yamghanda Kaal Start Time</param>
		/// <param name="YamKalEnd">Yamghanda Kaal End Time</param>
		/// <param name="GulikKalStart">Gulika Kaal Start Time</param>
		/// <param name="GulikKalEnd">Gulika Kaal End Time</param>
		/// <param name="SR">Sun Rise</param>
		/// <param name="SS">Sun Set</param>
		/// <param name="DayDur">Day Duration</param>
		/// <param name="Hora">Hora</param>
		/// <param name="Chaugharia">Chaugharia</param>
		/// <param name="DayNumber">DayNumber</param>
		public void CallRahuKaalCalc(out double RahuKalStart, out double RahuKalEnd, out double YamKalStart, out double YamKalEnd, out double GulikKalStart, out double GulikKalEnd, out double SR, out double SS, out double DayDur, out byte Hora, out byte Chaugharia, out byte DayNumber)
		{
			byte[] rahuKaalPart;
			Astronomy objAstro;

			RahuKalStart = 0;
			RahuKalEnd = 0;
			YamKalStart = 0;
			YamKalEnd = 0;
			GulikKalStart = 0;
			GulikKalEnd = 0;
			SR = 0;
			SS = 0;
			DayDur = 0;
			Hora = 0;
			Chaugharia = 0;
			DayNumber = 0;

			try
			{
				// Indexed by DayNumber 1 to 7, so entry 0 is never used; the value is the number
				// of eighths of the day from sunrise to the start of Rahu Kaal.
				rahuKaalPart = new byte[] { 2, 7, 1, 6, 4, 5, 3, 2 };
				objAstro = new Astronomy();

				// The hora and chaugharia helpers run first; the chaugharia is then made 0-based.
				Hora = CalcHoraNumber();
				Chaugharia = CalcChaughariaNumber();
				Chaugharia = (byte)(Chaugharia - 1);

				// OptSunRise is cleared again before the sunrise and sunset used for the periods
				// are read.
				GlobalFunction.ActiveSet.OptSunRise = false;
				SR = objAstro.SunRise(GlobalFunction.ActiveSet.DayNum);
				SS = objAstro.SunSet(GlobalFunction.ActiveSet.DayNum);
				DayDur = objAstro.TimeNum(SS) - objAstro.TimeNum(SR);

				// Weekday 1 to 7 by the same formula as the other routines.
				DayNumber = (byte)(Astronomy.Modulo(GlobalFunction.ActiveSet.DayNum + GlobalFunction.ActiveSet.dZone / 360d - GlobalFunction.ActiveSet.TCor / 24d - 1d, 7d) + 1d);

				// Each period lasts one eighth of the day length; with a 12-hour day and DayNumber
				// 3 the table gives 1, so Rahu Kaal runs from sunrise + 1.5 h to sunrise + 3 h.
				RahuKalStart = DayDur / 8d * rahuKaalPart[DayNumber] + objAstro.TimeNum(objAstro.SunRise(GlobalFunction.ActiveSet.DayNum));
				RahuKalEnd = RahuKalStart + DayDur / 8d;

				// Yam Kaal starts (12 - DayNumber) mod 7 eighths after sunrise: DayNumber 1 gives
				// 4 and DayNumber 5 gives 0, that is at sunrise.
				YamKalStart = DayDur / 8d * ((12 - DayNumber) % 7) + objAstro.TimeNum(objAstro.SunRise(GlobalFunction.ActiveSet.DayNum));
				YamKalEnd = YamKalStart + DayDur / 8d;

				// Gulika Kaal starts 7 - DayNumber eighths after sunrise: DayNumber 1 gives 6 and
				// DayNumber 7 gives 0.
				GulikKalStart = DayDur / 8d * (7 - DayNumber) + objAstro.TimeNum(objAstro.SunRise(GlobalFunction.ActiveSet.DayNum));
				GulikKalEnd = GulikKalStart + DayDur / 8d;
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Driver routine which calculates 3 types of friendship 1. Naisargik Maitri 2. Tatkalin Maitri 3. Panchadha Maitri
		/// </summary>
		/// <param name="FriendShipType">FriendShipType - P - Permanent, T - Temporary, F - Five Fold</param>
		/// <param name="pFriendshipArray">Output array</param>
		public void CallFriendShipCalc(char FriendShipType, out byte[][] pFriendshipArray)
		{
			Astronomy objAstro = default(Astronomy);
			int i = default(int), j = default(int);

			// Row 0 is left null; rows 1 to 9 each get 10 entries, indexed by planet from 1.
			pFriendshipArray = new byte[10][];
			for (int i2 = 1; i2 <= 9; i2++)
				pFriendshipArray[i2] = new byte[10];

			try
			{

				objAstro = new Astronomy();

				// When FriendshipCalcFlag is false, BhavaCalc is called before the friendship
				// arrays below are read.
				if (GlobalFunction.ActiveSet.FriendshipCalcFlag == false)
					objAstro.BhavaCalc();

				for (i = 1; i <= 9; i++)
				{
					for (j = 1; j <= 9; j++)
					{
						// The source indices are kept as [j][i]: permanent values are shifted by
						// 2, five-fold values by 1, and temporary values are copied; any other
						// type character leaves the matrix zero.
						switch (FriendShipType)
						{
							case 'P':
								pFriendshipArray[j][i] = (byte)(GlobalFunction.ActiveSet.FriendPermanent[j][i] + 2);
								break;
							case 'T':
								pFriendshipArray[j][i] = (byte)(GlobalFunction.ActiveSet.ttklk[j][i]);
								break;
							case 'F':
								pFriendshipArray[j][i] = (byte)(GlobalFunction.ActiveSet.FriendFiveFold[j][i] + 1);
								break;
						}

					}
				}
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Driver routine which calculates aspects of Planets on Planets, Bhava Madhya or Cusps
		/// </summary>
		/// <param name="AType">Aspect Type = 1 - Planets, 2 - Bhava Madhya, 3 - Cusp </param>
		/// <param name="pAspectArray">Output array</param>
		public void CallAspectsCalc(short AType, out short[][] pAspectArray)
		{

			short d, e, k, b, TempVal;
			// Indices 1 to 10 pair each aspect angle in aa with its tolerance in a; index 1 is 0
			// degrees with a 15-degree window.
			short[] aa = new short[] { 0, 0, 180, 60, 90, 120, 45, 150, 40, 72, 135 };
			short[] a = new short[] { 0, 15, 15, 6, 6, 6, 1, 1, 1, 1, 1 };
			double[] DegVal = new double[13];
			// Three matrices are filled, one per target kind; aspectmat4 is never filled, so an
			// unknown AType returns all zeros.
			short[][] aspectmat1 = new short[13][];
			short[][] aspectmat2 = new short[13][];
			short[][] aspectmat3 = new short[13][];
			short[][] aspectmat4 = new short[13][];


			//'Malefic or Benefic Aspects
			for (byte i2 = 0; i2 < 13; i2++)
			{
				aspectmat1[i2] = new short[13];
				aspectmat2[i2] = new short[13];
				aspectmat3[i2] = new short[13];
				aspectmat4[i2] = new short[13];
			}

			House_KP houseMath = new House_KP();

			// Assigned before the try so the out value is a zero matrix even if the calculation
			// throws.
			pAspectArray = aspectmat4;

			try
			{

				//'Populate BhavaMadhya
				houseMath.FillBhava(GlobalFunction.ActiveSet.Cusp[1], GlobalFunction.ActiveSet.Cusp[10]);

				//'Calculation Logic
				for (TempVal = 0; TempVal <= 2; TempVal++)
				{

					//'Fill Up DegVal array with Planet/Ascedant or Cusp or bhavmadhya degrees
					for (e = 1; e <= 12; e++)
					{
						// All three target kinds are computed on every call (0 planets, 1 bhava
						// middles, 2 cusps), though only the one chosen by AType is returned.
						if (TempVal == 0)
						{
							DegVal[e] = GlobalFunction.ActiveSet.PlanetDegree[e];
						}
						else if (TempVal == 1)
						{
							DegVal[e] = houseMath.BhavaMiddle[e];
						}
						else if (TempVal == 2)
						{
							DegVal[e] = GlobalFunction.ActiveSet.Cusp[e];
						}
					}

					//'Loop Thru both Planets and Cusp and Check whether it is having Aspect or not
					for (d = 1; d <= 12; d++)
					{
						for (e = 1; e <= 12; e++)
						{
							k = 0;
							// Only a planet compared with itself is skipped and set to 0; the
							// inner TempVal test always takes its first branch.
							if (TempVal == 0 && d == e)
							{
								if (TempVal == 0)
								{
									aspectmat1[d][e] = k;
								}
								else if (TempVal == 1)
								{
									aspectmat2[d][e] = k;
								}
								else if (TempVal == 2)
								{
									aspectmat3[d][e] = k;
								}
							}
							else
							{

								// Angle from source planet d to target e, always measured from the
								// planet's degree, even for bhava and cusp targets; planet at 10
								// and target at 200 gives 190.
								var aspdeg = Astronomy.Modulo(DegVal[e] - GlobalFunction.ActiveSet.PlanetDegree[d], 360);

								// Planets 3, 5 and 7 have two extra 30-degree windows each (k 11
								// to 16); outside them, and for every other planet, the normal
								// angles below are tried.
								switch (d)
								{
									//'Special Aspects
									case 3:
										if (aspdeg >= 75 & aspdeg <= 105)
										{
											k = 11;
										}
										else if (aspdeg >= 195 & aspdeg <= 225)
										{
											k = 12;
										}
										else {
											k = 0;
										}
										break;
									case 5:
										if (aspdeg >= 105 & aspdeg <= 135)
										{
											k = 13;
										}
										else if (aspdeg >= 225 & aspdeg <= 255)
										{
											k = 14;
										}
										else {
											k = 0;
										}
										break;
									case 7:
										if (aspdeg >= 45 & aspdeg <= 75)
										{
											k = 15;
										}
										else if (aspdeg >= 255 & aspdeg <= 285)
										{
											k = 16;
										}
										else {
											k = 0;
										}
										break;
									default:
										k = 0;
										break;
								}

								//'Normal Aspects when no Special Aspect is found
								if (k == 0)
								{
									// The windows do not overlap, so at most one b matches; aspdeg
									// 93 falls in 90 ± 6 and gives k 4, and an angle outside every
									// window leaves k 0.
									for (b = 1; b <= 10; b++)
									{
										var lb = aa[b] - a[b];
										var ub = aa[b] + a[b];
										if (b == 1)
										{
											if (lb < 0)
												lb += 360;
											// The 0-degree window crosses 0, so it is tested with
											// OR: from 345 to 360 or from 0 to 15.
											if (aspdeg >= lb || aspdeg <= ub)
												k = b;
										}
										else if (aspdeg >= lb && aspdeg <= ub)
											k = b;
									}
								}

								if (TempVal == 0)
								{
									aspectmat1[d][e] = k;
								}
								else if (TempVal == 1)
								{
									aspectmat2[d][e] = k;
								}
								else if (TempVal == 2)
								{
									aspectmat3[d][e] = k;
								}
							}
						}
					}

					//'----------------------------------------------------------------------------
					//'Aspects between Planet and Planet or BhavaMadhya and BhavaMadhya or Cusp and Cusp
					//'variable aa = Aspect Angle
					//'variable a = Aspect Error Range
					//'Loop thru Each and Check whether it has any kind of aspect or not.
					//'Index Number depends upon the aspect leads to the kind of aspect and how much error angle is limited
					//'Store the result in aspectmat 1, 2 & 3
					//'----------------------------------------------------------------------------


				}

				// Only AType 1 to 3 return a filled matrix.
				switch (AType)
				{
					case 1:
						pAspectArray = aspectmat1;
						break;
					case 2:
						pAspectArray = aspectmat2;
						break;
					case 3:
						pAspectArray = aspectmat3;
						break;
					default:
						pAspectArray = aspectmat4;
						break;
				}


			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Driver Routine which calculates aspects with their strengths
		/// </summary>
		/// <param name="AType">Aspect Type = 1 - Planets, 2 - Bhava Madhya, 3 - Cusp </param>
		/// <param name="pAspectArray">Output Array</param>
		/// <param name="pDegVal">Output Degree Array</param>
		/// <param name="pStrnth">Output Strength Array</param>
		public void CallAspectsCalc(short AType, out short[][] pAspectArray, out double[] pDegVal, out double[][] pStrnth)
		{

			short d, e, k, b;
			short[] aa = new short[] { 0, 0, 180, 60, 90, 120, 45, 150, 40, 72, 135 };
			short[] a = new short[] { 0, 15, 15, 6, 6, 6, 1, 1, 1, 1, 1 };
			// Full strength for each normal aspect index, paired with aa and a.
			short[] Str = new short[] { 0, 10, 10, 3, 3, 3, 1, 1, 1, 1, 1 };
			double[] DegVal = new double[13];
			short[][] aspectmat1 = new short[13][];
			short[][] aspectmat2 = new short[13][];
			short[][] aspectmat3 = new short[13][];
			short[][] aspectmat4 = new short[13][];


			//'Malefic or Benefic Aspects
			pStrnth = new double[13][];

			for (byte i2 = 0; i2 < 13; i2++)
			{
				aspectmat1[i2] = new short[13];
				aspectmat2[i2] = new short[13];
				aspectmat3[i2] = new short[13];
				aspectmat4[i2] = new short[13];
				pStrnth[i2] = new double[13];
			}

			pDegVal = new double[13];
			House_KP houseMath = new House_KP();

			// Set before the try so the out value is a zero matrix if the calculation throws.
			pAspectArray = aspectmat4;

			try
			{

				//'Populate BhavaMadhya
				houseMath.FillBhava(GlobalFunction.ActiveSet.Cusp[1], GlobalFunction.ActiveSet.Cusp[10]);


				//'Fill Up pDegVal output array with Planet/Ascedant or Cusp or bhavmadhya degrees
				for (e = 1; e <= 12; e++)
				{
					// Only AType 1 to 3 fill pDegVal; any other value leaves it all zero.
					if (AType == 1)
					{
						pDegVal[e] = GlobalFunction.ActiveSet.PlanetDegree[e];
					}
					else if (AType == 2)
					{
						pDegVal[e] = houseMath.BhavaMiddle[e];
					}
					else if (AType == 3)
					{
						pDegVal[e] = GlobalFunction.ActiveSet.Cusp[e];
					}
				}

				//'Populate DegVal(1-12) with the respective Degs from PlanetDegree, Bhava Madhya Degs and Cusp Degs
				for (e = 1; e <= 12; e++)
				{
					// Fills DegVal with the same values as pDegVal; unlike the other overload,
					// only the target kind chosen by AType is computed.
					if (AType == 1)
					{
						DegVal[e] = GlobalFunction.ActiveSet.PlanetDegree[e];
					}
					else if (AType == 2)
					{
						DegVal[e] = houseMath.BhavaMiddle[e];
					}
					else if (AType == 3)
					{
						DegVal[e] = GlobalFunction.ActiveSet.Cusp[e];
					}
				}

				for (d = 1; d <= 12; d++)
				{
					for (e = 1; e <= 12; e++)
					{
						k = 0;
						if (AType == 1 && d == e)
						{
							if (AType == 1)
							{
								aspectmat1[d][e] = k;
							}
							else if (AType == 2)
							{
								aspectmat2[d][e] = k;
							}
							else if (AType == 3)
							{
								aspectmat3[d][e] = k;
							}
						}
						else
						{

							// Angle from planet d to target e, the same as in the other overload.
							var aspdeg = Astronomy.Modulo(DegVal[e] - GlobalFunction.ActiveSet.PlanetDegree[d], 360);
							switch (d)
							{
								//'Special Aspects
								case 3:
									if (aspdeg >= 75 & aspdeg <= 105)
									{
										k = 11;
										// Strength is 10 * cos(6 * deviation from the exact
										// angle), so it falls from 10 at the exact angle to 0 at
										// the ±15-degree edge; aspdeg 95 gives deviation 5, cos 30
										// degrees, about 8.66. Because 360 * 6 is a multiple of
										// 360, the mod 360 wrap does not change the cosine.
										var aspIndex = Astronomy.Modulo(aspdeg - 90, 360);
										var aspConv = aspIndex * 90 / 15 * Math.PI / 180;
										//'Strength - 10 for special aspects
										pStrnth[d][e] = Math.Cos(aspConv) * 10;
									}
									else if (aspdeg >= 195 & aspdeg <= 225)
									{
										k = 12;
										var aspIndex = Astronomy.Modulo(aspdeg - 210, 360);
										var aspConv = aspIndex * 90 / 15 * Math.PI / 180;
										//'Strength - 10 for special aspects
										pStrnth[d][e] = Math.Cos(aspConv) * 10;

									}
									else {
										k = 0;
										//'Strength - not regular aspect
										pStrnth[d][e] = 0;
									}
									break;
								case 5:
									if (aspdeg >= 105 & aspdeg <= 135)
									{
										k = 13;
										var aspIndex = Astronomy.Modulo(aspdeg - 120, 360);
										var aspConv = aspIndex * 90 / 15 * Math.PI / 180;
										//'Strength - 10 for special aspects
										pStrnth[d][e] = Math.Cos(aspConv) * 10;
									}
									else if (aspdeg >= 225 & aspdeg <= 255)
									{
										k = 14;
										var aspIndex = Astronomy.Modulo(aspdeg - 240, 360);
										var aspConv = aspIndex * 90 / 15 * Math.PI / 180;
										//'Strength - 10 for special aspects

										pStrnth[d][e] = Math.Cos(aspConv) * 10;
									}
									else {
										k = 0;
										//'Strength - not regular aspect
										pStrnth[d][e] = 0;
									}
									break;
								case 7:
									if (aspdeg >= 45 & aspdeg <= 75)
									{
										k = 15;
										var aspIndex = Astronomy.Modulo(aspdeg - 60, 360);
										var aspConv = aspIndex * 90 / 15 * Math.PI / 180;
										//'Strength - 10 for special aspects
										pStrnth[d][e] = Math.Cos(aspConv) * 10;
									}
									else if (aspdeg >= 255 & aspdeg <= 285)
									{
										k = 16;
										var aspIndex = Astronomy.Modulo(aspdeg - 270, 360);
										var aspConv = aspIndex * 90 / 15 * Math.PI / 180;
										//'Strength - 10 for special aspects
										pStrnth[d][e] = Math.Cos(aspConv) * 10;
									}
									else {
										k = 0;
										//'Strength - not regular aspect
										pStrnth[d][e] = 0;
									}
									break;
								default:
									k = 0;
									break;
							}

							//'Normal Aspects when no Special Aspect is found
							if (k == 0)
							{
								//'Strength - not regular aspect
								pStrnth[d][e] = 0;
								// The same non-overlapping window search as in the other overload.
								for (b = 1; b <= 10; b++)
								{
									var lb = aa[b] - a[b];
									var ub = aa[b] + a[b];
									if (b == 1)
									{
										if (lb < 0)
											lb += 360;
										if (aspdeg >= lb || aspdeg <= ub)
											k = b;
									}
									else if (aspdeg >= lb && aspdeg <= ub)
										k = b;
								}

								// The deviation is scaled so the window edge maps to 90 degrees,
								// giving strength Str[k] at the exact angle and 0 at the edge;
								// aspdeg 93 with k 4 gives 3 * 90 / 6 = 45 degrees, cos 0.707 * 3,
								// about 2.12.
								if (k > 0)
								{
									var aspIndex = Astronomy.Modulo(aspdeg - aa[k], 360);
									// For every tolerance in a, 90 / a[k] is a whole number, so a
									// deviation wrapped to near 360 gives the same cosine as the
									// matching negative deviation.
									var aspConv = aspIndex * 90 / a[k] * Math.PI / 180;
									//'Strength - multiple 10 with aspect strength for normal aspects
									pStrnth[d][e] = Math.Cos(aspConv) * Str[k];
								}
							}

							if (AType == 1)
							{
								aspectmat1[d][e] = k;
							}
							else if (AType == 2)
							{
								aspectmat2[d][e] = k;
							}
							else if (AType == 3)
							{
								aspectmat3[d][e] = k;
							}
						}
					}
				}

				//'Results
				switch (AType)
				{
					case 1:
						pAspectArray = aspectmat1;
						break;
					case 2:
						pAspectArray = aspectmat2;
						break;
					case 3:
						pAspectArray = aspectmat3;
						break;
					default:
						pAspectArray = aspectmat4;
						break;
				}


			}
			catch (Exception ex)
			{
			}
		}
		#endregion
		#endregion
	}
}
