/*
 * Turns the active chart's planet longitudes and natal signs into 13-byte arrays for divisional
 * and special charts; in most charts each entry is a sign from 1 to 12 and index 0 is the
 * ascendant. Both ShowChart overloads first run whatever the chart number needs: chalit planets
 * for 61, 62 and 65, and Ashtakvarga for 70–78 when its flag is clear. They then pick a source by
 * package type. Type 13 goes to ShowMundaneChart, type 3 goes to ShowVarshphalChart in the
 * overload that takes a VarshPhal, and anything else goes to a switch on the chart number.
 * Everything is read from the shared GlobalFunction.ActiveSet, so it must hold the chart being
 * drawn before any call. FillAshtakvargaChart repeats the 70–78 cases for tables the caller passes
 * in, and reports failure by returning false instead of throwing.
 */
using System;

namespace DallaRa
{
	/// <summary>
	/// Builds the sign arrays of the divisional and special charts.
	/// </summary>
	public class LeoChart
	{
		/// <summary>
		/// Builds the array for ChartNo and also hands back ChalitCuspRasi and ChalitRasi from a
		/// House_KP created here, on which CalcChalitPlanets runs only for 61, 62 and 65. An
		/// unknown chart number throws, and the catch rethrows, so the exception reaches the caller
		/// unchanged.
		/// </summary>
		public void ShowChart(byte ChartNo, out byte[] pChartArray, out byte[] pPlanetBhavaRasi, out byte[] pCUSPRASI, ref VarshPhal varsh)
		{
			// The outputs start as null so every out parameter is assigned; their real values are
			// set only after the chart has been built.
			pChartArray = null;
			pPlanetBhavaRasi = null;
			pCUSPRASI = null;
			try
			{
				LalKitab o = new LalKitab();
				House_KP house1 = new House_KP();
				// Ten slots that LalKitab.GetVarshHouses fills in cases 33 and 34; case 34 reads
				// indices 0 and 2 as the reference pair for its shift.
				byte[] convertedbavaInRasi = new byte[10];
				// This is a reference to the live natal sign array, not a copy, so the cases only
				// read it and write their results into ChartArray.
				byte[] DefaultRasi = GlobalFunction.ActiveSet.Rasi;
				// A fresh array of zeros, so any index a case leaves unwritten, such as 10–12 in
				// case 34, stays 0; case 82 replaces it entirely.
				byte[] ChartArray = new byte[13];
				// Cases 61 and 62 read house1's chalit data, so it has to be computed before the
				// switch runs.
				if (ChartNo == 61 || ChartNo == 62 || ChartNo == 65)
				{
					house1.CalcChalitPlanets();
				}
				if (ChartNo >= 70 && ChartNo <= 78)
				{
					Astronomy a = new Astronomy();
					// The SarvAshtak and PPOS tables that cases 70–78 read are computed once and
					// reused while AshtakVargaCalcFlag is set.
					if (!GlobalFunction.ActiveSet.AshtakVargaCalcFlag) a.CalcAshtakVarga();
				}
				// Packages 3 and 13 skip the switch; ShowVarshphalChart has its own numbering, in
				// which 1 and 13 are special.
				if (GlobalFunction.gPackageType == 3) ShowVarshphalChart(ChartNo, out ChartArray, ref varsh);
				else if (GlobalFunction.gPackageType == 13) ShowMundaneChart(ChartNo, out ChartArray);
				else
					switch (ChartNo)
					{
						case 0:
							for (int i = 0; i < 13; i++) ChartArray[i] = DefaultRasi[i];
							// With package type 6 and a nonzero KPNo, the ascendant becomes the
							// sign of cusp 1: 95° gives floor(95/30)+1 = 4.
							if (GlobalFunction.gPackageType == 6 && GlobalFunction.ActiveSet.KPNo != 0) ChartArray[0] = (byte)(Math.Floor(GlobalFunction.ActiveSet.Cusp[1] / 30D) + 1D);
							break;
						case 2:
							// Hora gives only 4 or 5. At 10°, (int)(55/60) is 0, so (10+45)/30+4 =
							// 5.83, which becomes 5. At 20°, (int)(65/60) is 1, so (20−60+45)/30+4
							// = 4.17, which becomes 4. The 60° wrap makes the result switch at
							// 15°, 45°, 75° and so on.
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)((GlobalFunction.ActiveSet.PlanetDegree[i] - (int)((GlobalFunction.ActiveSet.PlanetDegree[i] + 45D) / 60D) * 60 + 45D) / 30D + 4D);
							break;// Hora - 2
						case 3:
							// Splits each sign into three 10° parts and moves 4 signs per part
							// from the planet's own sign. Sign 1 at 25° is part 2, so (0+8) mod 12
							// + 1 = 9.
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo(DefaultRasi[i] - 1 + 4 * (int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30D) / 10D), 12D) + 1D);
							break;// Drekkana - 3
						case 4:
							// Uses 7.5° parts and 3 signs per part. Sign 2 at 20°: 20·4/30 = 2.67,
							// truncated to 2, so (1+6) mod 12 + 1 = 8.
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo(DefaultRasi[i] - 1 + 3 * (int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30D) * 4D / 30D), 12D) + 1D);
							break;// Chaaturthamsa - 4
						case 5:
							// Uses 6° parts counted from a fixed start: 6 for signs 1, 3, 5… (even
							// zero-based index) and 1 for the others. Sign 1 at 13°: 13·5/30 → 2,
							// so (2+6) mod 12 + 1 = 9.
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo((int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30D) * 5D / 30D) + (((DefaultRasi[i] - 1) % 2 == 0) ? 6 : 1), 12D) + 1D);
							break;// Panchamsa - 5
						case 6:
							// Cases 6, 7, 8, 9, 11, 13, 14 and 16 use the full longitude:
							// floor(longitude·n/30) is counted from the first sign and wraps every
							// 12. For n = 6, 100° gives 20, so 20 mod 12 + 1 = 9.
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo((int)(GlobalFunction.ActiveSet.PlanetDegree[i] * 6D / 30D), 12D) + 1D);
							break;// Shashtamsa - 6
						case 7:
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo((int)(GlobalFunction.ActiveSet.PlanetDegree[i] * 7D / 30D), 12D) + 1D);
							break;// Saptamsha - 7
						case 8:
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo((int)(GlobalFunction.ActiveSet.PlanetDegree[i] * 8D / 30D), 12D) + 1D);
							break;// Ashtamamsha - 8
						case 9:
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo((int)(GlobalFunction.ActiveSet.PlanetDegree[i] * 9D / 30D), 12D) + 1D);
							// At 100°, 100·9/30 = 30, so 30 mod 12 + 1 = 7. With package 6 and a
							// nonzero KPNo, the ascendant is recomputed from cusp 1 by the same
							// formula.
							if (GlobalFunction.gPackageType == 6 && GlobalFunction.ActiveSet.KPNo != 0) ChartArray[0] = (byte)(Astronomy.Modulo((int)(GlobalFunction.ActiveSet.Cusp[1] * 9D / 30D), 12D) + 1D);
							break;// Navamsha - 9, 0 = Lagna
						case 10:
							// Uses 3° parts, counted from the planet's own sign for an even
							// zero-based index and from 8 signs further on otherwise. Sign 2 at
							// 7°: 2 + 8 + 1 = 11, so 11 mod 12 + 1 = 12.
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo((int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30D) * 10D / 30D) + (DefaultRasi[i] - 1) % 2 * 8 + (DefaultRasi[i] - 1), 12D) + 1D);
							break;// DaSamsha - 10
						case 11:
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo((int)(GlobalFunction.ActiveSet.PlanetDegree[i] * 11D / 30D), 12D) + 1D);
							break;// Ekadasamsa - 11
						case 12:
							// Uses 2.5° parts counted on from the planet's own sign. Sign 5 at
							// 29°: 29·12/30 = 11.6 → 11, so (4+11) mod 12 + 1 = 4.
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo(DefaultRasi[i] - 1 + (int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30D) * 12D / 30D), 12D) + 1D);
							break;// DwaDasamsa - 12
						case 13:
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo((int)(GlobalFunction.ActiveSet.PlanetDegree[i] * 16D / 30D), 12D) + 1D);
							break;// Shodasamsha - 16
						case 14:
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo((int)(GlobalFunction.ActiveSet.PlanetDegree[i] * 20D / 30D), 12D) + 1D);
							break;// VimSamsa - 20
						case 15:
							// Uses 1.25° parts starting 4 signs on for an even zero-based index
							// and 3 otherwise. Sign 1 at 0.5° gives 0 + 4, so the result is 5.
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo((int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30D) * 24D / 30D) + (((DefaultRasi[i] - 1) % 2 == 0) ? 4 : 3), 12D) + 1D);
							break;// ChaturVimSamsa - 24
						case 16:
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo((int)(GlobalFunction.ActiveSet.PlanetDegree[i] * 27D / 30D), 12D) + 1D);
							break;// Bhasamsha, Saptavimsamsa - 27
						case 17:
							for (int i = 0; i <= 12; i++)
							{
								// The spans are unequal and the result comes straight from the two
								// ladders without wrapping, so it is one of 1, 3, 7, 9, 11 or 2,
								// 6, 8, 10, 12. Each bound is strict: exactly 5° falls into the
								// second band.
								double degree = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30D);
								int rasi = DefaultRasi[i] - 1;
								int rtn;
								// Signs at an even zero-based index use the first ladder. Sign 2
								// at 11° uses the second ladder and, being under 12°, gives 6.
								if (rasi % 2 == 0)
								{
									if (degree < 5D) rtn = 1;
									else if (degree < 10D) rtn = 11;
									else if (degree < 18D) rtn = 9;
									else if (degree < 25D) rtn = 3;
									else rtn = 7;
								}
								else
								{
									if (degree < 5D) rtn = 2;
									else if (degree < 12D) rtn = 6;
									else if (degree < 20D) rtn = 12;
									else if (degree < 25D) rtn = 10;
									else rtn = 8;
								}
								ChartArray[i] = (byte)rtn;
							}
							break;// Trimsamsa - 30
						case 18:
							// Uses 0.75° parts, with an offset of 6 for an odd zero-based index.
							// Sign 2 at 1°: 1·40/30 → 1, and 1+6 = 7, so the result is 8.
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo((int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30D) * 40D / 30D) + (((DefaultRasi[i] - 1) % 2 == 0) ? 0 : 6), 12D) + 1D);
							break;// Khavedamsha - 40
						case 19:
							// Uses parts of two thirds of a degree, starting at an offset of 0, 4
							// or 8 by zero-based index mod 3. Sign 3 at 2°: 2·45/30 = 3, and 3+8 =
							// 11, so the result is 12.
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo((int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30D) * 45D / 30D) + ((DefaultRasi[i] - 1) % 3 * 4), 12D) + 1D);
							break;// Akshavedamsha - 45
						case 20:
							// Uses half-degree parts counted from the planet's own sign. Sign 3 at
							// 17.4°: 34.8 → 34, so (2+34) mod 12 + 1 = 1.
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo(DefaultRasi[i] - 1 + (int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30D) * 2D), 12D) + 1D);
							break;// Shashtyamsa - 60
						case 31:
							// Turns each of the first ten entries into a house counted from the
							// ascendant sign, so entry 0 becomes 1. With the ascendant in 5 and a
							// planet in 8, (8−5) mod 12 + 1 = 4.
							for (int i = 0; i <= 9; i++) ChartArray[i] = (byte)(Astronomy.Modulo(DefaultRasi[i] - DefaultRasi[0], 12D) + 1D);
							for (int i = 10; i <= 12; i++) ChartArray[i] = 0;
							break;
						case 32:
							// mrit is the step that moves the sign at index 2 onto the ascendant
							// sign; entries 1–9 all move by it, and a result of 0 is read as 12.
							// Ascendant 5 with index 2 in sign 2 gives mrit 3, so a planet in 10
							// gives 13 mod 12 = 1.
							int mrit = (int)Astronomy.Modulo(DefaultRasi[0] - DefaultRasi[2], 12D);
							ChartArray[0] = 1;
							for (int i = 1; i <= 9; i++)
							{
								int rasi = (int)Astronomy.Modulo(DefaultRasi[i] + mrit, 12D);
								if (rasi == 0) rasi = 12;
								ChartArray[i] = (byte)rasi;
							}
							for (int i = 10; i <= 12; i++) ChartArray[i] = 0;
							break;
						case 33:
							// Copies the house positions for GlobalFunction.LKVarshYear as given;
							// entry 0 is fixed at 1 and entries 10–12 are cleared.
							o.GetVarshHouses(convertedbavaInRasi, GlobalFunction.LKVarshYear);
							ChartArray[0] = 1;
							for (int i = 1; i <= 9; i++) ChartArray[i] = convertedbavaInRasi[i];
							for (int i = 10; i <= 12; i++) ChartArray[i] = 0;
							break;
						case 34:
							o.GetVarshHouses(convertedbavaInRasi, GlobalFunction.LKVarshYear);
							// Applies the same shift as case 32, but to the converted houses
							// instead of the natal signs.
							int mritLK = (int)Astronomy.Modulo(convertedbavaInRasi[0] - convertedbavaInRasi[2], 12D);
							ChartArray[0] = 1;
							for (int i = 1; i <= 9; i++)
							{
								int rasi = (int)Astronomy.Modulo(convertedbavaInRasi[i] + mritLK, 12D);
								if (rasi == 0) rasi = 12;
								ChartArray[i] = (byte)rasi;
							}
							break;
						case 61:
							// This relies on CalcChalitPlanets having run before the switch.
							for (int i = 0; i < 13; i++) ChartArray[i] = house1.ChalitRasi[i];
							break;
						case 62:
							house1.KP_Cuspal_Chart();
							for (int i = 0; i < 13; i++)
							{
								// Each PlanetIncusp value is moved on by the whole signs before
								// cusp 1, and a result of 0 becomes 12. Cusp 9 with cusp 1 at 95°
								// gives (9+3) mod 12 = 0, so the entry is 12.
								ChartArray[i] = (byte)Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetIncusp[i] + Math.Floor(GlobalFunction.ActiveSet.Cusp[1] / 30D), 12D);
								if (ChartArray[i] == 0) ChartArray[i] = 12;
							}
							break;
						case 63:
							for (int i = 0; i <= 12; i++) ChartArray[i] = DefaultRasi[i];
							// Keeps the natal signs but puts the sign held at index 1 in the
							// ascendant slot; case 64 does the same with index 2.
							ChartArray[0] = DefaultRasi[1];
							break;
						case 64:
							for (int i = 0; i <= 12; i++) ChartArray[i] = DefaultRasi[i];
							ChartArray[0] = DefaultRasi[2];
							break;
						case 65:
							for (int i = 0; i < 13; i++) ChartArray[i] = DefaultRasi[i];
							if (GlobalFunction.gPackageType == 6 && GlobalFunction.ActiveSet.KPNo != 0) ChartArray[0] = (byte)(Math.Floor(GlobalFunction.ActiveSet.Cusp[1] / 30D) + 1D);
							break;
						case 81:
							ChartArray[0] = DefaultRasi[0];
							for (int i = 1; i <= 12; i++)
							{
								// The sign of house i is counted from the ascendant and passed to
								// Astronomy.RLord, and the returned value is used as an index into
								// DefaultRasi. The result lies as far beyond that entry's sign as
								// that sign lies beyond the house. Ascendant 1, house 1, entry in
								// sign 5 gives distance 4, so (4+4) mod 12 + 1 = 9.
								int rasi = (int)Astronomy.Modulo(DefaultRasi[0] - 1 + i - 1, 12D);
								rasi = Astronomy.RLord((byte)(rasi + 1));
								int distance = (int)Astronomy.Modulo(DefaultRasi[rasi] - (DefaultRasi[0] + i - 1), 12D);
								ChartArray[i] = (byte)(Astronomy.Modulo(DefaultRasi[rasi] - 1 + distance, 12D) + 1D);
							}
							break;
						case 82:
							Jamini j = new Jamini();
							// Jamini.CalcUpagrahaRasi supplies the whole array and replaces the
							// one allocated above.
							j.CalcUpagrahaRasi(out ChartArray);
							break;
						case 70:
							// Cases 70–78 put table values, not signs, in entries 1–12, cast to
							// byte, and leave the ascendant sign in entry 0. Each reads row 8;
							// case 78 reads PPOS[0], while 71–77 read PPOS[1] to PPOS[7].
							for (int i = 1; i <= 12; i++) ChartArray[i] = (byte)GlobalFunction.ActiveSet.SarvAshtak[8][i];
							ChartArray[0] = DefaultRasi[0];
							break;
						case 71:
							for (int i = 1; i <= 12; i++) ChartArray[i] = (byte)GlobalFunction.ActiveSet.PPOS[1][8][i];
							ChartArray[0] = DefaultRasi[0];
							break;
						case 72:
							for (int i = 1; i <= 12; i++) ChartArray[i] = (byte)GlobalFunction.ActiveSet.PPOS[2][8][i];
							ChartArray[0] = DefaultRasi[0];
							break;
						case 73:
							for (int i = 1; i <= 12; i++) ChartArray[i] = (byte)GlobalFunction.ActiveSet.PPOS[3][8][i];
							ChartArray[0] = DefaultRasi[0];
							break;
						case 74:
							for (int i = 1; i <= 12; i++) ChartArray[i] = (byte)GlobalFunction.ActiveSet.PPOS[4][8][i];
							ChartArray[0] = DefaultRasi[0];
							break;
						case 75:
							for (int i = 1; i <= 12; i++) ChartArray[i] = (byte)GlobalFunction.ActiveSet.PPOS[5][8][i];
							ChartArray[0] = DefaultRasi[0];
							break;
						case 76:
							for (int i = 1; i <= 12; i++) ChartArray[i] = (byte)GlobalFunction.ActiveSet.PPOS[6][8][i];
							ChartArray[0] = DefaultRasi[0];
							break;
						case 77:
							for (int i = 1; i <= 12; i++) ChartArray[i] = (byte)GlobalFunction.ActiveSet.PPOS[7][8][i];
							ChartArray[0] = DefaultRasi[0];
							break;
						case 78:
							for (int i = 1; i <= 12; i++) ChartArray[i] = (byte)GlobalFunction.ActiveSet.PPOS[0][8][i];
							ChartArray[0] = DefaultRasi[0];
							break;
						default:
							// Any number with no case, such as 1 or 21–30, ends up here.
							throw new Exception("Wrong Overload used: Show Chart");
					}
				// The cusp and bhava outputs come from house1 for every chart number, including
				// the package 3 and 13 paths.
				pChartArray = ChartArray;
				pCUSPRASI = house1.ChalitCuspRasi;
				pPlanetBhavaRasi = house1.ChalitRasi;
			}
			catch (Exception)
			{ throw; }
		}
		/// <summary>
		/// Runs the same computation without a VarshPhal, so package type 3 gets no special
		/// handling and goes to the switch; only type 13 is redirected. A change to any case here
		/// must be made in the other overload as well.
		/// </summary>
		public void ShowChart(byte ChartNo, out byte[] pChartArray, out byte[] pPlanetBhavaRasi, out byte[] pCUSPRASI)
		{
			pChartArray = null;
			pPlanetBhavaRasi = null;
			pCUSPRASI = null;
			try
			{
				LalKitab o = new LalKitab();
				House_KP house1 = new House_KP();
				byte[] convertedbavaInRasi = new byte[10];
				// A live reference to the natal signs, as in the first overload.
				byte[] DefaultRasi = GlobalFunction.ActiveSet.Rasi;
				byte[] ChartArray = new byte[13];
				if (ChartNo == 61 || ChartNo == 62 || ChartNo == 65)
				{
					house1.CalcChalitPlanets();
				}
				if (ChartNo >= 70 && ChartNo <= 78)
				{
					Astronomy a = new Astronomy();
					if (!GlobalFunction.ActiveSet.AshtakVargaCalcFlag) a.CalcAshtakVarga();
				}
				// Package 3 is not intercepted here, unlike in the overload that takes a
				// VarshPhal.
				if (GlobalFunction.gPackageType == 13) ShowMundaneChart(ChartNo, out ChartArray);
				else
					switch (ChartNo)
					{
						case 0:
							for (int i = 0; i < 13; i++) ChartArray[i] = DefaultRasi[i];
							if (GlobalFunction.gPackageType == 6 && GlobalFunction.ActiveSet.KPNo != 0) ChartArray[0] = (byte)(Math.Floor(GlobalFunction.ActiveSet.Cusp[1] / 30D) + 1D);
							break;
						case 2:
							// Uses the same hora formula as the first overload and likewise yields
							// only 4 or 5.
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)((GlobalFunction.ActiveSet.PlanetDegree[i] - (int)((GlobalFunction.ActiveSet.PlanetDegree[i] + 45D) / 60D) * 60 + 45D) / 30D + 4D);
							break;// Hora - 2
						case 3:
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo(DefaultRasi[i] - 1 + 4 * (int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30D) / 10D), 12D) + 1D);
							break;// Drekkana - 3
						case 4:
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo(DefaultRasi[i] - 1 + 3 * (int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30D) * 4D / 30D), 12D) + 1D);
							break;// Chaaturthamsa - 4
						case 5:
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo((int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30D) * 5D / 30D) + (((DefaultRasi[i] - 1) % 2 == 0) ? 6 : 1), 12D) + 1D);
							break;// Panchamsa - 5
						case 6:
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo((int)(GlobalFunction.ActiveSet.PlanetDegree[i] * 6D / 30D), 12D) + 1D);
							break;// Shashtamsa - 6
						case 7:
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo((int)(GlobalFunction.ActiveSet.PlanetDegree[i] * 7D / 30D), 12D) + 1D);
							break;// Saptamsha - 7
						case 8:
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo((int)(GlobalFunction.ActiveSet.PlanetDegree[i] * 8D / 30D), 12D) + 1D);
							break;// Ashtamamsha - 8
						case 9:
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo((int)(GlobalFunction.ActiveSet.PlanetDegree[i] * 9D / 30D), 12D) + 1D);
							if (GlobalFunction.gPackageType == 6 && GlobalFunction.ActiveSet.KPNo != 0) ChartArray[0] = (byte)(Astronomy.Modulo((int)(GlobalFunction.ActiveSet.Cusp[1] * 9D / 30D), 12D) + 1D);
							break;// Navamsha - 9, 0 = Lagna
						case 10:
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo((int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30D) * 10D / 30D) + (DefaultRasi[i] - 1) % 2 * 8 + (DefaultRasi[i] - 1), 12D) + 1D);
							break;// DaSamsha - 10
						case 11:
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo((int)(GlobalFunction.ActiveSet.PlanetDegree[i] * 11D / 30D), 12D) + 1D);
							break;// Ekadasamsa - 11
						case 12:
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo(DefaultRasi[i] - 1 + (int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30D) * 12D / 30D), 12D) + 1D);
							break;// DwaDasamsa - 12
						case 13:
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo((int)(GlobalFunction.ActiveSet.PlanetDegree[i] * 16D / 30D), 12D) + 1D);
							break;// Shodasamsha - 16
						case 14:
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo((int)(GlobalFunction.ActiveSet.PlanetDegree[i] * 20D / 30D), 12D) + 1D);
							break;// VimSamsa - 20
						case 15:
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo((int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30D) * 24D / 30D) + (((DefaultRasi[i] - 1) % 2 == 0) ? 4 : 3), 12D) + 1D);
							break;// ChaturVimSamsa - 24
						case 16:
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo((int)(GlobalFunction.ActiveSet.PlanetDegree[i] * 27D / 30D), 12D) + 1D);
							break;// Bhasamsha, Saptavimsamsa - 27
						case 17:
							for (int i = 0; i <= 12; i++)
							{
								double degree = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30D);
								int rasi = DefaultRasi[i] - 1;
								int rtn;
								if (rasi % 2 == 0)
								{
									if (degree < 5D) rtn = 1;
									else if (degree < 10D) rtn = 11;
									else if (degree < 18D) rtn = 9;
									else if (degree < 25D) rtn = 3;
									else rtn = 7;
								}
								else
								{
									if (degree < 5D) rtn = 2;
									else if (degree < 12D) rtn = 6;
									else if (degree < 20D) rtn = 12;
									else if (degree < 25D) rtn = 10;
									else rtn = 8;
								}
								ChartArray[i] = (byte)rtn;
							}
							break;// Trimsamsa - 30
						case 18:
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo((int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30D) * 40D / 30D) + (((DefaultRasi[i] - 1) % 2 == 0) ? 0 : 6), 12D) + 1D);
							break;// Khavedamsha - 40
						case 19:
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo((int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30D) * 45D / 30D) + ((DefaultRasi[i] - 1) % 3 * 4), 12D) + 1D);
							break;// Akshavedamsha - 45
						case 20:
							for (int i = 0; i <= 12; i++) ChartArray[i] = (byte)(Astronomy.Modulo(DefaultRasi[i] - 1 + (int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30D) * 2D), 12D) + 1D);
							break;// Shashtyamsa - 60
						case 31:
							for (int i = 0; i <= 9; i++) ChartArray[i] = (byte)(Astronomy.Modulo(DefaultRasi[i] - DefaultRasi[0], 12D) + 1D);
							for (int i = 10; i <= 12; i++) ChartArray[i] = 0;
							break;
						case 32:
							int mrit = (int)Astronomy.Modulo(DefaultRasi[0] - DefaultRasi[2], 12D);
							ChartArray[0] = 1;
							for (int i = 1; i <= 9; i++)
							{
								int rasi = (int)Astronomy.Modulo(DefaultRasi[i] + mrit, 12D);
								if (rasi == 0) rasi = 12;
								ChartArray[i] = (byte)rasi;
							}
							for (int i = 10; i <= 12; i++) ChartArray[i] = 0;
							break;
						case 33:
							o.GetVarshHouses(convertedbavaInRasi, GlobalFunction.LKVarshYear);
							ChartArray[0] = 1;
							for (int i = 1; i <= 9; i++) ChartArray[i] = convertedbavaInRasi[i];
							for (int i = 10; i <= 12; i++) ChartArray[i] = 0;
							break;
						case 34:
							o.GetVarshHouses(convertedbavaInRasi, GlobalFunction.LKVarshYear);
							int mritLK = (int)Astronomy.Modulo(convertedbavaInRasi[0] - convertedbavaInRasi[2], 12D);
							ChartArray[0] = 1;
							for (int i = 1; i <= 9; i++)
							{
								int rasi = (int)Astronomy.Modulo(convertedbavaInRasi[i] + mritLK, 12D);
								if (rasi == 0) rasi = 12;
								ChartArray[i] = (byte)rasi;
							}
							break;
						case 61:
							for (int i = 0; i < 13; i++) ChartArray[i] = house1.ChalitRasi[i];
							break;
						case 62:
							house1.KP_Cuspal_Chart();
							for (int i = 0; i < 13; i++)
							{
								ChartArray[i] = (byte)Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetIncusp[i] + Math.Floor(GlobalFunction.ActiveSet.Cusp[1] / 30D), 12D);
								if (ChartArray[i] == 0) ChartArray[i] = 12;
							}
							break;
						case 63:
							for (int i = 0; i <= 12; i++) ChartArray[i] = DefaultRasi[i];
							ChartArray[0] = DefaultRasi[1];
							break;
						case 64:
							for (int i = 0; i <= 12; i++) ChartArray[i] = DefaultRasi[i];
							ChartArray[0] = DefaultRasi[2];
							break;
						case 65:
							for (int i = 0; i < 13; i++) ChartArray[i] = DefaultRasi[i];
							if (GlobalFunction.gPackageType == 6 && GlobalFunction.ActiveSet.KPNo != 0) ChartArray[0] = (byte)(Math.Floor(GlobalFunction.ActiveSet.Cusp[1] / 30D) + 1D);
							break;
						case 81:
							ChartArray[0] = DefaultRasi[0];
							for (int i = 1; i <= 12; i++)
							{
								int rasi = (int)Astronomy.Modulo(DefaultRasi[0] - 1 + i - 1, 12D);
								rasi = Astronomy.RLord((byte)(rasi + 1));
								int distance = (int)Astronomy.Modulo(DefaultRasi[rasi] - (DefaultRasi[0] + i - 1), 12D);
								ChartArray[i] = (byte)(Astronomy.Modulo(DefaultRasi[rasi] - 1 + distance, 12D) + 1D);
							}
							break;
						case 82:
							Jamini j = new Jamini();
							j.CalcUpagrahaRasi(out ChartArray);
							break;
						case 70:
							for (int i = 1; i <= 12; i++) ChartArray[i] = (byte)GlobalFunction.ActiveSet.SarvAshtak[8][i];
							ChartArray[0] = DefaultRasi[0];
							break;
						case 71:
							for (int i = 1; i <= 12; i++) ChartArray[i] = (byte)GlobalFunction.ActiveSet.PPOS[1][8][i];
							ChartArray[0] = DefaultRasi[0];
							break;
						case 72:
							for (int i = 1; i <= 12; i++) ChartArray[i] = (byte)GlobalFunction.ActiveSet.PPOS[2][8][i];
							ChartArray[0] = DefaultRasi[0];
							break;
						case 73:
							for (int i = 1; i <= 12; i++) ChartArray[i] = (byte)GlobalFunction.ActiveSet.PPOS[3][8][i];
							ChartArray[0] = DefaultRasi[0];
							break;
						case 74:
							for (int i = 1; i <= 12; i++) ChartArray[i] = (byte)GlobalFunction.ActiveSet.PPOS[4][8][i];
							ChartArray[0] = DefaultRasi[0];
							break;
						case 75:
							for (int i = 1; i <= 12; i++) ChartArray[i] = (byte)GlobalFunction.ActiveSet.PPOS[5][8][i];
							ChartArray[0] = DefaultRasi[0];
							break;
						case 76:
							for (int i = 1; i <= 12; i++) ChartArray[i] = (byte)GlobalFunction.ActiveSet.PPOS[6][8][i];
							ChartArray[0] = DefaultRasi[0];
							break;
						case 77:
							for (int i = 1; i <= 12; i++) ChartArray[i] = (byte)GlobalFunction.ActiveSet.PPOS[7][8][i];
							ChartArray[0] = DefaultRasi[0];
							break;
						case 78:
							for (int i = 1; i <= 12; i++) ChartArray[i] = (byte)GlobalFunction.ActiveSet.PPOS[0][8][i];
							ChartArray[0] = DefaultRasi[0];
							break;
						default:
							throw new Exception("Wrong Overload used: Show Chart");
					}
				// As in the first overload, the chalit outputs are taken from house1 whatever the
				// chart number.
				pChartArray = ChartArray;
				pCUSPRASI = house1.ChalitCuspRasi;
				pPlanetBhavaRasi = house1.ChalitRasi;
			}
			catch (Exception)
			{ throw; }
		}

		/// <summary>
		/// Fills an Ashtakvarga chart from the given point tables.
		/// </summary>
		internal bool FillAshtakvargaChart(byte ChartNo, short[][][] dkc, int[][] pPlanet, out byte[] ChartArray)
		{
			byte i;
			byte[] ActiveRasi;
			ChartArray = null;
			byte ChartNo1;
			try
			{
				// Only the ascendant sign comes from ActiveSet; every other value comes from the
				// caller's tables.
				ActiveRasi = GlobalFunction.ActiveSet.Rasi;
				ChartArray = new byte[13];
				ChartNo1 = ChartNo;
				// Case 70 reads pPlanet[8], cases 71–77 read dkc[1] to dkc[7], and case 78 reads
				// dkc[0], each over entries 1–12.
				switch (ChartNo1)
				{
					case 70:
						{
							for (i = 1; i <= (byte)12; i++) ChartArray[i] = (byte)pPlanet[8][i];
							ChartArray[0] = ActiveRasi[0];
						}
						break;
					case 71:
						{
							for (i = 1; i <= (byte)12; i++) ChartArray[i] = (byte)dkc[1][8][i];
							ChartArray[0] = ActiveRasi[0];
						}
						break;
					case 72:
						{
							for (i = 1; i <= (byte)12; i++) ChartArray[i] = (byte)dkc[2][8][i];
							ChartArray[0] = ActiveRasi[0];
						}
						break;
					case 73:
						{
							for (i = 1; i <= (byte)12; i++) ChartArray[i] = (byte)dkc[3][8][i];
							ChartArray[0] = ActiveRasi[0];
						}
						break;
					case 74:
						{
							for (i = 1; i <= (byte)12; i++) ChartArray[i] = (byte)dkc[4][8][i];
							ChartArray[0] = ActiveRasi[0];
						}
						break;
					case 75:
						{
							for (i = 1; i <= (byte)12; i++) ChartArray[i] = (byte)dkc[5][8][i];
							ChartArray[0] = ActiveRasi[0];
						}
						break;
					case 76:
						{
							for (i = 1; i <= (byte)12; i++) ChartArray[i] = (byte)dkc[6][8][i];
							ChartArray[0] = ActiveRasi[0];
						}
						break;
					case 77:
						for (i = 1; i <= (byte)12; i++) ChartArray[i] = (byte)dkc[7][8][i];
						ChartArray[0] = ActiveRasi[0];
						break;
					case 78:
						{
							for (i = 1; i <= (byte)12; i++) ChartArray[i] = (byte)dkc[0][8][i];
							ChartArray[0] = ActiveRasi[0];
						}
						break;

					default:
						{
							// This throw is caught below, so an unknown number returns false and
							// leaves ChartArray as the fresh 13-byte array.
							throw new Exception("Wrong Overload called");
						}
				}
			}
			catch (Exception)
			{ return false; }
			return true;
		}

		/// <summary>
		/// Division Chart in Varsha Lagna Chart
		/// </summary>
		internal void ShowVarshphalChart(byte ChartNo, out byte[] ChartArray, ref VarshPhal vp)
		{
			ChartArray = null;
			try
			{
				byte i;
				byte[][] vdwarrasi;
				short[] varshadrekkanapal;
				byte[] chartArray = new byte[13];
				ChartArray = new byte[13];
				// Chart 1 keeps the natal signs but puts the sign held at index 2 in the ascendant
				// slot.
				if (ChartNo == 1)
				{
					for (i = 0; i <= 12; i++) ChartArray[i] = GlobalFunction.ActiveSet.Rasi[i];
					ChartArray[0] = GlobalFunction.ActiveSet.Rasi[2];
				}
				else
				{
					if (ChartNo == 13)
					{
						// Chart 13 copies eleven values from CalcProgressedRasi as they come and
						// clears entries 11 and 12.
						varshadrekkanapal = vp.CalcProgressedRasi();
						for (byte j = 0; j <= 10; j++) chartArray[j] = (byte)varshadrekkanapal[j];
						chartArray[11] = 0;
						chartArray[12] = 0;
						ChartArray = chartArray;
					}
					else
					{
						vp.CallVarshPhalDwadasvarga(out vdwarrasi);
						i = ChartNo;
						// Numbers above 1 drop by one to pick a row of the dwadasvarga table, so
						// chart 9 reads row 8; chart 0 reads row 0.
						if (i > 1) i--;
						// Adding 1 moves the table's zero-based signs into the 1–12 range used
						// elsewhere; only entries 0–10 are copied.
						for (byte j = 0; j <= 10; j++) chartArray[j] = (byte)(vdwarrasi[i][j] + 1);
						chartArray[11] = 0;
						chartArray[12] = 0;
						ChartArray = chartArray;
					}
				}
			}
			catch (Exception)
			{ throw; }
		}
		/// <summary>
		/// Numbers 1–4 first cast one of four ingress charts through Mundane;
		/// GlobalFunction.ActiveSet.Rasi is then copied whatever the number, so any other number
		/// returns the current signs. The copy is a new array, so later writes to ActiveSet.Rasi do
		/// not reach the caller's result.
		/// </summary>
		internal void ShowMundaneChart(byte ChartNo, out byte[] ChartArray)
		{
			ChartArray = null;
			byte[] chartArray = new byte[13];
			Mundane mu = new Mundane();
			if (ChartNo == 1)
				mu.CastAriesIngress();
			else if (ChartNo == 2)
				mu.CastCancerIngress();
			else if (ChartNo == 3)
				mu.CastLibraIngress();
			else if (ChartNo == 4)
				mu.CastCapricornIngress();
			for (int i = 0; i <= 12; i++)
				chartArray[i] = GlobalFunction.ActiveSet.Rasi[i];
			ChartArray = chartArray;
		}
	}
}
