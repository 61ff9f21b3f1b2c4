/*
 * Builds an annual chart from a natal chart and derives its readings. SetVarshphalDateTime finds
 * the moment the year starts from the birth moment and recomputes positions into
 * GlobalFunction.VarshPhalSet. The Call* methods turn those positions into friendship tables,
 * strength scores, divisional signs, a year lord, fifty derived points with times, yoga rows and
 * prediction-text lookups. The code re-points GlobalFunction.ActiveSet between MaleSet and
 * VarshPhalSet before astronomy calls, and VarshphalInit, called at the top of most public
 * methods, refreshes natalRasi, varshRasi and the slot-10 point. The yoga helpers pass planets and
 * results through shared fields, so the order of their calls matters.
 */
using System;
namespace DallaRa
{
  public class VarshPhal
  {
    /// <summary>
    /// Thirty result rows of four columns, filled by FillYogaDetails. The row index fixes the yoga
    /// kind: rows 2-9 and 10-17 take one row per qualifying planet, and the other rows take one
    /// entry each. A column holds a planet index or a type code.
    /// </summary>
    private short[][] yogaPlanet;
    /// <summary>
    /// Two position codes per yoga row that FillYogaDetails sets to say why a row formed, for
    /// example 8 to 11 for a planet whose placement value is 1 to 4.
    /// </summary>
    private short[][] yogaPosition;
    /// <summary>
    /// One-based signs of the two planets written into the rows FillYogaDetails fills with a pair.
    /// </summary>
    private short[][] yogaRasi;
    /// <summary>
    /// Prediction number per row, either the sign-and-planet rank from CalcPredictionNo (plus 72
    /// for rows 10-17) or a fixed value from 147 to 157.
    /// </summary>
    private short[] yogaPredNo;
    /// <summary>
    /// Degrees within the sign of the two planets, stored alongside yogaRasi.
    /// </summary>
    private double[][] yogaDegree;
    /// <summary>
    /// A 1 marks a row of the yoga arrays as formed; CallVPYoga clears it before each fill.
    /// </summary>
    private short[] yogaFormed = new short[30];
    /// <summary>
    /// Maps a 0-based sign index to the planet index 1-7 that rules it. The ownSignA and ownSignB
    /// tables in the methods below are its inverse: planet k+1 rules ownSignA[k] and ownSignB[k].
    /// </summary>
    private byte[] signLord = new byte[]{3, 6, 4, 2, 1, 4, 6, 3, 5, 7, 7, 5};
    /// <summary>
    /// Zero-based sign of each natal body 0-12, refilled from MaleSet by VarshphalInit.
    /// </summary>
    private byte[] natalRasi;
    /// <summary>
    /// Zero-based sign of each annual body 0-12, taken from VarshPhalSet degrees. Index 0 is the
    /// sign that house counts start from throughout this class.
    /// </summary>
    private byte[] varshRasi;
    /// <summary>
    /// The three inputs of CalcSaham, combined as A − B + C. CheckAspect and CheckOrb also leave
    /// their separation angle in pointC, which IsMaleficAspect and SetIthasalaType then read.
    /// </summary>
    private double pointA;
    private double pointB;
    private double pointC;
    /// <summary>
    /// Output of CalcSaham; VarshphalInit also uses it as scratch space for a separation angle.
    /// </summary>
    private double resultDegree;
    /// <summary>
    /// Goes into CalcSignRising as a start day and comes back advanced by the rising time found
    /// there.
    /// </summary>
    private double dayValue;
    private double localTime;
    private double dayOfYear;
    /// <summary>
    /// Set to 1 when the annual time lies between sunrise and sunset. CalcSaham swaps A and B when
    /// it is 0, so callers force it to 1 for points that never swap and then restore it.
    /// </summary>
    private byte dayBirth;
    /// <summary>
    /// House of a derived point's sign counted from body 0 (0-based), used to pick a rising
    /// duration; CheckSunConjunction also writes 0 or 1 here.
    /// </summary>
    private byte houseOffset;
    /// <summary>
    /// Start longitude (sign index × 30) of the sign whose rising CalcSignRising computes.
    /// </summary>
    private short signStart;
    /// <summary>
    /// Annual date with its year lowered by SahamYearOffset; CalcSignRising adds the offset back
    /// before counting years.
    /// </summary>
    private DtType sahamDate;
    /// <summary>
    /// Zero-based sign, retro flag, placement code and degree within the sign for each body, copied
    /// from VarshPhalSet by FillVarshYoga; the yoga helpers read only these copies.
    /// </summary>
    private short[] planetRasi;
    private short[] planetRetro;
    private short[] planetPlacement;
    private double[] planetSignDeg;
    /// <summary>
    /// Seventeen rows of eight columns. Row r, column p holds what yoga check r found for planet p
    /// (1-7): a 1 flag, a type code or another planet index. Rows 1 and 2 use column 1 only.
    /// </summary>
    internal short[][] yogaFlags;
    /// <summary>
    /// Lord of body 0's sign; CalcPredictionNo also ranks planets around it.
    /// </summary>
    private byte lagnaLord;
    /// <summary>
    /// Results of the check helpers: CheckAspect clears and sets aspectFlag and conjunctFlag,
    /// CheckOrb clears and sets orbFlag, and CheckSpeed clears and sets applyingFlag.
    /// </summary>
    private byte aspectFlag;
    private byte orbFlag;
    private byte applyingFlag;
    private byte conjunctFlag;
    /// <summary>
    /// Set to 1 only while a mediator search is running.
    /// </summary>
    private byte searchFlag;
    private byte predNo;
    /// <summary>
    /// Scan position inside CheckSpeed's order table.
    /// </summary>
    private short speedIndex;
    /// <summary>
    /// The pair that every check helper reads. Helpers overwrite the pair, so callers keep copies
    /// in savedFirst and savedSecond and restore from them.
    /// </summary>
    private short firstPlanet;
    private short secondPlanet;
    private short savedSecond;
    private short savedFirst;
    /// <summary>
    /// Loop variable for searches over planets 1-7. When a search breaks, it holds the planet
    /// found; otherwise the searches clamp it to 7 after the loop.
    /// </summary>
    private short otherPlanet;
    /// <summary>
    /// Which member of the pair CheckSpeed found first in its speed order; at most one is set after
    /// each call.
    /// </summary>
    private short firstIsFaster;
    private short secondIsFaster;
    /// <summary>
    /// Pair member that FindSignEndAspect and CheckMoonTransfer work from.
    /// </summary>
    private short linkPlanet;
    /// <summary>
    /// Set to 1 by a search that found a third planet.
    /// </summary>
    private short foundFlag;
    public bool IsMunthaCalculated;
    public bool IsYearChanged;
    public bool FillVarshYogaFlag;
    /// <summary>
    /// Month index stored by CallMonthlyPrediction. VarshphalInit moves the slot-10 point by 2.5°
    /// per month, and the value stays in force until the next CallMonthlyPrediction.
    /// </summary>
    private int monthNo;
    /// <summary>
    /// Allocates the fixed sizes every method indexes into: 30 yoga rows, 13 bodies and a 17 × 8
    /// flag table. Shrinking any of them breaks the loops that run to 12, 29 or 16.
    /// </summary>
    public VarshPhal()
    {
      this.yogaFormed = new short[30];
      this.yogaPlanet = new short[30][];
      this.yogaRasi = new short[30][];
      this.yogaPosition = new short[30][];
      this.yogaPredNo = new short[30];
      this.yogaDegree = new double[30][];
      this.natalRasi = new byte[13];
      this.varshRasi = new byte[13];
      this.planetRasi = new short[13];
      this.planetSignDeg = new double[13];
      this.planetRetro = new short[13];
      this.planetPlacement = new short[13];
      // Each yoga row gets four planet columns and two columns for position, sign and degree.
      for (byte i = 0; i < 30; i++) {
        this.yogaPlanet[i] = new short[4];
        this.yogaPosition[i] = new short[2];
        this.yogaRasi[i] = new short[2];
        this.yogaDegree[i] = new double[2];
      }
      this.yogaFlags = new short[17][];
      for (byte i = 0; i < 17; i++) {
        this.yogaFlags[i] = new short[8];
      }
    }
    /// <summary>
    /// Finds the moment the annual chart starts and computes that chart, unless CurrentVarshYear
    /// equals PrevVarshYear. In that case it only re-points ActiveSet at the annual set and
    /// refreshes the derived signs.
    /// </summary>
    public void SetVarshphalDateTime()
    {
      // Calculation mode is forced on for the work below and restored on both exits. Exceptions
      // are swallowed, including the one for an unknown method. PrevVarshYear is then left
      // unchanged, so the next call retries.
      bool savedCalcMode = GlobalFunction.OptCalculationMode;
      try {
        Astronomy astronomy = new Astronomy();
        GlobalFunction.OptCalculationMode = true;
        if (GlobalFunction.CurrentVarshYear != GlobalFunction.PrevVarshYear) {
          // The natal chart is computed first if needed, since the birth day number and natal
          // degrees feed every step below.
          if (!GlobalFunction.MaleSet.PlanetDegreeCalcFlag) {
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
            astronomy.SetAstroData();
          }
          GlobalFunction.ActiveSet = null;
          GlobalFunction.ActiveSet = GlobalFunction.VarshPhalSet;
          GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
          astronomy.SetAstroData();
          double yearLength;
          // Day count of one year for each method; any other method value throws, and the catch
          // below absorbs it.
          byte method = GlobalFunction.VarshPhalSet.OptVarshphalMethod;
          switch (method) {
            case 0:
              //------------MethodFixedYearDay------------
              yearLength = 365.25875;
              break;
            case 1:
              //------------MethodFixedYearLength------------
              yearLength = 365.242193;
              break;
            case 2:
              //------------MethodMixYearLength------------
              yearLength = 365.256363;
              break;
            case 3:
              //------------MethodSolarTransit------------
              yearLength = 365.25;
              break;
            default:
              throw new Exception("Wrong Varshphal Method!!!");
          }
          GlobalFunction.Lmt1 = 10964;
          GlobalFunction.ActiveSet = null;
          GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
          double varshDays, solarYear, birthSunDeg, sunDiff, estimate;
          short iteration;
          double birthDays = astronomy.Days(GlobalFunction.MaleSet.DOB, GlobalFunction.MaleSet.TOB);
          // First estimate of the start: whole years since the birth year times the year length,
          // added to the birth day number. For example, 30 years under method 1 adds 30 ×
          // 365.242193 ≈ 10957.27 days.
          varshDays = (GlobalFunction.VarshPhalSet.OptPredictionYear - GlobalFunction.MaleSet.DOB.Year) * yearLength + birthDays;
          // Method 3 then refines the estimate until body 1's longitude returns to its birth
          // value.
          if (GlobalFunction.VarshPhalSet.OptVarshphalMethod == 3) {
            //------------MethodSolarTransit------------
            solarYear = 365.25;
            // Taken while ActiveSet is still MaleSet, so it is the birth longitude of body 1.
            birthSunDeg = astronomy.CalcDegree(1, astronomy.Days(GlobalFunction.MaleSet.DOB, GlobalFunction.MaleSet.TOB));
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.VarshPhalSet;
            // The annual set's ayanamsa is set at the first estimate, before body 1's longitude is
            // taken there. A custom value is used when OptAyanamsaIndex is positive; otherwise it
            // is the ayanamsa plus nutation.
            if (GlobalFunction.OptAyanamsaIndex > 0) {
              GlobalFunction.VarshPhalSet.Dayan = astronomy.CalcCustomAyanamsa(varshDays, GlobalFunction.OptAyanamsaIndex);
            } else {
              GlobalFunction.VarshPhalSet.Dayan = astronomy.CalcAyanamsa(varshDays) + astronomy.CalcNutation(varshDays);
            }
            sunDiff = birthSunDeg - astronomy.CalcDegree(1, varshDays);
            // A year of 365.25 days spread over 360° gives about 1.015 days per degree. A 2°
            // shortfall therefore moves the estimate by about 2.03 days.
            estimate = varshDays + (sunDiff * solarYear) / 360;
            iteration = 0;
            // Stops once the remaining difference is within 0.0001° or after 50 passes. The 720
            // divisor applies half of the per-degree correction in each pass. The first test uses
            // the unwrapped starting difference.
            while (Math.Abs(sunDiff) > 0.0001 & iteration < 50) {
              iteration = (short)(iteration + 1);
              sunDiff = birthSunDeg - astronomy.CalcDegree(1, estimate);
              // Wrapping into −180..180 keeps a result near the 0°/360° seam from being read as a
              // near-full-circle error: a difference of 359.5 becomes −0.5.
              if (sunDiff > 180) {
                sunDiff = sunDiff - 360;
              }
              if (sunDiff < -180) {
                sunDiff = sunDiff + 360;
              }
              estimate += (sunDiff * solarYear) / 720;
            }
            varshDays = estimate;
          } else {
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.VarshPhalSet;
          }
          // The chosen start is stored as the annual day number and turned into the annual DOB and
          // TOB before the set is recomputed from them.
          GlobalFunction.VarshPhalSet.DayNumSun = varshDays;
          GlobalFunction.VarshPhalSet.DOB.NumToDateType(varshDays);
          GlobalFunction.VarshPhalSet.TOB.NumToTimeType(varshDays);
          GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
          astronomy.SetAstroData();
          // Places the slot-10 point for the new year and refreshes natalRasi and varshRasi from
          // the new degrees.
          this.VarshphalInit();
          // Without the local-date option, the computed start becomes the stored annual date and
          // time. With it, the stored VarshDOB and VarshTOB win and the chart is recomputed for
          // them.
          if (!GlobalFunction.VarshPhalLocalDateFlag) {
            GlobalFunction.VarshPhalSet.Name = ("Year-" + GlobalFunction.VarshPhalSet.OptPredictionYear.ToString());
            GlobalFunction.VarshPhalSet.VarshDOB.StrToDtType(GlobalFunction.VarshPhalSet.DOB.DateToStr());
            GlobalFunction.VarshPhalSet.VarshTOB.StrToTmType(GlobalFunction.VarshPhalSet.TOB.TimeToStr());
          } else {
            //if start time as midnight, update and calculate again
            if (GlobalFunction.VarshPhalSet.VarshTOB.TimeToStr() == "00:00:00" && GlobalFunction.VarshPhalSet.VarshDOB.Year == 0) {
              GlobalFunction.VarshPhalSet.VarshDOB.StrToDtType(GlobalFunction.VarshPhalSet.DOB.DateToStr());
              GlobalFunction.VarshPhalSet.VarshTOB.StrToTmType(GlobalFunction.VarshPhalSet.TOB.TimeToStr());
            }
            // The user's annual date and time replace the computed ones. Slot 10 is saved first
            // and written back after SetAstroData, so the values VarshphalInit placed there
            // survive the recomputation.
            GlobalFunction.VarshPhalSet.DOB.StrToDtType(GlobalFunction.VarshPhalSet.VarshDOB.DateToStr());
            GlobalFunction.VarshPhalSet.TOB.StrToTmType(GlobalFunction.VarshPhalSet.VarshTOB.TimeToStr());
            double munthaDeg = GlobalFunction.VarshPhalSet.PlanetDegree[10];
            byte[] munthaData = new byte[4];
            munthaData[0] = GlobalFunction.VarshPhalSet.Rasi[10];
            munthaData[1] = GlobalFunction.VarshPhalSet.Nakshatra[10];
            munthaData[2] = GlobalFunction.VarshPhalSet.Retro[10];
            munthaData[3] = GlobalFunction.VarshPhalSet.Combust[10];
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.VarshPhalSet;
            GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
            astronomy.SetAstroData();
            GlobalFunction.VarshPhalSet.PlanetDegree[10] = munthaDeg;
            GlobalFunction.VarshPhalSet.Rasi[10] = munthaData[0];
            GlobalFunction.VarshPhalSet.Nakshatra[10] = munthaData[1];
            GlobalFunction.VarshPhalSet.Retro[10] = munthaData[2];
            GlobalFunction.VarshPhalSet.Combust[10] = munthaData[3];
            int i = 0;
            do {
              // Refills varshRasi as 0-based signs from the recomputed degrees; 95° gives sign 3.
              this.varshRasi[i] = (byte)Math.Floor(GlobalFunction.VarshPhalSet.PlanetDegree[i] / 30);
              i++;
            } while (i <= 12);
          }
          // The year is marked done only after every step succeeded.
          GlobalFunction.PrevVarshYear = GlobalFunction.CurrentVarshYear;
        } else {
          GlobalFunction.ActiveSet = null;
          GlobalFunction.ActiveSet = GlobalFunction.VarshPhalSet;
          this.VarshphalInit();
        }
        GlobalFunction.OptCalculationMode = savedCalcMode;
      } catch (Exception) {
        GlobalFunction.OptCalculationMode = savedCalcMode;
      }
    }
    /// <summary>
    /// Recomputes the annual chart for the stored VarshDOB and VarshTOB, keeping slot 10 and
    /// refreshing varshRasi, with calculation mode forced on. It has no try block, so an exception
    /// propagates before the mode is restored.
    /// </summary>
    private void RefreshVarshChart()
    {
      Astronomy astronomy = new Astronomy();
      bool optCalculationMode = GlobalFunction.OptCalculationMode;
      GlobalFunction.OptCalculationMode = true;
      GlobalFunction.VarshPhalSet.DOB.StrToDtType(GlobalFunction.VarshPhalSet.VarshDOB.DateToStr());
      GlobalFunction.VarshPhalSet.TOB.StrToTmType(GlobalFunction.VarshPhalSet.VarshTOB.TimeToStr());
      double munthaDeg = GlobalFunction.VarshPhalSet.PlanetDegree[10];
      byte[] munthaData = new byte[4];
      munthaData[0] = GlobalFunction.VarshPhalSet.Rasi[10];
      munthaData[1] = GlobalFunction.VarshPhalSet.Nakshatra[10];
      munthaData[2] = GlobalFunction.VarshPhalSet.Retro[10];
      munthaData[3] = GlobalFunction.VarshPhalSet.Combust[10];
      GlobalFunction.ActiveSet = null;
      GlobalFunction.ActiveSet = GlobalFunction.VarshPhalSet;
      GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
      astronomy.SetAstroData();
      GlobalFunction.VarshPhalSet.PlanetDegree[10] = munthaDeg;
      GlobalFunction.VarshPhalSet.Rasi[10] = munthaData[0];
      GlobalFunction.VarshPhalSet.Nakshatra[10] = munthaData[1];
      GlobalFunction.VarshPhalSet.Retro[10] = munthaData[2];
      GlobalFunction.VarshPhalSet.Combust[10] = munthaData[3];
      int i = 0;
      do {
        this.varshRasi[i] = (byte)Math.Floor(GlobalFunction.VarshPhalSet.PlanetDegree[i] / 30);
        i++;
      } while (i <= 12);
      GlobalFunction.OptCalculationMode = optCalculationMode;
    }
    /// <summary>
    /// Copies positions of the set ActiveSet points to into 0-based output arrays for bodies 0-12,
    /// plus a ten-entry placement array. It then switches ActiveSet to the annual set, refreshes it
    /// and computes its lords.
    /// </summary>
    public void CallVarshPlanetDegreeCalc(out double[] pPlanetDeg, out byte[] pRasi, out byte[] pNakshatra, out byte[] pPlacement, out int[] pCharan, out int pAyanIndex, out double pAyanDeg)
    {
      // The outputs are set first, so callers get nulls and zeros if anything below throws; the
      // catch swallows the exception.
      pPlanetDeg = null;
      pRasi = null;
      pNakshatra = null;
      pPlacement = null;
      pCharan = null;
      pAyanIndex = 0;
      pAyanDeg = 0;
      try {
        Astronomy astronomy = new Astronomy();
        byte[] placement = new byte[10];
        new Teva().GetPlacement(ref placement, GlobalFunction.ActiveSet.Rasi, GlobalFunction.ActiveSet.PlanetDegree);
        // DayNum takes DayNumSun, which SetVarshphalDateTime sets to the year start on the annual
        // set.
        GlobalFunction.ActiveSet.DayNum = GlobalFunction.ActiveSet.DayNumSun;
        byte lastPlanet = 12;
        pPlanetDeg = new double[lastPlanet + 1];
        pCharan = new int[lastPlanet + 1];
        pRasi = new byte[lastPlanet + 1];
        pNakshatra = new byte[lastPlanet + 1];
        pPlacement = placement;
        pAyanIndex = 0;
        pAyanDeg = 0;
        byte planet = 0;
        while (planet <= lastPlanet) {
          // Rasi and Nakshatra are 1-based in the set and 0-based in the output.
          pRasi[planet] = (byte)(GlobalFunction.ActiveSet.Rasi[planet] - 1);
          pPlanetDeg[planet] = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[planet], 30.0);
          // Quarter of a 3°20' span, counted around the whole circle: 45° gives floor(13.5) = 13,
          // 13 mod 4 = 1, then + 1 = quarter 2.
          pCharan[planet] = (int)Astronomy.Modulo(Math.Floor(GlobalFunction.ActiveSet.PlanetDegree[planet] * 3.0 / 10.0), 4.0) + 1;
          pNakshatra[planet] = (byte)(GlobalFunction.ActiveSet.Nakshatra[planet] - 1);
          planet += 1;
        }
        // On a normal return ActiveSet is the annual set, whatever the caller had set before.
        GlobalFunction.ActiveSet = null;
        GlobalFunction.ActiveSet = GlobalFunction.VarshPhalSet;
        this.VarshphalInit();
        astronomy.CalcActiveSetLords();
      } catch (Exception) {
      }
    }
    /// <summary>
    /// Builds a 10 × 10 relation table for annual bodies 0-9 from sign distances alone; the
    /// diagonal is 0.
    /// </summary>
    private void CalcTemporalFriendship(out byte[][] friendship)
    {
      // Relation by sign distance (0-11) from the first body to the second. The later scoring
      // treats 1 as best and 3 as worst: same sign gives 3, the next sign 2 and the third sign 1.
      byte[] relation = new byte[]{3, 2, 1, 3, 1, 2, 3, 2, 1, 3, 1, 2};
      friendship = new byte[10][];
      for (byte first = 0; first <= 9; first++) {
        friendship[first] = new byte[10];
        for (byte second = 0; second <= 9; second++) {
          if (first == second) {
            friendship[first][second] = 0;
          } else {
            // Distance counted forward from the first body's sign. First in sign 2 and second in
            // sign 5 gives distance 3, so relation 3.
            byte house = (byte)Astronomy.Modulo(this.varshRasi[second] - this.varshRasi[first], 12.0);
            friendship[first][second] = relation[house];
          }
        }
      }
    }
    /// <summary>
    /// Returns the relation table for bodies 1-7 as a 0-based 7 × 7 table, with 4 on the diagonal
    /// in place of 0.
    /// </summary>
    public void CallVarshPhalFriendship(out byte[][] pFriendship)
    {
      this.VarshphalInit();
      byte[][] friendship;
      this.CalcTemporalFriendship(out friendship);
      pFriendship = new byte[7][];
      for (byte first = 0; first <= 6; first++) {
        pFriendship[first] = new byte[7];
        for (byte second = 0; second <= 6; second++) {
          if (first == second) {
            pFriendship[first][second] = 4;
          } else {
            pFriendship[first][second] = friendship[first + 1][second + 1];
          }
        }
      }
    }
    /// <summary>
    /// Scores planets 1-7 in five parts from the annual positions and the relation table. Rows 0-4
    /// of the 6 × 8 output hold the parts, indexed by planet number; column 0 and row 5 stay 0. Any
    /// exception leaves a partial or null result.
    /// </summary>
    public void CallVarshPhalPanchvargeeyaBala(out float[][] pPanchb)
    {
      pPanchb = null;
      try {
        // Five segments per sign, as degree bounds within the sign; haddaLords gives the planet
        // that rules each segment.
        byte[][] haddaBounds = new byte[12][];
        haddaBounds[0] = new byte[]{0, 6, 12, 20, 25, 30};
        haddaBounds[1] = new byte[]{0, 8, 14, 22, 27, 30};
        haddaBounds[2] = new byte[]{0, 6, 12, 17, 24, 30};
        haddaBounds[3] = new byte[]{0, 7, 13, 19, 26, 30};
        haddaBounds[4] = new byte[]{0, 6, 11, 18, 24, 30};
        haddaBounds[5] = new byte[]{0, 7, 17, 21, 28, 30};
        haddaBounds[6] = new byte[]{0, 6, 14, 21, 28, 30};
        haddaBounds[7] = new byte[]{0, 7, 11, 19, 24, 30};
        haddaBounds[8] = new byte[]{0, 12, 17, 21, 26, 30};
        haddaBounds[9] = new byte[]{0, 7, 14, 22, 26, 30};
        haddaBounds[10] = new byte[]{0, 7, 13, 20, 25, 30};
        haddaBounds[11] = new byte[]{0, 12, 16, 19, 28, 30};
        byte[][] haddaLords = new byte[12][];
        haddaLords[0] = new byte[]{5, 6, 4, 3, 7};
        haddaLords[1] = new byte[]{6, 4, 5, 7, 3};
        haddaLords[2] = new byte[]{4, 6, 5, 3, 7};
        haddaLords[3] = new byte[]{3, 6, 4, 5, 7};
        haddaLords[4] = new byte[]{5, 6, 7, 4, 3};
        haddaLords[5] = new byte[]{4, 6, 5, 3, 7};
        haddaLords[6] = new byte[]{7, 4, 5, 6, 3};
        haddaLords[7] = new byte[]{3, 6, 4, 5, 7};
        haddaLords[8] = new byte[]{5, 6, 4, 3, 7};
        haddaLords[9] = new byte[]{4, 5, 6, 7, 3};
        haddaLords[10] = new byte[]{6, 4, 5, 3, 7};
        haddaLords[11] = new byte[]{6, 5, 4, 3, 7};
        // Inverse of signLord: planet k+1 rules ownSignA[k] and ownSignB[k], and a planet with one
        // sign repeats it. Together the two tables cover all twelve signs, so the owner lookups
        // below always match.
        byte[] ownSignA = new byte[]{4, 3, 0, 2, 8, 1, 9};
        byte[] ownSignB = new byte[]{4, 3, 7, 5, 11, 6, 10};
        // Full-circle longitude per planet, read from index 1.
        short[] exaltDegree = new short[]{0, 10, 33, 298, 165, 95, 357, 200};
        // Three signs per sign, one per 10° third, indexed sign × 3 + third.
        byte[] drekkanaSign = new byte[]{0, 4, 6, 5, 3, 9, 8, 0, 4, 1, 5, 3, 10, 8, 0, 4, 1, 5, 3, 10, 8, 7, 4, 1, 2, 3, 10, 11, 7, 4, 6, 2, 3, 9, 11, 7};
        this.VarshphalInit();
        pPanchb = new float[6][];
        int planet = 0;
        while (planet < 6) {
          pPanchb[planet] = new float[8];
          planet++;
        }
        int index, sign, relation, lord;
        byte[][] friendship;
        this.CalcTemporalFriendship(out friendship);
        // Part 0 scores the planet's relation to the owner of its sign: (4 − relation) × 7.5. That
        // gives 30 in its own sign (relation 0), then 22.5, 15 and 7.5 for relations 1, 2 and 3.
        for (planet = 1; planet <= 7; planet++) {
          for (index = 1; index <= 7; index++) {
            if (this.varshRasi[planet] == ownSignA[index - 1] || this.varshRasi[planet] == ownSignB[index - 1]) {
              relation = friendship[planet][index];
              // Setting index to 7 ends the owner search once a match is found.
              index = 7;
              pPanchb[0][planet] = (4 - relation) * 7.5f;
            }
          }
        }
        for (index = 1; index <= 7; index++) {
          // Part 1 is the distance from the point opposite the table longitude, folded to 0-180°
          // and divided by 9. A planet at its table longitude scores 180 / 9 = 20, and one
          // opposite it scores 0.
          pPanchb[1][index] = (float)Astronomy.Modulo(GlobalFunction.VarshPhalSet.PlanetDegree[index] - exaltDegree[index] - 180.0, 360.0);
          if (pPanchb[1][index] > 180f) {
            pPanchb[1][index] = 360f - pPanchb[1][index];
          }
          pPanchb[1][index] = pPanchb[1][index] / 9f;
        }
        // Part 2 finds the segment holding the degree within the sign (lower bound inclusive) and
        // scores the relation to its ruler × 3.75, at most 15.
        for (planet = 1; planet <= 7; planet++) {
          sign = this.varshRasi[planet];
          double degInSign = Astronomy.Modulo(GlobalFunction.VarshPhalSet.PlanetDegree[planet], 30.0);
          for (index = 0; index <= 4; index++) {
            if (degInSign >= haddaBounds[sign][index] && degInSign < haddaBounds[sign][index + 1]) {
              lord = haddaLords[sign][index];
              relation = friendship[planet][lord];
              pPanchb[2][planet] = (4 - relation) * 3.75f;
            }
          }
        }
        // Part 3 maps the 10° third to a sign and then to its owner, and scores the relation ×
        // 2.5, at most 10.
        for (planet = 1; planet <= 7; planet++) {
          sign = drekkanaSign[this.varshRasi[planet] * 3 + (short)Math.Floor(Astronomy.Modulo(GlobalFunction.VarshPhalSet.PlanetDegree[planet], 30.0) / 10.0)];
          for (index = 0; index <= 6; index++) {
            if (sign == ownSignA[index] || sign == ownSignB[index]) {
              sign = index + 1;
              index = 6;
            }
          }
          relation = friendship[planet][sign];
          pPanchb[3][planet] = (4 - relation) * 2.5f;
        }
        // Part 4 uses 3°20' steps around the whole circle (× 0.3), maps the sign to its owner, and
        // scores the relation × 1.25, at most 5. The five parts sum to at most 80.
        for (planet = 1; planet <= 7; planet++) {
          sign = (int)Astronomy.Modulo(Math.Floor(GlobalFunction.VarshPhalSet.PlanetDegree[planet] * 0.3), 12.0);
          for (index = 0; index <= 6; index++) {
            if (sign == ownSignA[index] || sign == ownSignB[index]) {
              sign = index + 1;
              index = 6;
            }
          }
          relation = friendship[planet][sign];
          pPanchb[4][planet] = (4 - relation) * 1.25f;
        }
      } catch (Exception) {
      }
    }
    /// <summary>
    /// Computes twelve divisional signs (0-based) for annual bodies 0-10 from each body's sign and
    /// degree. The output is 12 rows, one per division, by 11 columns, one per body; row 0 is the
    /// sign itself.
    /// </summary>
    public void CallVarshPhalDwadasvarga(out byte[][] pDwad)
    {
      byte[] drekkanaSign = new byte[]{0, 4, 6, 5, 3, 9, 8, 0, 4, 1, 5, 3, 10, 8, 0, 4, 1, 5, 3, 10, 8, 7, 4, 1, 2, 3, 10, 11, 7, 4, 6, 2, 3, 9, 11, 7};
      // The first five entries serve even-indexed signs and the last five odd-indexed signs, one
      // entry per 6° step.
      byte[] trimsamsaSign = new byte[]{0, 10, 8, 2, 6, 1, 5, 11, 9, 7};
      // Signs grouped by index mod 3, used by row 7.
      byte[] movableSigns = new byte[]{0, 3, 6, 9};
      byte[] fixedSigns = new byte[]{1, 4, 7, 10};
      byte[] dualSigns = new byte[]{2, 5, 8, 11};
      pDwad = new byte[12][];
      byte planet;
      for (planet = 0; planet < 12; planet++) {
        pDwad[planet] = new byte[11];
      }
      this.VarshphalInit();
      for (planet = 0; planet <= 10; planet++) {
        pDwad[0][planet] = this.varshRasi[planet];
        // Row 1 holds only sign 4 or 3. oddSign is 1 for even-indexed signs. In sign 0 at 10°,
        // floor(0.67 + 1) = 1 gives 4; at 20°, floor(2.33) = 2 gives 3. In sign 1 at 20° the
        // result is 1, giving 4.
        byte oddSign = (byte)Astronomy.Modulo(this.varshRasi[planet] + 1, 2.0);
        double degInSign = Astronomy.Modulo(GlobalFunction.VarshPhalSet.PlanetDegree[planet], 30.0);
        byte part = (byte)Math.Floor(degInSign / 15.0 + oddSign);
        pDwad[1][planet] = 4;
        if (part != 1) {
          pDwad[1][planet] = 3;
        }
        // Row 2 uses the same third-of-sign table as the strength scores.
        part = (byte)Math.Floor(degInSign / 10.0);
        pDwad[2][planet] = drekkanaSign[this.varshRasi[planet] * 3 + part];
        // Row 3 moves three signs per 7.5° step: sign 2 at 20° is step 2, so the result is sign 8.
        byte step = (byte)Math.Floor(degInSign / 7.5);
        pDwad[3][planet] = (byte)Astronomy.Modulo(this.varshRasi[planet] + step * 3, 12.0);
        // Row 4 uses the 6° step (0-4) from the half of the table chosen by the sign's parity.
        byte index = (byte)Math.Floor(degInSign / 6.0);
        step = (byte)Astronomy.Modulo(this.varshRasi[planet] + 1, 2.0);
        if (step == 1) {
          pDwad[4][planet] = trimsamsaSign[index];
        } else {
          pDwad[4][planet] = trimsamsaSign[index + 5];
        }
        // Row 5 uses 5° steps (0-5), shifted by six signs for odd-indexed signs.
        index = (byte)Math.Floor(degInSign / 5.0);
        if (step == 1) {
          pDwad[5][planet] = index;
        } else {
          pDwad[5][planet] = (byte)(index + 6);
        }
        // Row 6 counts 30/7° steps around the whole circle, modulo 12.
        pDwad[6][planet] = (byte)Astronomy.Modulo((byte)Math.Floor(GlobalFunction.VarshPhalSet.PlanetDegree[planet] * 7.0 / 30.0), 12.0);
        // Row 7 uses 3.75° steps (0-7): the step itself for the first group, step + 4 for the
        // second, step + 1 for the third. A second-group sign at 10° is step 2, giving sign 6.
        step = (byte)Math.Floor(degInSign / 3.75);
        for (byte k = 0; k <= 3; k++) {
          if (this.varshRasi[planet] == movableSigns[k]) {
            pDwad[7][planet] = step;
            k = 3;
          }
          if (this.varshRasi[planet] == fixedSigns[k]) {
            pDwad[7][planet] = (byte)Astronomy.Modulo(step + 4, 12.0);
            k = 3;
          }
          if (this.varshRasi[planet] == dualSigns[k]) {
            pDwad[7][planet] = (byte)(step + 1);
            k = 3;
          }
        }
        // Row 8 uses the same 3°20' circle steps as strength part 4.
        pDwad[8][planet] = (byte)Astronomy.Modulo(Math.Floor(GlobalFunction.VarshPhalSet.PlanetDegree[planet] * 0.3), 12.0);
        // Row 9 uses 3° steps, adding the sign plus 8 for odd-indexed signs. Sign 1 at 10° gives
        // floor(3.33 + 1 + 8) = 12, so sign 0.
        pDwad[9][planet] = (byte)Astronomy.Modulo(Math.Floor(degInSign / 3.0 + this.varshRasi[planet] + 8.0 * Astronomy.Modulo(this.varshRasi[planet], 2.0)), 12.0);
        // Row 10 uses 30/11° steps (0-10) counted from the sign before the body's sign.
        index = (byte)Math.Floor(degInSign / 2.7272727272727271);
        pDwad[10][planet] = (byte)Astronomy.Modulo(this.varshRasi[planet] + index - 1, 12.0);
        // Row 11 uses 2.5° steps counted from the body's sign.
        pDwad[11][planet] = (byte)Astronomy.Modulo(this.varshRasi[planet] + (byte)Math.Floor(0.4 * degInSign), 12.0);
      }
    }
    /// <summary>
    /// For each of the twelve divisions and planets 1-7, gives the relation of the planet to the
    /// owner of its divisional sign, stored as [division][planet − 1]. A planet in its own
    /// divisional sign gets 0 from the table diagonal.
    /// </summary>
    public void CallDwadasvargeeya(out byte[][] pDwadasvargeeya)
    {
      byte[] ownSignA = new byte[]{4, 3, 0, 2, 8, 1, 9};
      byte[] ownSignB = new byte[]{4, 3, 7, 5, 11, 6, 10};
      pDwadasvargeeya = new byte[12][];
      short varga = 0;
      for (; varga < 12; varga++) {
        pDwadasvargeeya[varga] = new byte[8];
      }
      this.VarshphalInit();
      byte[][] friendship;
      this.CalcTemporalFriendship(out friendship);
      byte[][] dwad;
      this.CallVarshPhalDwadasvarga(out dwad);
      for (varga = 0; varga <= 11; varga++) {
        for (short planet = 1; planet <= 7; planet++) {
          // Replace the divisional sign with the planet that owns it before the relation lookup.
          short sign = dwad[varga][planet];
          for (short k = 0; k <= 6; k++) {
            if (sign == ownSignA[k] || sign == ownSignB[k]) {
              sign = (short)(k + 1);
              k = 6;
            }
          }
          pDwadasvargeeya[varga][planet - 1] = friendship[planet][sign];
        }
      }
    }
    /// <summary>
    /// Counts, per planet 1-7, how many of the twelve divisions place it with a favourable, neutral
    /// or unfavourable owner, and gives a net verdict of 0, 1 or 2.
    /// </summary>
    public void CallShowVPAmsa(out byte[] pGOODT, out byte[] pNEUT, out byte[] pEVILT, out byte[] pNET)
    {
      short planet = 0;
      byte[] ownSignA = new byte[]{4, 3, 0, 2, 8, 1, 9};
      byte[] ownSignB = new byte[]{4, 3, 7, 5, 11, 6, 10};
      byte[][] goodCount = new byte[12][];
      byte[][] neutralCount = new byte[12][];
      byte[][] evilCount = new byte[12][];
      pGOODT = new byte[8];
      pNEUT = new byte[8];
      pEVILT = new byte[8];
      pNET = new byte[8];
      short varga = 0;
      for (; varga < 12; varga++) {
        goodCount[varga] = new byte[8];
        neutralCount[varga] = new byte[8];
        evilCount[varga] = new byte[8];
      }
      try {
        this.VarshphalInit();
        byte[][] friendship;
        this.CalcTemporalFriendship(out friendship);
        byte[][] dwad;
        this.CallVarshPhalDwadasvarga(out dwad);
        for (varga = 0; varga <= 11; varga++) {
          for (planet = 1; planet <= 7; planet++) {
            short sign = dwad[varga][planet];
            for (short k = 0; k <= 6; k++) {
              if (sign == ownSignA[k] || sign == ownSignB[k]) {
                sign = (short)(k + 1);
                k = 6;
              }
            }
            short relation = friendship[planet][sign];
            // Relation 0 (own sign) and 1 count as good, 2 as neutral and 3 as evil.
            if (relation == 1 || relation == 0) {
              goodCount[varga][planet]++;
            } else if (relation == 2) {
              neutralCount[varga][planet]++;
            } else if (relation == 3) {
              evilCount[varga][planet]++;
            }
          }
        }
        // Net verdict per planet: 0 when good outnumbers evil, 1 when evil outnumbers good, 2 on a
        // tie.
        for (planet = 1; planet <= 7; planet++) {
          for (varga = 0; varga <= 11; varga++) {
            pGOODT[planet] += goodCount[varga][planet];
            pNEUT[planet] += neutralCount[varga][planet];
            pEVILT[planet] += evilCount[varga][planet];
          }
          if (pGOODT[planet] > pEVILT[planet]) {
            pNET[planet] = 0;
          } else if (pGOODT[planet] < pEVILT[planet]) {
            pNET[planet] = 1;
          } else {
            pNET[planet] = 2;
          }
        }
      } catch (Exception) {
      }
    }
    /// <summary>
    /// Awards 5 points per planet 1-7 in four rows: house of joy, own or exalted sign, gender of
    /// house, and day or night. Rows are indexed by planet number; row 4 and column 0 stay 0.
    /// </summary>
    public void CallVarshPhalHarshaBala(out short[][] pHarsh)
    {
      short planet = 0;
      Astronomy astronomy = new Astronomy();
      // House lists count 0-based from body 0's sign; joyHouses gives one house per planet 1-7.
      byte[] femaleHouses = new byte[]{0, 1, 2, 6, 7, 8};
      byte[] maleHouses = new byte[]{3, 4, 5, 9, 10, 11};
      byte[] joyHouses = new byte[]{8, 2, 5, 0, 10, 4, 11};
      byte[] ownSignA = new byte[]{4, 3, 0, 2, 8, 1, 9};
      byte[] ownSignB = new byte[]{4, 3, 7, 5, 11, 6, 10};
      byte[] exaltSigns = new byte[]{0, 1, 9, 5, 3, 11, 6};
      pHarsh = new short[5][];
      short row = 0;
      for (; row < 5; row++) {
        pHarsh[row] = new short[8];
      }
      try {
        this.VarshphalInit();
        short house;
        for (planet = 1; planet <= 7; planet++) {
          // The house is the forward distance from body 0's sign, so row 0 scores when it equals
          // that planet's joyHouses entry.
          house = (byte)Astronomy.Modulo(this.varshRasi[planet] - this.varshRasi[0], 12.0);
          if (house == joyHouses[planet - 1]) {
            pHarsh[0][planet] = 5;
          }
          if (this.varshRasi[planet] == ownSignA[planet - 1] || this.varshRasi[planet] == ownSignB[planet - 1] || this.varshRasi[planet] == exaltSigns[planet - 1]) {
            pHarsh[1][planet] = 5;
          }
        }
        // Planets 1, 3 and 5 score in row 3 when the annual time lies in the inclusive
        // sunrise-to-sunset window. Rise and set times are shifted by TotCor to compare with TOB.
        short dayFound = 0;
        double sunRise = astronomy.TimeNum(astronomy.SunRise(GlobalFunction.VarshPhalSet.DayNum)) + GlobalFunction.VarshPhalSet.TotCor;
        double sunSet = astronomy.TimeNum(astronomy.SunSet(GlobalFunction.VarshPhalSet.DayNum)) + GlobalFunction.VarshPhalSet.TotCor;
        for (planet = 1; planet <= 5; planet += 2) {
          house = (byte)Astronomy.Modulo(this.varshRasi[planet] - this.varshRasi[0], 12.0);
          if (GlobalFunction.VarshPhalSet.TOB.Hour + (GlobalFunction.VarshPhalSet.TOB.Minute / 60.0) + (GlobalFunction.VarshPhalSet.TOB.Second / 3600.0) >= sunRise && GlobalFunction.VarshPhalSet.TOB.Hour + (GlobalFunction.VarshPhalSet.TOB.Minute / 60.0) + (GlobalFunction.VarshPhalSet.TOB.Second / 3600.0) <= sunSet) {
            pHarsh[3][planet] = 5;
            dayFound = 1;
          }
          // Planets 1, 3 and 5 score in row 2 when their house is in maleHouses.
          for (row = 0; row <= 5; row++) {
            if (house == maleHouses[row]) {
              pHarsh[2][planet] = 5;
            }
          }
        }
        // When the time is not in the daytime window, planets 2, 4, 6 and 7 score in row 3
        // instead.
        if (dayFound == 0) {
          pHarsh[3][2] = 5;
          pHarsh[3][4] = 5;
          pHarsh[3][6] = 5;
          pHarsh[3][7] = 5;
        }
        // Visits planets 2, 4, 6 and 7: at 6 the index is set back to 5, so the step of 2 lands on
        // 7 and then exits. Each scores in row 2 when its house is in femaleHouses.
        for (planet = 2; planet <= 7; planet += 2) {
          house = (short)Astronomy.Modulo(this.varshRasi[planet] - this.varshRasi[0], 12.0);
          for (row = 0; row <= 5; row++) {
            if (house == femaleHouses[row]) {
              pHarsh[2][planet] = 5;
            }
          }
          if (planet == 6) {
            planet = 5;
          }
        }
      } catch (Exception) {
      }
    }
    /// <summary>
    /// Chooses the year lord from five candidate lords by aspect to body 0's sign plus total
    /// strength. It also returns each candidate's aspect code and every planet's total strength
    /// divided by 4.
    /// </summary>
    public void CallVarshphalVarsheshwar(out byte[] pLORD, out float[] pVIMSOPAKT, out byte[] pAspect, out byte pYearLord)
    {
      byte b = 0;
      Astronomy astronomy = new Astronomy();
      // Strength bonus per aspect code: 100 for codes 0-3 and 0 for code 4 (no aspect).
      short[] aspectStrength = new short[]{100, 100, 100, 100, 0};
      // Lord by body 0's sign for day and for night times; the two tables differ only for some
      // signs.
      byte[] dayTriplicityLord = new byte[]{1, 6, 7, 6, 5, 2, 4, 3, 7, 3, 5, 2};
      byte[] nightTriplicityLord = new byte[]{5, 2, 4, 3, 1, 6, 7, 6, 7, 3, 5, 2};
      float[] totalBala = new float[8];
      byte[] order = new byte[5];
      short[] strength = new short[5];
      short changed = 0;
      pYearLord = 0;
      pVIMSOPAKT = new float[8];
      pLORD = new byte[5];
      pAspect = new byte[5];
      try {
        this.VarshphalInit();
        float[][] panchBala;
        this.CallVarshPhalPanchvargeeyaBala(out panchBala);
        for (b = 0; b <= 4; b++) {
          order[b] = b;
          strength[b] = 0;
        }
        byte planet;
        for (planet = 1; planet <= 7; planet++) {
          totalBala[planet] = 0f;
          for (b = 0; b <= 4; b++) {
            totalBala[planet] += panchBala[b][planet];
          }
        }
        for (planet = 1; planet <= 7; planet++) {
          // The five parts total at most 80, so this quotient is at most 20.
          pVIMSOPAKT[planet] = totalBala[planet] / 4f;
        }
        // Candidates in order: lord of natal body 0's sign, lord of annual body 0's sign, lord of
        // the slot-10 sign, lord of body 1's sign by day or body 2's sign by night, and the day or
        // night table lord.
        pLORD[0] = this.signLord[this.natalRasi[0]];
        pLORD[1] = this.signLord[this.varshRasi[0]];
        pLORD[2] = this.signLord[this.varshRasi[10]];
        double sunRise = astronomy.TimeNum(astronomy.SunRise(GlobalFunction.VarshPhalSet.DayNum)) + GlobalFunction.VarshPhalSet.TotCor;
        double sunSet = astronomy.TimeNum(astronomy.SunSet(GlobalFunction.VarshPhalSet.DayNum)) + GlobalFunction.VarshPhalSet.TotCor;
        // Day here means the annual time lies between sunrise and sunset, both ends inclusive.
        if (GlobalFunction.VarshPhalSet.TOB.Hour + (GlobalFunction.VarshPhalSet.TOB.Minute / 60.0) + (GlobalFunction.VarshPhalSet.TOB.Second / 3600.0) >= sunRise && GlobalFunction.VarshPhalSet.TOB.Hour + (GlobalFunction.VarshPhalSet.TOB.Minute / 60.0) + (GlobalFunction.VarshPhalSet.TOB.Second / 3600.0) <= sunSet) {
          pLORD[3] = this.signLord[this.varshRasi[1]];
          pLORD[4] = dayTriplicityLord[this.varshRasi[0]];
        } else {
          pLORD[3] = this.signLord[this.varshRasi[2]];
          pLORD[4] = nightTriplicityLord[this.varshRasi[0]];
        }
        for (b = 0; b <= 4; b++) {
          // One-based house of the candidate's own sign from body 0's sign. A candidate four signs
          // ahead is house 5, giving code 0; houses 3/11 give 1, 4/10 give 2, 7 gives 3, and any
          // other house gives 4.
          short house = (short)(Astronomy.Modulo(this.varshRasi[pLORD[b]] - this.varshRasi[0], 12.0) + 1.0);
          pAspect[b] = 4;
          if (house == 5 || house == 9) {
            pAspect[b] = 0;
          } else if (house == 3 || house == 11) {
            pAspect[b] = 1;
          } else if (house == 4 || house == 10) {
            pAspect[b] = 2;
          } else if (house == 7) {
            pAspect[b] = 3;
          }
        }
        // Strength ranking applies only if at least one candidate has an aspect code other than 4.
        for (b = 0; b <= 4; b++) {
          if (pAspect[b] != 4) {
            changed = 1;
            break;
          }
        }
        if (changed == 1) {
          for (planet = 0; planet <= 4; planet++) {
            // Bonus plus total strength, truncated to short, so fractional totals that differ by
            // less than a unit can tie.
            strength[planet] = (short)(aspectStrength[pAspect[planet]] + totalBala[pLORD[planet]]);
          }
          // Bubble sort ascending on strength, carrying candidate positions in order. Only
          // strictly greater values swap, so among equal top strengths the later candidate ends
          // last and wins.
          do {
            changed = 0;
            for (b = 0; b <= 3; b++) {
              if (strength[b] > strength[b + 1]) {
                short temp = strength[b + 1];
                strength[b + 1] = strength[b];
                strength[b] = temp;
                temp = order[b + 1];
                order[b + 1] = order[b];
                order[b] = (byte)temp;
                changed = 1;
              }
            }
          } while (changed == 1);
        } else {
          // With no aspecting candidate, the slot-10 sign's lord is chosen outright.
          for (b = 0; b <= 4; b++) {
            strength[b] = (short)totalBala[pLORD[b]];
          }
          order[4] = 2;
        }
        pYearLord = pLORD[order[4]];
      } catch (Exception) {
      }
    }
    /// <summary>
    /// Computes fifty derived points by the A − B + C rule of CalcSaham from annual degrees, house
    /// middles and fixed longitudes. It then estimates a day offset for each point from the rising
    /// times of the twelve signs, and the day number of the annual date at midnight.
    /// </summary>
    public void CallVarshSahams(out short[] pRasi1, out double[] pSAHAM, out double[] pDOF, out double pAddDays)
    {
      Astronomy astronomy = new Astronomy();
      double[] decl = new double[13];
      pAddDays = 0;
      pSAHAM = new double[50];
      pDOF = new double[50];
      pRasi1 = new short[50];
      try {
        this.VarshphalInit();
        House_KP house_KP = new House_KP();
        // FillBhava computes the house middles that some points below use as inputs.
        house_KP.FillBhava(GlobalFunction.VarshPhalSet.Cusp[1], GlobalFunction.VarshPhalSet.Cusp[10]);
        double baseOffset = 0;
        GlobalFunction.VarshPhalSet.OptSunRise = false;
        double sunRise = astronomy.TimeNum(astronomy.SunRise(GlobalFunction.VarshPhalSet.DayNum)) + GlobalFunction.VarshPhalSet.TotCor;
        double sunSet = astronomy.TimeNum(astronomy.SunSet(GlobalFunction.VarshPhalSet.DayNum)) + GlobalFunction.VarshPhalSet.TotCor;
        double hour = GlobalFunction.VarshPhalSet.TOB.Hour;
        double minute = GlobalFunction.VarshPhalSet.TOB.Minute;
        double second = GlobalFunction.VarshPhalSet.TOB.Second;
        // Day here means the annual time lies between sunrise and sunset, with the sunset end
        // excluded.
        if (hour + (minute / 60.0) + (second / 3600.0) >= sunRise && hour + (minute / 60.0) + (second / 3600.0) < sunSet) {
          this.dayBirth = 1;
        } else {
          this.dayBirth = 0;
        }
        // Points that must not swap set dayBirth to 1 around their CalcSaham call and restore this
        // saved value right after.
        int savedDayBirth = (int)this.dayBirth;
        // pointC is not reassigned before every call, so a point that sets only A and B reuses the
        // C left by the previous one. Reordering these blocks changes results.
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[2];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[1];
        this.pointC = GlobalFunction.VarshPhalSet.PlanetDegree[0];
        this.CalcSaham();
        pSAHAM[0] = this.resultDegree;
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[1];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[2];
        this.CalcSaham();
        pSAHAM[1] = this.resultDegree;
        // Some slots repeat an earlier point: 2 copies 1, 11 copies 10, 15 copies 12, 20 copies
        // 19, and 36 and 37 copy 3.
        pSAHAM[2] = pSAHAM[1];
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[5];
        this.pointB = pSAHAM[0];
        this.CalcSaham();
        pSAHAM[3] = this.resultDegree;
        this.pointA = pSAHAM[1];
        this.pointB = pSAHAM[0];
        this.pointC = GlobalFunction.VarshPhalSet.PlanetDegree[6];
        this.CalcSaham();
        pSAHAM[4] = this.resultDegree;
        this.pointA = pSAHAM[0];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[3];
        this.pointC = GlobalFunction.VarshPhalSet.PlanetDegree[0];
        this.CalcSaham();
        pSAHAM[5] = this.resultDegree;
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[7];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[6];
        this.CalcSaham();
        pSAHAM[6] = this.resultDegree;
        // When body 0's sign lord is 3, this point uses bodies 5 and 3 without swapping; otherwise
        // it uses body 3 and the lord of body 0's sign.
        if (Astronomy.RLord((short)this.varshRasi[0]) == 3) {
          this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[5];
          this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[3];
          this.dayBirth = 1;
        } else {
          this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[3];
          this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[(int)this.signLord[(int)this.varshRasi[0]]];
        }
        this.CalcSaham();
        this.dayBirth = (byte)savedDayBirth;
        pSAHAM[7] = this.resultDegree;
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[5];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[7];
        this.dayBirth = 1;
        this.CalcSaham();
        this.dayBirth = (byte)savedDayBirth;
        pSAHAM[8] = this.resultDegree;
        // Picks the input order by day or night itself, so the swap inside CalcSaham comes on top
        // of this choice.
        if (this.dayBirth == 0) {
          this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[5];
          this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[1];
          this.pointC = GlobalFunction.VarshPhalSet.PlanetDegree[2];
        } else {
          this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[5];
          this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[2];
          this.pointC = GlobalFunction.VarshPhalSet.PlanetDegree[1];
        }
        this.CalcSaham();
        pSAHAM[9] = this.resultDegree;
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[7];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[1];
        this.pointC = GlobalFunction.VarshPhalSet.PlanetDegree[0];
        this.CalcSaham();
        pSAHAM[10] = this.resultDegree;
        pSAHAM[11] = pSAHAM[10];
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[2];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[6];
        this.CalcSaham();
        pSAHAM[12] = this.resultDegree;
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[5];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[2];
        this.dayBirth = 1;
        this.CalcSaham();
        this.dayBirth = (byte)savedDayBirth;
        pSAHAM[13] = this.resultDegree;
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[7];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[5];
        this.dayBirth = 1;
        this.CalcSaham();
        this.dayBirth = (byte)savedDayBirth;
        pSAHAM[14] = this.resultDegree;
        pSAHAM[15] = pSAHAM[12];
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[3];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[4];
        this.CalcSaham();
        pSAHAM[16] = this.resultDegree;
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[0];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[2];
        this.CalcSaham();
        pSAHAM[17] = this.resultDegree;
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[2];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[(int)Astronomy.RLord((short)GlobalFunction.VarshPhalSet.Rasi[0])];
        this.CalcSaham();
        pSAHAM[18] = this.resultDegree;
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[5];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[3];
        this.CalcSaham();
        pSAHAM[19] = this.resultDegree;
        pSAHAM[20] = pSAHAM[19];
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[5];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[7];
        this.pointC = GlobalFunction.VarshPhalSet.PlanetDegree[4];
        this.CalcSaham();
        pSAHAM[21] = this.resultDegree;
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[4];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[2];
        this.pointC = GlobalFunction.VarshPhalSet.PlanetDegree[0];
        this.dayBirth = 1;
        this.CalcSaham();
        this.dayBirth = (byte)savedDayBirth;
        pSAHAM[22] = this.resultDegree;
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[2];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[4];
        this.pointC = GlobalFunction.VarshPhalSet.PlanetDegree[0];
        this.CalcSaham();
        pSAHAM[23] = this.resultDegree;
        this.pointA = house_KP.BhavaMiddle[8];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[2];
        this.pointC = GlobalFunction.VarshPhalSet.PlanetDegree[7];
        this.dayBirth = 1;
        this.CalcSaham();
        this.dayBirth = (byte)savedDayBirth;
        pSAHAM[24] = this.resultDegree;
        this.pointA = house_KP.BhavaMiddle[9];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[(int)this.signLord[(int)Math.Floor(house_KP.BhavaMiddle[9] / 30.0)]];
        this.pointC = GlobalFunction.VarshPhalSet.PlanetDegree[0];
        this.dayBirth = 1;
        this.CalcSaham();
        this.dayBirth = (byte)savedDayBirth;
        pSAHAM[25] = this.resultDegree;
        this.pointA = house_KP.BhavaMiddle[2];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[(int)this.signLord[(int)Math.Floor(house_KP.BhavaMiddle[2] / 30.0)]];
        this.dayBirth = 1;
        this.CalcSaham();
        this.dayBirth = (byte)savedDayBirth;
        pSAHAM[26] = this.resultDegree;
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[6];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[1];
        this.dayBirth = 1;
        this.CalcSaham();
        this.dayBirth = (byte)savedDayBirth;
        pSAHAM[27] = this.resultDegree;
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[2];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[7];
        this.CalcSaham();
        pSAHAM[28] = this.resultDegree;
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[2];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[4];
        this.dayBirth = 1;
        this.CalcSaham();
        this.dayBirth = (byte)savedDayBirth;
        pSAHAM[29] = this.resultDegree;
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[7];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[1];
        this.pointC = GlobalFunction.VarshPhalSet.PlanetDegree[(int)Astronomy.RLord((short)GlobalFunction.VarshPhalSet.Rasi[1])];
        // By day the inputs set just above are used as they are; by night a different set is used
        // with swapping disabled. Points 40 and 45 follow the same pattern.
        if (this.dayBirth == 1) {
          this.CalcSaham();
          pSAHAM[30] = this.resultDegree;
        } else {
          this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[7];
          this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[2];
          this.pointC = GlobalFunction.VarshPhalSet.PlanetDegree[(int)Astronomy.RLord((short)GlobalFunction.VarshPhalSet.Rasi[2])];
          this.dayBirth = 1;
          this.CalcSaham();
          this.dayBirth = (byte)savedDayBirth;
          pSAHAM[30] = this.resultDegree;
        }
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[6];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[7];
        this.pointC = GlobalFunction.VarshPhalSet.PlanetDegree[0];
        this.dayBirth = 1;
        this.CalcSaham();
        this.dayBirth = (byte)savedDayBirth;
        pSAHAM[31] = this.resultDegree;
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[5];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[4];
        this.CalcSaham();
        pSAHAM[32] = this.resultDegree;
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[7];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[2];
        this.pointC = house_KP.BhavaMiddle[6];
        this.dayBirth = 1;
        this.CalcSaham();
        this.dayBirth = (byte)savedDayBirth;
        pSAHAM[33] = this.resultDegree;
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[6];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[3];
        this.pointC = GlobalFunction.VarshPhalSet.PlanetDegree[0];
        this.dayBirth = 1;
        this.CalcSaham();
        this.dayBirth = (byte)savedDayBirth;
        pSAHAM[34] = this.resultDegree;
        this.pointA = pSAHAM[2];
        this.pointB = pSAHAM[0];
        this.dayBirth = 1;
        this.CalcSaham();
        this.dayBirth = (byte)savedDayBirth;
        pSAHAM[35] = this.resultDegree;
        pSAHAM[36] = pSAHAM[3];
        pSAHAM[37] = pSAHAM[3];
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[3];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[7];
        this.pointC = GlobalFunction.VarshPhalSet.PlanetDegree[4];
        this.CalcSaham();
        pSAHAM[38] = this.resultDegree;
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[3];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[4];
        this.pointC = GlobalFunction.VarshPhalSet.PlanetDegree[0];
        this.dayBirth = 1;
        this.CalcSaham();
        this.dayBirth = (byte)savedDayBirth;
        pSAHAM[39] = this.resultDegree;
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[3];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[7];
        this.pointC = GlobalFunction.VarshPhalSet.PlanetDegree[4];
        if (this.dayBirth == 1) {
          this.CalcSaham();
          pSAHAM[40] = this.resultDegree;
        } else {
          this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[2];
          this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[7];
          this.pointC = GlobalFunction.VarshPhalSet.PlanetDegree[0];
          this.dayBirth = 1;
          this.CalcSaham();
          this.dayBirth = (byte)savedDayBirth;
          pSAHAM[40] = this.resultDegree;
        }
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[3];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[7];
        this.pointC = GlobalFunction.VarshPhalSet.PlanetDegree[0];
        this.CalcSaham();
        pSAHAM[41] = this.resultDegree;
        this.pointA = pSAHAM[0];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[3];
        this.CalcSaham();
        pSAHAM[42] = this.resultDegree;
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[7];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[5];
        this.CalcSaham();
        pSAHAM[43] = this.resultDegree;
        this.pointA = pSAHAM[0];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[4];
        // Both B and C are the same degree here, so the sum reduces to A plus CalcSaham's 0 or 30
        // adjustment.
        this.pointC = this.pointB;
        this.CalcSaham();
        pSAHAM[44] = this.resultDegree;
        // A few points use fixed longitudes (10, 33, 105) as their first input.
        this.pointA = 10;
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[1];
        this.pointC = GlobalFunction.VarshPhalSet.PlanetDegree[0];
        if (this.dayBirth == 1) {
          this.CalcSaham();
          pSAHAM[45] = this.resultDegree;
        } else {
          this.pointA = 33;
          this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[2];
          this.dayBirth = 1;
          this.CalcSaham();
          this.dayBirth = (byte)savedDayBirth;
          pSAHAM[45] = this.resultDegree;
        }
        this.pointA = 105;
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[7];
        this.CalcSaham();
        pSAHAM[46] = this.resultDegree;
        this.pointA = pSAHAM[0];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[7];
        this.CalcSaham();
        pSAHAM[47] = this.resultDegree;
        this.pointA = GlobalFunction.VarshPhalSet.PlanetDegree[6];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[2];
        this.dayBirth = 1;
        this.CalcSaham();
        this.dayBirth = (byte)savedDayBirth;
        pSAHAM[48] = this.resultDegree;
        this.pointA = pSAHAM[0];
        this.pointB = GlobalFunction.VarshPhalSet.PlanetDegree[1];
        this.pointC = house_KP.BhavaMiddle[11];
        this.CalcSaham();
        pSAHAM[49] = this.resultDegree;
        // The date CalcSignRising counts years from; the offset is added back there, so the
        // counted year is the annual DOB year.
        this.sahamDate.Day = GlobalFunction.VarshPhalSet.DOB.Day;
        this.sahamDate.Month = GlobalFunction.VarshPhalSet.DOB.Month;
        this.sahamDate.Year = GlobalFunction.VarshPhalSet.DOB.Year - GlobalFunction.SahamYearOffset;
        // Day of the annual date within the prediction year, counted from 1. For a 2020 prediction
        // year and an annual date of 15 March 2020, 74 days have passed, giving 75.
        DateTime value = new DateTime(GlobalFunction.VarshPhalSet.OptPredictionYear, 1, 1);
        DateTime value2 = new DateTime(GlobalFunction.VarshPhalSet.DOB.Year, GlobalFunction.VarshPhalSet.DOB.Month, GlobalFunction.VarshPhalSet.DOB.Day);
        TimeSpan timeSpan = value2.Subtract(value);
        this.dayOfYear = timeSpan.Days + 1;
        // Start day for the rising search: the annual local time plus TotCor, expressed as a
        // negative fraction of a day.
        double startDay = baseOffset - (hour + minute / 60.0 + second / 3600.0 + GlobalFunction.VarshPhalSet.TotCor) / 24.0;
        double offset;
        byte i = 0;
        // Finds the rising time of each of the twelve signs, starting from body 0's sign, and
        // keeps the fractional part of the day scaled so that 24 hours equal 3600 units.
        while (i <= 11) {
          this.dayValue = startDay;
          this.signStart = (short)(Astronomy.Modulo(i + this.varshRasi[0], 12.0) * 30.0);
          this.CalcSignRising();
          decl[(int)Astronomy.Modulo(i + this.varshRasi[0], 12.0)] = (this.dayValue - Math.Floor(this.dayValue)) * 24.0 * 2.5 * 60.0;
          i += 1;
        }
        // decl[0] is saved because the difference loop overwrites it before decl[11] needs it for
        // the last difference.
        this.dayValue = decl[0];
        i = 0;
        // Each entry becomes the time from its sign's rising to the next sign's rising, modulo
        // 3600 units.
        while (i <= 10) {
          decl[i] = Astronomy.Modulo(decl[(int)Astronomy.Modulo(i + 1, 12.0)] - decl[i], 3600.0);
          i += 1;
        }
        decl[11] = Astronomy.Modulo(this.dayValue - decl[11], 3600.0);
        i = 0;
        // Offset per point: its distance ahead of its sign lord's degree, scaled by the rising
        // duration of its house divided by 300. A point 60° past its lord in a house with a
        // duration of 300 units adds 60.
        while (i <= 49) {
          pRasi1[i] = (short)Math.Floor(pSAHAM[i] / 30.0);
          this.houseOffset = (byte)Astronomy.Modulo(pRasi1[i] - this.varshRasi[0], 12.0);
          offset = Astronomy.Modulo(pSAHAM[i] - GlobalFunction.VarshPhalSet.PlanetDegree[(int)this.signLord[pRasi1[i]]], 360.0) * decl[this.houseOffset] / 300.0;
          pDOF[i] = startDay + offset;
          i += 1;
        }
        DtType dt;
        dt.Year = GlobalFunction.VarshPhalSet.DOB.Year;
        dt.Month = GlobalFunction.VarshPhalSet.DOB.Month;
        dt.Day = GlobalFunction.VarshPhalSet.DOB.Day;
        TmType tm;
        tm.Hour = 0;
        tm.Minute = 0;
        tm.Second = 0;
        // Day number of the annual date at midnight, returned for callers to combine with the
        // offsets.
        pAddDays = astronomy.Days(dt, tm);
      } catch (Exception) {
      }
    }
    /// <summary>
    /// Computes A − B + C modulo 360, swapping A and B when dayBirth is 0. Thirty degrees are added
    /// unless at least two of C ≤ A, C ≥ B and A &lt; B hold. With A 100, B 50 and C 20 only the
    /// first holds, giving 100. With A 10, B 50 and C 60 two hold, giving 20. The swap changes
    /// pointA and pointB in place.
    /// </summary>
    private void CalcSaham()
    {
      try {
        if (this.dayBirth == 0) {
          double temp = this.pointA;
          this.pointA = this.pointB;
          this.pointB = temp;
        }
        short count = 0;
        if (this.pointC <= this.pointA) {
          count = (short)(count + 1);
        }
        if (this.pointC >= this.pointB) {
          count = (short)(count + 1);
        }
        if (this.pointA < this.pointB) {
          count = (short)(count + 1);
        }
        if (count > 1) {
          count = 0;
        } else {
          count = 30;
        }
        this.resultDegree = Astronomy.Modulo(this.pointA - this.pointB + this.pointC + count, 360.0);
      } catch (Exception) {
      }
    }
    /// <summary>
    /// Estimates when the sign starting at signStart rises at the annual location after dayValue,
    /// adding that time to dayValue and leaving it in localTime as hours. Trigonometry uses the
    /// tropical longitude, obliquity and latitude; the result is then converted to local hours with
    /// year and day-of-year terms.
    /// </summary>
    private void CalcSignRising()
    {
      try {
        double centuries = (29218.5 + this.dayValue) / 36525.0;
        double toRadian = 0.01745329277777778;
        double toDegree = 57.29577866666166;
        // Adding the annual ayanamsa turns the sidereal sign start into a tropical longitude.
        double longitude = Astronomy.Modulo(this.signStart + GlobalFunction.VarshPhalSet.Dayan, 360.0);
        double obliquity = 23.4522944 - (0.0130125 * centuries);
        double latitude = GlobalFunction.VarshPhalSet.dLatitude * toRadian;
        // Right ascension from longitude and obliquity; the atan result is moved by π between 90°
        // and 270° to land in the correct half circle.
        double rightAscension = Math.Atan(Math.Tan(longitude * toRadian) * Math.Cos(obliquity * toRadian));
        if (longitude > 90.0 && longitude < 270.0) {
          rightAscension += 3.1415927;
        }
        double sinDecl = Math.Sin(longitude * toRadian) * Math.Sin(obliquity * toRadian);
        // tan δ is found from sin δ as sin/√(1 − sin²), and the ascensional difference below is an
        // arcsine written in the same atan form.
        double tanDecl = sinDecl / Math.Sqrt(1.0 - sinDecl * sinDecl);
        double sinAscDiff = tanDecl * Math.Tan(latitude);
        double ascDiff = Math.Atan(sinAscDiff / Math.Sqrt(1.0 - sinAscDiff * sinAscDiff));
        // Hour at which the sign start crosses the horizon, from right ascension minus the
        // ascensional difference, shifted by 90° and divided by 15° per hour.
        double riseHour = (((rightAscension - ascDiff) * toDegree) - 90.0) / 15.0;
        double longitudeHour = GlobalFunction.VarshPhalSet.dLongitude / 15.0;
        short yearsFrom1980 = (short)(this.sahamDate.Year + GlobalFunction.SahamYearOffset - 1980);
        // Leap days since 1980: 1984 gives floor(7/4) = 1, and 1979 gives floor(−0.25) = −1. Years
        // up to 1900 get one more day.
        short leapDays = (short)Math.Floor((yearsFrom1980 + 3) / 4.0);
        if (yearsFrom1980 < 0) {
          leapDays = (short)Math.Floor(yearsFrom1980 / 4.0);
        }
        if (this.sahamDate.Year + GlobalFunction.SahamYearOffset < 1900 || this.sahamDate.Year + GlobalFunction.SahamYearOffset == 1900) {
          leapDays++;
        }
        double daysFrom1980 = 365 * yearsFrom1980 + leapDays;
        double siderealBase = Astronomy.Modulo(17.411472 - (daysFrom1980 / 365.2422 * 24.0), 24.0);
        // Converts the rise hour to local clock time for this date, using the longitude, the year
        // base and the day of the year.
        double riseTime = (riseHour + longitudeHour * 0.002738 + siderealBase - this.dayOfYear * 0.0657098) / 1.002738;
        this.localTime = Astronomy.Modulo(Math.Floor(riseTime / 24.0) * 0.0657098 / 1.002738 + riseTime - GlobalFunction.VarshPhalSet.TCor + 0.0001, 24.0);
        this.dayValue += this.localTime / 24.0;
        riseTime = GlobalFunction.VarshPhalSet.TOB.Hour + (GlobalFunction.VarshPhalSet.TOB.Minute / 60.0) + (GlobalFunction.VarshPhalSet.TOB.Second / 3600.0);
        // A rising before the annual clock time is moved one interval later. The same interval is
        // expressed in days and in hours: 0.9972696 × 24 ≈ 23.93447.
        if (this.localTime < riseTime) {
          this.dayValue += 0.9972696;
          this.localTime = Astronomy.Modulo(this.localTime + 23.93447, 24.0);
        }
      } catch (Exception) {
      }
    }
    /// <summary>
    /// Gives the 1-based house of the slot-10 sign from body 0's sign, the house of that sign's
    /// lord, and a nature code: 1 for houses 4, 6, 7, 8 and 12, otherwise 0. Exceptions leave the
    /// ref values unchanged.
    /// </summary>
    internal void GetMunthaReading(short option, ref short house, ref short lordHouse, ref short nature)
    {
      try {
        this.VarshphalInit();
        house = (short)(Astronomy.Modulo((double)GlobalFunction.VarshPhalSet.Rasi[10] - (double)GlobalFunction.VarshPhalSet.Rasi[0], 12.0) + 1.0);
        lordHouse = (short)(Astronomy.Modulo((double)GlobalFunction.VarshPhalSet.Rasi[(int)Astronomy.RLord((short)GlobalFunction.VarshPhalSet.Rasi[10])] - (double)GlobalFunction.VarshPhalSet.Rasi[0], 12.0) + 1.0);
        if (house == 7 | house == 8 | house == 12 | house == 4 | house == 6) {
          nature = 1;
        } else {
          nature = 0;
        }
      } catch (Exception) {
      }
    }
    /// <summary>
    /// Runs the year-lord selection, computes the slot-10 house and the house of body 0's sign
    /// lord, and sets a nature code from the slot-10 house. Option 3 returns the year lord's planet
    /// number in house; other options return the lord's house.
    /// </summary>
    internal void GetVarsheshReading(short option, ref short house, ref short lordHouse, ref short nature)
    {
      try {
        float[] vimsopak;
        byte[] lords;
        byte[] aspects;
        byte yearLord;
        this.CallVarshphalVarsheshwar(out lords, out vimsopak, out aspects, out yearLord);
        house = (short)(Astronomy.Modulo((double)GlobalFunction.VarshPhalSet.Rasi[10] - (double)GlobalFunction.VarshPhalSet.Rasi[0], 12.0) + 1.0);
        lordHouse = (short)(Astronomy.Modulo((double)GlobalFunction.VarshPhalSet.Rasi[(int)Astronomy.RLord((short)GlobalFunction.VarshPhalSet.Rasi[0])] - (double)GlobalFunction.VarshPhalSet.Rasi[0], 12.0) + 1.0);
        // With option 3, houses 7, 8 and 12 give 2, houses 2, 4 and 6 give 1, and others give 0;
        // other options use the two-value split of GetMunthaReading.
        if (option == 3) {
          if (house == 7 | house == 8 | house == 12) {
            nature = 2;
          } else if (house == 2 | house == 4 | house == 6) {
            nature = 1;
          } else {
            nature = 0;
          }
        } else {
          if (house == 7 | house == 8 | house == 12 | house == 4 | house == 6) {
            nature = 1;
          } else {
            nature = 0;
          }
        }
        if (option == 3) {
          house = yearLord;
        } else {
          house = lordHouse;
        }
      } catch (Exception) {
      }
    }
    /// <summary>
    /// Looks up the text for one of four reading names with house and nature both 0 and sex 0, then
    /// flags the text as coming from the prediction database.
    /// </summary>
    public void CallVPReadingNotes(int OptSub, byte currentLangCode)
    {
      short house = 0;
      short nature = 0;
      try {
        string text = string.Empty;
        GlobalFunction.SetLanguageChanges(currentLangCode);
        switch (OptSub) {
          case 0:
            text = "Muntha";
            GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(text, 0, (ushort)house, 0, 0, 0, 0, 0, 0, (ushort)nature);
            break;
          case 1:
            text = "Munthesh";
            GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(text, 0, (ushort)house, 0, 0, 0, 0, 0, 0, (ushort)nature);
            break;
          case 2:
            text = "Varshesh";
            GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(text, 0, (ushort)house, 0, 0, 0, 0, 0, 0, (ushort)nature);
            break;
          case 3:
            text = "Varsh_Lagnesh";
            GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(text, 0, (ushort)house, 0, 0, 0, 0, 0, 0, (ushort)nature);
            break;
        }
        GlobalFunction.PredictionFromDBFlag = true;
      } catch (Exception) {
      }
    }
    /// <summary>
    /// Computes the house and nature for the chosen reading and looks up its text by name, sex,
    /// house and nature. The Munthesh and Varsh_Lagnesh cases send the lord's house instead.
    /// </summary>
    public void CallVPReading(int OptSub, byte currentLangCode)
    {
      short house = 0;
      short nature = 0;
      try {
        string text = string.Empty;
        short lordHouse = 0;
        GlobalFunction.SetLanguageChanges(currentLangCode);
        switch (OptSub) {
          case 0:
            this.GetMunthaReading(1, ref house, ref lordHouse, ref nature);
            text = "Muntha";
            GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(text, GlobalFunction.VarshPhalSet.Sex, (ushort)house, 0, 0, 0, 0, 0, 0, (ushort)nature);
            break;
          case 1:
            this.GetMunthaReading(2, ref house, ref lordHouse, ref nature);
            text = "Munthesh";
            house = lordHouse;
            GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(text, GlobalFunction.VarshPhalSet.Sex, (ushort)house, 0, 0, 0, 0, 0, 0, (ushort)nature);
            break;
          case 2:
            this.GetVarsheshReading(3, ref house, ref lordHouse, ref nature);
            text = "Varshesh";
            GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(text, GlobalFunction.VarshPhalSet.Sex, (ushort)house, 0, 0, 0, 0, 0, 0, (ushort)nature);
            break;
          case 3:
            this.GetVarsheshReading(4, ref house, ref lordHouse, ref nature);
            text = "Varsh_Lagnesh";
            house = lordHouse;
            GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(text, GlobalFunction.VarshPhalSet.Sex, (ushort)house, 0, 0, 0, 0, 0, 0, (ushort)nature);
            break;
        }
        GlobalFunction.PredictionFromDBFlag = true;
      } catch (Exception) {
      }
    }
    /// <summary>
    /// Runs the yoga search, clears the result rows, fills them, and hands out the class's own
    /// arrays, not copies, so a later call changes what the caller holds.
    /// </summary>
    public void CallVPYoga(out short[] tVPYogaFormed, out short[][] tVPYogaPlanet, out short[][] tVPYogaPosition, out short[][] tVPYogaRasi, out short[] tVPYogaPredNo, out double[][] tVPYogaDeg)
    {
      tVPYogaFormed = null;
      tVPYogaPlanet = null;
      tVPYogaPosition = null;
      tVPYogaRasi = null;
      tVPYogaPredNo = null;
      tVPYogaDeg = null;
      try {
        short[][] flags;
        // FillVarshYoga also leaves firstPlanet and lagnaLord set, and FillYogaDetails reads both.
        this.FillVarshYoga(out flags);
        for (int row = 0; row < 30; row++) {
          this.yogaFormed[row] = 0;
          this.yogaPredNo[row] = 0;
          for (int col = 0; col < 2; col++) {
            this.yogaPosition[row][col] = 0;
            this.yogaRasi[row][col] = 0;
          }
          for (int col = 0; col < 4; col++) {
            this.yogaPlanet[row][col] = 0;
          }
        }
        this.FillYogaDetails();
        tVPYogaFormed = this.yogaFormed;
        tVPYogaPlanet = this.yogaPlanet;
        tVPYogaPosition = this.yogaPosition;
        tVPYogaRasi = this.yogaRasi;
        tVPYogaPredNo = this.yogaPredNo;
        tVPYogaDeg = this.yogaDegree;
      } catch (Exception) {
      }
    }
    /// <summary>
    /// Checks the annual chart for yogas between the lord of body 0's sign and each other planet
    /// 1-7, recording findings in yogaFlags. It rebuilds the flag table and the planet copies each
    /// call, and returns the same table through pVPYoga.
    /// </summary>
    public void FillVarshYoga(out short[][] pVPYoga)
    {
      byte[] placement = new byte[10];
      pVPYoga = null;
      this.yogaFlags = new short[17][];
      for (byte b = 0; b < 17; b++) {
        this.yogaFlags[b] = new short[8];
      }
      try {
        this.VarshphalInit();
        this.predNo = 0;
        this.searchFlag = 0;
        this.conjunctFlag = 0;
        // Clears every shared helper field, so results do not depend on an earlier run.
        this.lagnaLord = this.aspectFlag = this.orbFlag = this.applyingFlag = 0;
        this.foundFlag = 0;
        this.firstPlanet = this.secondPlanet = this.savedSecond = this.savedFirst = this.otherPlanet = this.firstIsFaster = this.secondIsFaster = this.linkPlanet = 0;
        Teva teva = new Teva();
        teva.GetPlacement(ref placement, GlobalFunction.VarshPhalSet.Rasi, GlobalFunction.VarshPhalSet.PlanetDegree);
        for (int n = 0; n <= 12; n++) {
          this.planetRasi[n] = (short)(GlobalFunction.VarshPhalSet.Rasi[n] - 1);
          this.planetSignDeg[n] = Astronomy.Modulo(GlobalFunction.VarshPhalSet.PlanetDegree[n], 30.0);
          this.planetRetro[n] = GlobalFunction.VarshPhalSet.Retro[n];
          // The placement array has ten entries, so only bodies 0-9 get a placement value.
          if (n < 10) {
            this.planetPlacement[n] = placement[n];
          }
        }
        // Row 1 stays 1 only if no planet 1-7 sits 2, 5, 8 or 11 signs after body 0's sign.
        this.yogaFlags[1][1] = 1;
        int planet;
        for (planet = 1; planet <= 7; planet++) {
          if (this.planetRasi[planet] == (short)Astronomy.Modulo(this.planetRasi[0] + 2, 12.0) || this.planetRasi[planet] == (short)Astronomy.Modulo(this.planetRasi[0] + 5, 12.0) || this.planetRasi[planet] == (short)Astronomy.Modulo(this.planetRasi[0] + 8, 12.0) || this.planetRasi[planet] == (short)Astronomy.Modulo(this.planetRasi[0] + 11, 12.0)) {
            this.yogaFlags[1][1] = 0;
          }
        }
        // Row 2 stays 1 only if every planet 1-7 sits in one of those four signs.
        this.yogaFlags[2][1] = 1;
        for (planet = 1; planet <= 7; planet++) {
          if (this.planetRasi[planet] != (short)Astronomy.Modulo(this.planetRasi[0] + 2, 12.0) && this.planetRasi[planet] != (short)Astronomy.Modulo(this.planetRasi[0] + 5, 12.0) && this.planetRasi[planet] != (short)Astronomy.Modulo(this.planetRasi[0] + 8, 12.0) && this.planetRasi[planet] != (short)Astronomy.Modulo(this.planetRasi[0] + 11, 12.0)) {
            this.yogaFlags[2][1] = 0;
          }
        }
        this.lagnaLord = this.signLord[this.planetRasi[0]];
        for (planet = 1; planet <= 7; planet++) {
          if (this.lagnaLord != planet) {
            this.firstPlanet = this.lagnaLord;
            this.secondPlanet = (short)planet;
            // With no aspect, or an aspect outside the within-sign orb, the pair is searched for
            // faster and slower mediators (rows 5 and 6). An aspect within orb that is not
            // applying marks row 4. An applying one runs the full set of checks.
            this.CheckAspect();
            if (this.aspectFlag == 0) {
              this.FindFasterMediator();
              this.FindSlowerMediator();
            } else {
              this.CheckSpeed();
              this.CheckOrb();
              if (this.orbFlag == 0) {
                this.FindFasterMediator();
                this.FindSlowerMediator();
              } else if (this.applyingFlag == 0) {
                this.yogaFlags[4][this.secondPlanet] = 1;
              } else {
                // SetIthasalaType reads pointC as left by CheckOrb, the difference of degrees
                // within the sign, so CheckOrb must come right before it.
                this.SetIthasalaType();
                // A type-3 result for a conjunct pair is moved to row 14 with value 1, and row 3
                // is cleared for that planet.
                if (this.conjunctFlag == 1 && this.yogaFlags[3][this.secondPlanet] == 3) {
                  this.yogaFlags[14][this.secondPlanet] = 1;
                  this.yogaFlags[3][this.secondPlanet] = 0;
                }
                this.CheckMaleficAspect();
                this.CheckMoonTransfer();
                this.CheckSunConjunction();
                // Each check below changes the pair, so it is restored before the next one.
                this.firstPlanet = this.savedFirst;
                this.secondPlanet = this.savedSecond;
                this.CheckCombustion();
                this.firstPlanet = this.savedFirst;
                this.secondPlanet = this.savedSecond;
                this.CheckSunMediation();
                this.firstPlanet = this.savedFirst;
                this.secondPlanet = this.savedSecond;
              }
            }
          }
        }
        // firstPlanet is back to the lord of body 0's sign here. If its placement is 1-4, row 15
        // marks the first other planet 1-7 whose placement is also 1-4.
        this.savedFirst = this.firstPlanet;
        this.savedSecond = this.secondPlanet;
        this.otherPlanet = 1;
        if (this.planetPlacement[this.firstPlanet] > 0 && this.planetPlacement[this.firstPlanet] < 5) {
          this.otherPlanet = 1;
          while (this.otherPlanet <= 7) {
            if (this.otherPlanet != this.firstPlanet && this.planetPlacement[this.otherPlanet] > 0 && this.planetPlacement[this.otherPlanet] < 5) {
              this.yogaFlags[15][this.otherPlanet] = 1;
              break;
            }
            this.otherPlanet++;
          }
          if (this.otherPlanet > 7) {
            this.otherPlanet = 7;
          }
        }
        // Without a row-15 mark, a lord that is conjunct planet 1, retro, or placed 6 or 7 leads
        // to a search for another planet in the same state, marked in row 16.
        if (this.yogaFlags[15][this.otherPlanet] == 0) {
          this.savedFirst = this.firstPlanet;
          this.savedSecond = this.secondPlanet;
          this.secondPlanet = 1;
          if (this.firstPlanet == 1) {
            this.conjunctFlag = 0;
          } else {
            this.CheckAspect();
          }
          if (this.conjunctFlag == 1 || this.planetRetro[this.firstPlanet] > 0 || this.planetPlacement[this.firstPlanet] == 6 || this.planetPlacement[this.firstPlanet] == 7) {
            this.otherPlanet = 1;
            while (this.otherPlanet <= 7) {
              if (this.otherPlanet != this.firstPlanet) {
                this.secondPlanet = 1;
                this.firstPlanet = this.otherPlanet;
                if (this.firstPlanet == 1) {
                  this.conjunctFlag = 0;
                } else {
                  this.CheckAspect();
                }
                if (this.conjunctFlag == 1 || this.planetRetro[this.otherPlanet] > 0 || this.planetPlacement[this.otherPlanet] == 6 || this.planetPlacement[this.otherPlanet] == 7) {
                  this.yogaFlags[16][this.otherPlanet] = 1;
                  break;
                }
              }
              this.otherPlanet++;
            }
            if (this.otherPlanet > 7) {
              this.otherPlanet = 7;
            }
          }
        }
        this.firstPlanet = this.savedFirst;
        this.secondPlanet = this.savedSecond;
        pVPYoga = this.yogaFlags;
      } catch (Exception) {
      }
    }
    /// <summary>
    /// Turns yogaFlags into yoga rows: row 0 from flag row 1, row 1 from flag row 2, rows 2-9 and
    /// 10-17 from flag rows 3 and 4 (one row per flagged planet), and rows 18-29 from flag rows
    /// 5-16. For rows 18 on, the last flagged planet becomes the row's second planet.
    /// </summary>
    private void FillYogaDetails()
    {
      short temp = 0;
      short row;
      try {
        if (this.yogaFlags[1][1] == 1) {
          this.yogaFormed[0] = 1;
        }
        if (this.yogaFlags[2][1] == 1) {
          this.yogaFormed[1] = 1;
        }
        row = 2;
        this.otherPlanet = 1;
        while (this.otherPlanet <= 7) {
          if (this.yogaFlags[3][this.otherPlanet] != 0) {
            this.yogaFormed[row] = 1;
            this.secondPlanet = this.otherPlanet;
            this.yogaPlanet[row][2] = this.yogaFlags[3][this.secondPlanet];
            this.CheckSpeed();
            // Column 0 holds the faster member (the swap runs when the second is faster). The pair
            // is swapped back so CalcPredictionNo ranks the original second planet.
            if (this.secondIsFaster == 1) {
              temp = this.firstPlanet;
              this.firstPlanet = this.secondPlanet;
              this.secondPlanet = temp;
            }
            this.yogaPlanet[row][0] = this.firstPlanet;
            this.yogaRasi[row][0] = (short)(this.planetRasi[this.firstPlanet] + 1);
            this.yogaDegree[row][0] = this.planetSignDeg[this.firstPlanet];
            this.yogaPlanet[row][1] = this.secondPlanet;
            this.yogaRasi[row][1] = (short)(this.planetRasi[this.secondPlanet] + 1);
            this.yogaDegree[row][1] = this.planetSignDeg[this.secondPlanet];
            if (this.secondIsFaster == 1) {
              temp = this.firstPlanet;
              this.firstPlanet = this.secondPlanet;
              this.secondPlanet = temp;
            }
            this.CalcPredictionNo();
            this.yogaPredNo[row] = this.predNo;
            row++;
          }
          this.otherPlanet++;
        }
        row = 10;
        this.otherPlanet = 1;
        while (this.otherPlanet <= 7) {
          if (this.yogaFlags[4][this.otherPlanet] != 0) {
            this.yogaFormed[row] = 1;
            this.secondPlanet = this.otherPlanet;
            this.CheckSpeed();
            // Here the swap runs when the first member is faster, so column 0 holds the slower
            // one.
            if (this.firstIsFaster == 1) {
              temp = this.firstPlanet;
              this.firstPlanet = this.secondPlanet;
              this.secondPlanet = temp;
            }
            this.yogaPlanet[row][0] = this.firstPlanet;
            this.yogaRasi[row][0] = (short)(this.planetRasi[this.firstPlanet] + 1);
            this.yogaDegree[row][0] = this.planetSignDeg[this.firstPlanet];
            this.yogaPlanet[row][1] = this.secondPlanet;
            this.yogaRasi[row][1] = (short)(this.planetRasi[this.secondPlanet] + 1);
            this.yogaDegree[row][1] = this.planetSignDeg[this.secondPlanet];
            if (this.firstIsFaster == 1) {
              temp = this.firstPlanet;
              this.firstPlanet = this.secondPlanet;
              this.secondPlanet = temp;
            }
            // Rows 10-17 number from 72 + sign × 6. With body 0 in sign 2, lord 4 and second
            // planet 6, the result is 72 + 12 + 5 = 89.
            this.predNo = (byte)(72 + this.planetRasi[0] * 6);
            if (this.secondPlanet > this.lagnaLord) {
              this.predNo += (byte)(this.secondPlanet - 1);
            } else {
              this.predNo += (byte)this.secondPlanet;
            }
            this.yogaPredNo[row] = this.predNo;
            row++;
          }
          this.otherPlanet++;
        }
        row = 18;
        this.otherPlanet = 1;
        while (this.otherPlanet <= 7) {
          if (this.yogaFlags[5][this.otherPlanet] != 0) {
            this.yogaFormed[row] = 1;
            this.secondPlanet = this.otherPlanet;
          }
          this.otherPlanet++;
        }
        if (this.yogaFormed[row] == 1) {
          this.yogaPlanet[row][0] = this.firstPlanet;
          this.yogaPlanet[row][1] = this.secondPlanet;
          this.yogaPlanet[row][2] = this.yogaFlags[5][this.secondPlanet];
          this.CalcPredictionNo();
          this.yogaPredNo[row] = this.predNo;
        }
        row = 19;
        this.otherPlanet = 1;
        while (this.otherPlanet <= 7) {
          if (this.yogaFlags[6][this.otherPlanet] != 0) {
            this.yogaFormed[row] = 1;
            this.secondPlanet = this.otherPlanet;
          }
          this.otherPlanet++;
        }
        if (this.yogaFormed[row] == 1) {
          this.yogaPlanet[row][0] = this.firstPlanet;
          this.yogaPlanet[row][1] = this.secondPlanet;
          this.yogaPlanet[row][2] = this.yogaFlags[6][this.secondPlanet];
          // If the same planet also has a row-5 mediator, the fixed number 154 is used instead of
          // the ranked one.
          if (this.yogaFlags[5][this.secondPlanet] == 0) {
            this.CalcPredictionNo();
          } else {
            this.predNo = 154;
          }
          this.yogaPredNo[row] = this.predNo;
        }
        row = 20;
        this.otherPlanet = 1;
        while (this.otherPlanet <= 7) {
          if (this.yogaFlags[7][this.otherPlanet] != 0) {
            this.yogaFormed[row] = 1;
            this.secondPlanet = this.otherPlanet;
          }
          this.otherPlanet++;
        }
        if (this.yogaFormed[row] == 1) {
          this.yogaPlanet[row][0] = this.firstPlanet;
          this.yogaPlanet[row][1] = this.secondPlanet;
          // Codes 3 and 7 record the first member's aspect from that planet, so the code itself
          // names it. Codes 4 and 8 record the second member's, and the planet is the code minus
          // 1.
          if (this.yogaFlags[7][this.secondPlanet] == 3 || this.yogaFlags[7][this.secondPlanet] == 7) {
            this.yogaPlanet[row][3] = this.firstPlanet;
            this.yogaPlanet[row][2] = this.yogaFlags[7][this.secondPlanet];
          } else {
            this.yogaPlanet[row][3] = this.secondPlanet;
            this.yogaPlanet[row][2] = (short)(this.yogaFlags[7][this.secondPlanet] - 1);
          }
          this.predNo = 147;
          this.yogaPredNo[row] = this.predNo;
        }
        row = 21;
        this.otherPlanet = 1;
        while (this.otherPlanet <= 7) {
          if (this.yogaFlags[8][this.otherPlanet] != 0) {
            this.yogaFormed[row] = 1;
            this.secondPlanet = this.otherPlanet;
          }
          this.otherPlanet++;
        }
        if (this.yogaFormed[row] == 1) {
          this.yogaPlanet[row][0] = this.firstPlanet;
          this.yogaPlanet[row][1] = this.secondPlanet;
          this.yogaPlanet[row][2] = this.yogaFlags[8][this.secondPlanet];
          this.predNo = 148;
          this.yogaPredNo[row] = this.predNo;
        }
        row = 22;
        this.otherPlanet = 1;
        while (this.otherPlanet <= 7) {
          if (this.yogaFlags[9][this.otherPlanet] != 0) {
            this.yogaFormed[row] = 1;
            this.secondPlanet = this.otherPlanet;
          }
          this.otherPlanet++;
        }
        if (this.yogaFormed[row] == 1) {
          this.yogaPlanet[row][0] = this.firstPlanet;
          this.yogaPlanet[row][1] = this.secondPlanet;
          this.yogaPlanet[row][2] = this.yogaFlags[9][this.secondPlanet];
          this.predNo = 149;
          this.yogaPredNo[row] = this.predNo;
        }
        row = 23;
        this.otherPlanet = 1;
        while (this.otherPlanet <= 7) {
          if (this.yogaFlags[10][this.otherPlanet] != 0) {
            this.yogaFormed[row] = 1;
            this.secondPlanet = this.otherPlanet;
          }
          this.otherPlanet++;
        }
        if (this.yogaFormed[row] == 1) {
          this.yogaPlanet[row][0] = this.firstPlanet;
          this.yogaPlanet[row][1] = this.secondPlanet;
          this.predNo = 150;
          this.yogaPredNo[row] = this.predNo;
        }
        row = 24;
        this.otherPlanet = 1;
        while (this.otherPlanet <= 7) {
          if (this.yogaFlags[11][this.otherPlanet] != 0) {
            this.yogaFormed[row] = 1;
            this.secondPlanet = this.otherPlanet;
          }
          this.otherPlanet++;
        }
        if (this.yogaFormed[row] == 1) {
          this.yogaPlanet[row][0] = this.firstPlanet;
          this.yogaPlanet[row][1] = this.secondPlanet;
          // Codes below 8 are a planet number and give position 4. Above that, even codes refer to
          // the first member and odd codes to the second: 8/9 give position 5, 10/11 give 6 and
          // 12/13 give 7.
          if (this.yogaFlags[11][this.secondPlanet] < 8) {
            this.yogaPlanet[row][2] = this.yogaFlags[11][this.secondPlanet];
            this.yogaPosition[row][0] = 4;
          } else {
            if (this.yogaFlags[11][this.secondPlanet] == 8) {
              this.yogaPlanet[row][2] = this.firstPlanet;
              this.yogaPosition[row][0] = 5;
            }
            if (this.yogaFlags[11][this.secondPlanet] == 9) {
              this.yogaPlanet[row][2] = this.secondPlanet;
              this.yogaPosition[row][0] = 5;
            }
            if (this.yogaFlags[11][this.secondPlanet] == 10) {
              this.yogaPlanet[row][2] = this.firstPlanet;
              this.yogaPosition[row][0] = 6;
            }
            if (this.yogaFlags[11][this.secondPlanet] == 11) {
              this.yogaPlanet[row][2] = this.secondPlanet;
              this.yogaPosition[row][0] = 6;
            }
            if (this.yogaFlags[11][this.secondPlanet] == 12) {
              this.yogaPlanet[row][2] = this.firstPlanet;
              this.yogaPosition[row][0] = 7;
            }
            if (this.yogaFlags[11][this.secondPlanet] == 13) {
              this.yogaPlanet[row][2] = this.secondPlanet;
              this.yogaPosition[row][0] = 7;
            }
          }
          this.predNo = 151;
          this.yogaPredNo[row] = this.predNo;
        }
        row = 25;
        this.otherPlanet = 1;
        while (this.otherPlanet <= 7) {
          if (this.yogaFlags[12][this.otherPlanet] != 0) {
            this.yogaFormed[row] = 1;
            this.secondPlanet = this.otherPlanet;
          }
          this.otherPlanet++;
        }
        if (this.yogaFormed[row] == 1) {
          this.yogaPlanet[row][0] = this.firstPlanet;
          this.yogaPlanet[row][1] = this.secondPlanet;
          this.CheckSpeed();
          if (this.secondIsFaster == 1) {
            temp = this.firstPlanet;
            this.firstPlanet = this.secondPlanet;
            this.secondPlanet = temp;
          }
          this.yogaPlanet[row][2] = this.firstPlanet;
          // Type 1 (conjunct) gives position 3. Type 2 gives 5 for a retro planet, or 6 or 7 for
          // placement 6 or 7. The second column maps the other member's placement 1-4 to 8-11.
          if (this.yogaFlags[12][this.secondPlanet] == 1) {
            this.yogaPosition[row][0] = 3;
          }
          if (this.yogaFlags[12][this.secondPlanet] == 2) {
            if (this.planetRetro[this.firstPlanet] > 0) {
              this.yogaPosition[row][0] = 5;
            } else if (this.planetPlacement[this.firstPlanet] == 6) {
              this.yogaPosition[row][0] = 6;
            } else if (this.planetPlacement[this.firstPlanet] == 7) {
              this.yogaPosition[row][0] = 7;
            }
          }
          this.yogaPlanet[row][3] = this.secondPlanet;
          if (this.planetPlacement[this.secondPlanet] == 1) {
            this.yogaPosition[row][1] = 8;
          } else if (this.planetPlacement[this.secondPlanet] == 2) {
            this.yogaPosition[row][1] = 9;
          } else if (this.planetPlacement[this.secondPlanet] == 3) {
            this.yogaPosition[row][1] = 10;
          } else if (this.planetPlacement[this.secondPlanet] == 4) {
            this.yogaPosition[row][1] = 11;
          }
          this.predNo = 152;
          this.yogaPredNo[row] = this.predNo;
        }
        row = 26;
        this.otherPlanet = 1;
        while (this.otherPlanet <= 7) {
          if (this.yogaFlags[13][this.otherPlanet] != 0) {
            this.yogaFormed[row] = 1;
            this.secondPlanet = this.otherPlanet;
          }
          this.otherPlanet++;
        }
        if (this.yogaFormed[row] == 1) {
          this.yogaPlanet[row][0] = this.firstPlanet;
          this.yogaPlanet[row][1] = this.secondPlanet;
          // Code 8 means both members met the condition and sets position 0. A planet number means
          // a mediator, placed in column 2.
          if (this.yogaFlags[13][this.secondPlanet] == 8) {
            this.yogaPosition[row][0] = 1;
          } else {
            this.yogaPosition[row][1] = 1;
            this.yogaPlanet[row][2] = this.yogaFlags[13][this.secondPlanet];
            this.yogaPlanet[row][3] = this.secondPlanet;
          }
          this.predNo = 153;
          this.yogaPredNo[row] = this.predNo;
        }
        row = 27;
        this.otherPlanet = 1;
        while (this.otherPlanet <= 7) {
          if (this.yogaFlags[14][this.otherPlanet] != 0) {
            this.yogaFormed[row] = 1;
            this.secondPlanet = this.otherPlanet;
          }
          this.otherPlanet++;
        }
        if (this.yogaFormed[row] == 1) {
          this.yogaPlanet[row][0] = this.firstPlanet;
          this.yogaPlanet[row][1] = this.secondPlanet;
          this.yogaPlanet[row][2] = this.secondPlanet;
          this.yogaPlanet[row][3] = this.yogaFlags[14][this.secondPlanet];
          // The row-14 value is read as a planet whose placement 1-4 maps to position 8-11.
          if (this.planetPlacement[this.yogaFlags[14][this.secondPlanet]] == 1) {
            this.yogaPosition[row][0] = 8;
          } else if (this.planetPlacement[this.yogaFlags[14][this.secondPlanet]] == 2) {
            this.yogaPosition[row][0] = 9;
          } else if (this.planetPlacement[this.yogaFlags[14][this.secondPlanet]] == 3) {
            this.yogaPosition[row][0] = 10;
          } else if (this.planetPlacement[this.yogaFlags[14][this.secondPlanet]] == 4) {
            this.yogaPosition[row][0] = 11;
          }
          // Ranked number only when the planet has no row-5 or row-6 mediator; otherwise 154 or
          // 155.
          if (this.yogaFlags[5][this.secondPlanet] == 0 && this.yogaFlags[6][this.secondPlanet] == 0) {
            this.CalcPredictionNo();
          }
          if (this.yogaFlags[5][this.secondPlanet] != 0) {
            this.predNo = 154;
          } else if (this.yogaFlags[6][this.secondPlanet] != 0) {
            this.predNo = 155;
          }
          this.yogaPredNo[row] = this.predNo;
        }
        row = 28;
        this.otherPlanet = 1;
        while (this.otherPlanet <= 7) {
          if (this.yogaFlags[15][this.otherPlanet] != 0) {
            this.yogaFormed[row] = 1;
            this.secondPlanet = this.otherPlanet;
          }
          this.otherPlanet++;
        }
        this.predNo = 156;
        if (this.yogaFormed[row] == 1) {
          this.yogaPredNo[row] = this.predNo;
        }
        row = 29;
        this.otherPlanet = 1;
        while (this.otherPlanet <= 7) {
          if (this.yogaFlags[16][this.otherPlanet] != 0) {
            this.yogaFormed[row] = 1;
            this.secondPlanet = this.otherPlanet;
          }
          this.otherPlanet++;
        }
        if (this.otherPlanet > 7) {
          this.otherPlanet = 7;
        }
        this.predNo = 157;
        if (this.yogaFormed[row] == 1) {
          this.yogaPredNo[row] = this.predNo;
        }
      } catch (Exception) {
      }
    }
    /// <summary>
    /// Looks up the text of one yoga by table name and sub-option; returns an empty string if the
    /// lookup throws.
    /// </summary>
    public string CallVPYogaDetails(string TableName, byte optsub, bool YogaFormed, byte currentLangCode)
    {
      string text = "";
      try {
        GlobalFunction.SetLanguageChanges(currentLangCode);
        string details = GlobalFunction.PredictionDB.fillJoinPredictionText(TableName, optsub, 0, 0, 0, 0, 0, 0, 0, 0);
        text = details;
      } catch (Exception) {
      }
      return text;
    }
    /// <summary>
    /// Gives 1-based yearly progressed signs for bodies 0-10; entries 11 and 12 stay 0. Body 0 and
    /// slot 10 take their annual signs. Bodies 1-9 move forward from natal by (yearNo − 1) mod 4
    /// signs, body 2 by mod 9, body 3 by mod 6, and bodies 8 and 9 back by mod 6.
    /// </summary>
    internal short[] CalcProgressedRasi()
    {
      short[] progressed = new short[13];
      this.VarshphalInit();
      // Year count from birth starting at 1: a prediction year ten years after the birth year
      // gives 11.
      ushort yearNo = (ushort)(GlobalFunction.VarshPhalSet.OptPredictionYear - GlobalFunction.MaleSet.DOB.Year + 1);
      progressed[0] = this.varshRasi[0];
      short step;
      short planet;
      for (planet = 1; planet <= 9; planet++) {
        // The mod-then-adjust steps equal (yearNo − 1) mod n. For yearNo 10: body 1 moves 1 sign,
        // body 2 moves 0, body 3 moves 3, and bodies 8 and 9 move back 3.
        step = (short)Astronomy.Modulo(yearNo, 4.0);
        if (step == 0) {
          step = 3;
          progressed[planet] = (short)Astronomy.Modulo(this.natalRasi[planet] + step, 12.0);
        } else {
          step -= 1;
          progressed[planet] = (short)Astronomy.Modulo(this.natalRasi[planet] + step, 12.0);
        }
        if (planet == 2) {
          step = (short)Astronomy.Modulo(yearNo, 9.0);
          if (step == 0) {
            step = 8;
            progressed[planet] = (short)Astronomy.Modulo(this.natalRasi[planet] + step, 12.0);
          } else {
            step -= 1;
            progressed[planet] = (short)Astronomy.Modulo(this.natalRasi[planet] + step, 12.0);
          }
        }
        if (planet == 3 || planet == 8 || planet == 9) {
          step = (short)Astronomy.Modulo(yearNo, 6.0);
          if (step == 0) {
            step = 5;
            if (planet == 3) {
              progressed[planet] = (short)Astronomy.Modulo(this.natalRasi[planet] + step, 12.0);
            } else {
              progressed[planet] = (short)Astronomy.Modulo(this.natalRasi[planet] - step, 12.0);
            }
          } else {
            step -= 1;
            if (planet == 3) {
              progressed[planet] = (short)Astronomy.Modulo(this.natalRasi[planet] + step, 12.0);
            } else {
              progressed[planet] = (short)Astronomy.Modulo(this.natalRasi[planet] - step, 12.0);
            }
          }
        }
      }
      progressed[10] = this.varshRasi[10];
      for (planet = 0; planet < 11; planet++) {
        progressed[planet] += 1;
      }
      return progressed;
    }
    /// <summary>
    /// Refreshes natalRasi and varshRasi and recomputes slot 10 of the annual set. Slot 10 is natal
    /// body 0's degree plus 30° per year since birth plus 2.5° per month.
    /// </summary>
    public void VarshphalInit()
    {
      try {
        short i = 0;
        do {
          // The + 1.0 − 1.0 cancels, leaving the 0-based sign.
          this.natalRasi[i] = (byte)(Math.Floor(GlobalFunction.MaleSet.PlanetDegree[i] / 30.0) + 1.0 - 1.0);
          i += 1;
        } while (i <= 12);
        // Natal 100° with 25 years and month 0 gives 100 + 750 = 850, modulo 360 = 130°. Rasi is
        // then 5 and the nakshatra is floor(9.75) + 1 = 10.
        GlobalFunction.VarshPhalSet.PlanetDegree[10] = Astronomy.Modulo(GlobalFunction.MaleSet.PlanetDegree[0] + 30.0 * (GlobalFunction.VarshPhalSet.OptPredictionYear - GlobalFunction.MaleSet.DOB.Year) + 2.5 * this.monthNo, 360.0);
        GlobalFunction.VarshPhalSet.Rasi[10] = (byte)(Math.Floor(GlobalFunction.VarshPhalSet.PlanetDegree[10] / 30.0) + 1.0);
        GlobalFunction.VarshPhalSet.Retro[10] = 0;
        GlobalFunction.VarshPhalSet.Nakshatra[10] = (byte)(Math.Floor(GlobalFunction.VarshPhalSet.PlanetDegree[10] * 3.0 / 40.0) + 1.0);
        GlobalFunction.VarshPhalSet.Combust[10] = 0;
        // Separation from body 1, folded to 0-180°: within 15° gives combust code 1, and within 3°
        // gives code 2.
        this.resultDegree = Astronomy.Modulo(GlobalFunction.VarshPhalSet.PlanetDegree[10] - GlobalFunction.VarshPhalSet.PlanetDegree[1], 360.0);
        if (this.resultDegree > 180.0) {
          this.resultDegree = 360 - this.resultDegree;
        }
        if (this.resultDegree <= 15.0) {
          GlobalFunction.VarshPhalSet.Combust[10] = 1;
        }
        if (this.resultDegree <= 3.0) {
          GlobalFunction.VarshPhalSet.Combust[10] = 2;
        }
        i = 0;
        do {
          this.varshRasi[i] = (byte)Math.Floor(GlobalFunction.VarshPhalSet.PlanetDegree[i] / 30.0);
          i += 1;
        } while (i <= 12);
      } catch (Exception) {
      }
    }
    /// <summary>
    /// Measures the full-circle separation of the pair, folded to 0-180°, and flags an aspect at 0,
    /// 60, 90, 120 or 180° within the mean orb of the two planets; 0 also sets conjunctFlag. For
    /// planets 1 and 2 the orb is 13.5, so a 100° separation falls in 76.5-103.5 and counts.
    /// </summary>
    private void CheckAspect()
    {
      double[] orb = new double[]{0, 15, 12, 8, 7, 9, 7, 9};
      this.aspectFlag = 0;
      this.conjunctFlag = 0;
      this.pointC = Astronomy.Modulo(this.planetRasi[this.secondPlanet] * 30 + this.planetSignDeg[this.secondPlanet] - this.planetRasi[this.firstPlanet] * 30 - this.planetSignDeg[this.firstPlanet], 360.0);
      if (this.pointC > 180.0) {
        this.pointC = 360 - this.pointC;
      }
      double halfOrb = (orb[this.secondPlanet] + orb[this.firstPlanet]) / 2.0;
      if (this.pointC <= halfOrb) {
        this.conjunctFlag = 1;
        this.aspectFlag = 1;
      }
      if (this.pointC >= 180.0 - halfOrb) {
        this.aspectFlag = 1;
      }
      if (this.pointC >= 60.0 - halfOrb & this.pointC <= 60.0 + halfOrb) {
        this.aspectFlag = 1;
      }
      if (this.pointC >= 90.0 - halfOrb & this.pointC <= 90.0 + halfOrb) {
        this.aspectFlag = 1;
      }
      if (this.pointC >= 120.0 - halfOrb & this.pointC <= 120.0 + halfOrb) {
        this.aspectFlag = 1;
      }
    }
    /// <summary>
    /// Compares only degrees within the sign, ignoring which signs the planets are in: 5° and 12°
    /// are 7° apart and pass any mean orb of at least 7.
    /// </summary>
    private void CheckOrb()
    {
      double[] orb = new double[]{0, 15, 12, 8, 7, 9, 7, 9};
      this.orbFlag = 0;
      this.pointC = Math.Abs(this.planetSignDeg[this.secondPlanet] - this.planetSignDeg[this.firstPlanet]);
      if (this.pointC <= (orb[this.secondPlanet] + orb[this.firstPlanet]) / 2.0) {
        this.orbFlag = 1;
      }
    }
    /// <summary>
    /// Scans the order 2, 4, 6, 1, 3, 5, 7 and marks whichever pair member appears first as faster;
    /// at most one flag is set. Applying means the faster member has the lower degree within its
    /// sign. For pair 3 and 4, planet 4 is faster and applying if its degree is below 3's.
    /// </summary>
    private void CheckSpeed()
    {
      double[] speedOrder = new double[]{0, 2, 4, 6, 1, 3, 5, 7};
      this.applyingFlag = 0;
      this.firstIsFaster = 0;
      this.secondIsFaster = 0;
      this.speedIndex = 1;
      while (this.speedIndex <= 7) {
        if (this.firstPlanet == speedOrder[this.speedIndex]) {
          this.firstIsFaster = 1;
          if (this.planetSignDeg[this.firstPlanet] < this.planetSignDeg[this.secondPlanet]) {
            this.applyingFlag = 1;
          }
        }
        if (this.secondPlanet == speedOrder[this.speedIndex]) {
          this.secondIsFaster = 1;
          if (this.planetSignDeg[this.secondPlanet] < this.planetSignDeg[this.firstPlanet]) {
            this.applyingFlag = 1;
          }
        }
        if (this.firstIsFaster == 1) {
          break;
        }
        if (this.secondIsFaster == 1) {
          return;
        }
        this.speedIndex++;
      }
    }
    /// <summary>
    /// Types the applying pair from pointC as left by CheckOrb: 0° gives 1, under 15° gives 2, and
    /// otherwise 3. secondIsFaster is cleared as a side effect.
    /// </summary>
    private void SetIthasalaType()
    {
      this.secondIsFaster = 0;
      if (this.pointC <= this.secondIsFaster) {
        this.yogaFlags[3][this.secondPlanet] = 1;
        return;
      }
      if (this.pointC < 15.0) {
        this.yogaFlags[3][this.secondPlanet] = 2;
        return;
      }
      this.yogaFlags[3][this.secondPlanet] = 3;
    }
    /// <summary>
    /// Looks for a third planet faster than both members that aspects each within orb, and records
    /// it in row 5 under the second member. The loop does not stop, so the last such planet wins.
    /// The pair is restored at the end.
    /// </summary>
    private void FindFasterMediator()
    {
      this.savedFirst = this.firstPlanet;
      this.savedSecond = this.secondPlanet;
      this.searchFlag = 1;
      this.otherPlanet = 1;
      while (this.otherPlanet <= 7) {
        if (this.otherPlanet != this.savedFirst && this.otherPlanet != this.savedSecond) {
          this.firstPlanet = this.otherPlanet;
          this.secondPlanet = this.savedFirst;
          this.CheckSpeed();
          if (this.firstIsFaster == 1) {
            this.secondPlanet = this.savedSecond;
            this.CheckSpeed();
            if (this.firstIsFaster == 1) {
              this.secondPlanet = this.savedFirst;
              this.CheckAspect();
              if (this.aspectFlag != 0) {
                this.CheckOrb();
                if (this.orbFlag != 0) {
                  this.secondPlanet = this.savedSecond;
                  this.CheckAspect();
                  if (this.aspectFlag != 0) {
                    this.CheckOrb();
                    if (this.orbFlag != 0) {
                      this.yogaFlags[5][this.savedSecond] = this.otherPlanet;
                    }
                  }
                }
              }
            }
          }
        }
        this.otherPlanet++;
      }
      this.firstPlanet = this.savedFirst;
      this.secondPlanet = this.savedSecond;
      this.searchFlag = 0;
    }
    /// <summary>
    /// Same search as FindFasterMediator for a planet slower than both members, recorded in row 6.
    /// </summary>
    private void FindSlowerMediator()
    {
      this.savedFirst = this.firstPlanet;
      this.savedSecond = this.secondPlanet;
      this.searchFlag = 1;
      this.otherPlanet = 1;
      while (this.otherPlanet <= 7) {
        if (this.otherPlanet != this.savedFirst && this.otherPlanet != this.savedSecond) {
          this.firstPlanet = this.otherPlanet;
          this.secondPlanet = this.savedFirst;
          this.CheckSpeed();
          if (this.secondIsFaster == 1) {
            this.secondPlanet = this.savedSecond;
            this.CheckSpeed();
            if (this.secondIsFaster == 1) {
              this.secondPlanet = this.savedFirst;
              this.CheckAspect();
              if (this.aspectFlag != 0) {
                this.CheckOrb();
                if (this.orbFlag != 0) {
                  this.secondPlanet = this.savedSecond;
                  this.CheckAspect();
                  if (this.aspectFlag != 0) {
                    this.CheckOrb();
                    if (this.orbFlag != 0) {
                      this.yogaFlags[6][this.savedSecond] = this.otherPlanet;
                    }
                  }
                }
              }
            }
          }
        }
        this.otherPlanet++;
      }
      this.firstPlanet = this.savedFirst;
      this.secondPlanet = this.savedSecond;
      this.searchFlag = 0;
    }
    /// <summary>
    /// Skips pairs containing planet 3 or 7. Otherwise it tests the first member against 3 and then
    /// 7, then the second member against 3 and then 7, for a square or opposition within orb. The
    /// first hit is stored in row 7 as 3, 7, 4 or 8.
    /// </summary>
    private void CheckMaleficAspect()
    {
      this.savedFirst = this.firstPlanet;
      this.savedSecond = this.secondPlanet;
      if (this.firstPlanet == 3 | (this.firstPlanet == 7 | (this.secondPlanet == 3 | this.secondPlanet == 7))) {
        return;
      }
      this.firstPlanet = this.savedFirst;
      this.secondPlanet = 3;
      this.CheckAspect();
      if (this.aspectFlag == 1 && this.IsMaleficAspect()) {
        this.CheckOrb();
        if (this.orbFlag == 1) {
          this.yogaFlags[7][this.savedSecond] = 3;
          this.secondPlanet = this.savedSecond;
          return;
        }
      }
      this.firstPlanet = this.savedFirst;
      this.secondPlanet = 7;
      this.CheckAspect();
      if (this.aspectFlag == 1 && this.IsMaleficAspect()) {
        this.CheckOrb();
        if (this.orbFlag == 1) {
          this.yogaFlags[7][this.savedSecond] = 7;
          this.secondPlanet = this.savedSecond;
          return;
        }
      }
      this.firstPlanet = this.savedSecond;
      this.secondPlanet = 3;
      this.CheckAspect();
      if (this.aspectFlag == 1 && this.IsMaleficAspect()) {
        this.CheckOrb();
        if (this.orbFlag == 1) {
          this.yogaFlags[7][this.savedSecond] = 4;
          this.firstPlanet = this.savedFirst;
          this.secondPlanet = this.savedSecond;
          return;
        }
      }
      this.firstPlanet = this.savedSecond;
      this.secondPlanet = 7;
      this.CheckAspect();
      if (this.aspectFlag == 1 && this.IsMaleficAspect()) {
        this.CheckOrb();
        if (this.orbFlag == 1) {
          this.yogaFlags[7][this.savedSecond] = 8;
          this.firstPlanet = this.savedFirst;
          this.secondPlanet = this.savedSecond;
          return;
        }
      }
      this.firstPlanet = this.savedFirst;
      this.secondPlanet = this.savedSecond;
    }
    /// <summary>
    /// True for an opposition or a square within the pair's mean orb, using pointC from the
    /// CheckAspect call just before.
    /// </summary>
    private bool IsMaleficAspect()
    {
      double[] orb = new double[]{0, 15, 12, 8, 7, 9, 7, 9};
      double halfOrb = (orb[this.secondPlanet] + orb[this.firstPlanet]) / 2.0;
      return this.pointC >= 180.0 - halfOrb || (this.pointC >= 90.0 - halfOrb && this.pointC <= 90.0 + halfOrb);
    }
    /// <summary>
    /// For pairs without planet 2: records in row 8 the first member, then the second, that has an
    /// applying aspect with 2 within orb. Otherwise, with planet 2 past 28° in its sign, it looks
    /// for another planet placed 1-3 that 2 applies to (row 9). When neither is found, and for
    /// pairs that include 2, row 10 gets 1.
    /// </summary>
    private void CheckMoonTransfer()
    {
      this.savedFirst = this.firstPlanet;
      this.savedSecond = this.secondPlanet;
      this.foundFlag = 0;
      if (this.firstPlanet != 2 && this.secondPlanet != 2) {
        bool applying = false;
        this.secondPlanet = 2;
        this.CheckAspect();
        if (this.aspectFlag == 1) {
          this.CheckSpeed();
          if (this.applyingFlag == 1) {
            this.CheckOrb();
            if (this.orbFlag == 1) {
              this.linkPlanet = this.savedFirst;
              applying = true;
            }
          }
        }
        if (!applying) {
          this.firstPlanet = this.savedSecond;
          this.secondPlanet = 2;
          this.CheckAspect();
          if (this.aspectFlag == 1) {
            this.CheckSpeed();
            if (this.applyingFlag == 1) {
              this.CheckOrb();
              if (this.orbFlag == 1) {
                this.linkPlanet = this.savedSecond;
                applying = true;
              }
            }
          }
        }
        if (applying) {
          this.yogaFlags[8][this.savedSecond] = this.linkPlanet;
          this.firstPlanet = this.savedFirst;
          this.secondPlanet = this.savedSecond;
          return;
        }
        if (this.planetSignDeg[2] <= 28.0) {
          this.firstPlanet = this.savedFirst;
          this.secondPlanet = this.savedSecond;
          return;
        }
        this.otherPlanet = 1;
        while (this.otherPlanet <= 7) {
          if (this.otherPlanet != this.savedFirst && this.otherPlanet != this.savedSecond && this.otherPlanet != 2 && this.planetPlacement[this.otherPlanet] != 0 && this.planetPlacement[this.otherPlanet] < 4) {
            this.firstPlanet = 2;
            this.secondPlanet = this.otherPlanet;
            this.CheckAspect();
            if (this.aspectFlag != 0) {
              this.CheckSpeed();
              if (this.applyingFlag != 0) {
                this.CheckOrb();
                if (this.orbFlag != 0) {
                  this.yogaFlags[9][this.savedSecond] = this.otherPlanet;
                  this.foundFlag = 1;
                  break;
                }
              }
            }
          }
          this.otherPlanet++;
        }
        if (this.foundFlag == 0) {
          this.yogaFlags[10][this.savedSecond] = 1;
        }
        this.firstPlanet = this.savedFirst;
        this.secondPlanet = this.savedSecond;
        this.foundFlag = 0;
        return;
      }
      this.yogaFlags[10][this.savedSecond] = 1;
    }
    /// <summary>
    /// For pairs without planet 1, row 11 records which member is conjunct planet 1: the first is
    /// tested before the second. For pairs with planet 1, row 11 gets a code for retro or placement
    /// 7 or 6, the first member's code first and the second member's overriding it. The pair is not
    /// restored here.
    /// </summary>
    private void CheckSunConjunction()
    {
      this.savedFirst = this.firstPlanet;
      this.savedSecond = this.secondPlanet;
      if (this.savedFirst != 1 && this.savedSecond != 1) {
        this.houseOffset = 0;
        if (this.firstPlanet != 1) {
          this.secondPlanet = 1;
          this.CheckAspect();
          if (this.conjunctFlag == 1) {
            this.yogaFlags[11][this.savedSecond] = this.savedFirst;
            return;
          }
        }
        if (this.savedSecond != 1) {
          this.firstPlanet = 1;
          this.secondPlanet = this.savedSecond;
          this.CheckAspect();
          if (this.conjunctFlag == 1) {
            this.yogaFlags[11][this.savedSecond] = this.savedSecond;
            return;
          }
        }
      } else {
        this.houseOffset = 1;
        if (this.planetRetro[this.savedFirst] > 0) {
          this.yogaFlags[11][this.savedSecond] = 8;
        } else if (this.planetPlacement[this.savedFirst] == 7) {
          this.yogaFlags[11][this.savedSecond] = 10;
        } else if (this.planetPlacement[this.savedFirst] == 6) {
          this.yogaFlags[11][this.savedSecond] = 12;
        }
        if (this.planetRetro[this.savedSecond] > 0) {
          this.yogaFlags[11][this.savedSecond] = 9;
          return;
        }
        if (this.planetPlacement[this.savedSecond] == 7) {
          this.yogaFlags[11][this.savedSecond] = 11;
          return;
        }
        if (this.planetPlacement[this.savedSecond] == 6) {
          this.yogaFlags[11][this.savedSecond] = 13;
        }
      }
    }
    /// <summary>
    /// For whichever member is faster, tests whether it is conjunct planet 1, retro, or placed 6 or
    /// 7 while the other member is placed 1-4. Row 12 then gets 1 for the conjunct case and 2
    /// otherwise; the second member's test runs last.
    /// </summary>
    private void CheckCombustion()
    {
      this.savedFirst = this.firstPlanet;
      this.savedSecond = this.secondPlanet;
      this.CheckSpeed();
      if (this.firstIsFaster == 1) {
        this.secondPlanet = 1;
      }
      if (this.savedFirst == 1) {
        this.conjunctFlag = 0;
      } else {
        this.CheckAspect();
      }
      if (this.firstIsFaster == 1 && (this.conjunctFlag == 1 || this.planetRetro[this.firstPlanet] > 0 || this.planetPlacement[this.firstPlanet] == 6 || this.planetPlacement[this.firstPlanet] == 7) && this.planetPlacement[this.savedSecond] > 0 && this.planetPlacement[this.savedSecond] < 5) {
        if (this.conjunctFlag == 1) {
          this.yogaFlags[12][this.savedSecond] = 1;
        } else {
          this.yogaFlags[12][this.savedSecond] = 2;
        }
      }
      if (this.secondIsFaster == 1) {
        this.firstPlanet = 1;
      }
      this.secondPlanet = this.savedSecond;
      if (this.savedSecond == 1) {
        this.conjunctFlag = 0;
      } else {
        this.CheckAspect();
      }
      if (this.secondIsFaster == 1 && (this.conjunctFlag == 1 || this.planetRetro[this.secondPlanet] > 0 || this.planetPlacement[this.secondPlanet] == 6 || this.planetPlacement[this.secondPlanet] == 7) && this.planetPlacement[this.savedFirst] > 0 && this.planetPlacement[this.savedFirst] < 5) {
        if (this.conjunctFlag == 1) {
          this.yogaFlags[12][this.savedSecond] = 1;
          return;
        }
        this.yogaFlags[12][this.savedSecond] = 2;
      }
    }
    /// <summary>
    /// If both members are conjunct planet 1, retro, or placed 6 or 7, row 13 gets 8. If the first
    /// is not, it searches for a third planet free of those states that either member applies to
    /// within orb, and records it under that member.
    /// </summary>
    private void CheckSunMediation()
    {
      this.savedFirst = this.firstPlanet;
      this.savedSecond = this.secondPlanet;
      this.secondPlanet = 1;
      if (this.firstPlanet == 1) {
        this.conjunctFlag = 0;
      } else {
        this.CheckAspect();
      }
      if (this.conjunctFlag == 1 || this.planetRetro[this.firstPlanet] > 0 || this.planetPlacement[this.firstPlanet] == 6 || this.planetPlacement[this.firstPlanet] == 7) {
        this.firstPlanet = 1;
        this.secondPlanet = this.savedSecond;
        if (this.secondPlanet == 1) {
          this.conjunctFlag = 0;
        } else {
          this.CheckAspect();
        }
        if (this.conjunctFlag == 1 || this.planetRetro[this.secondPlanet] > 0 || this.planetPlacement[this.secondPlanet] == 6 || this.planetPlacement[this.secondPlanet] == 7) {
          this.yogaFlags[13][this.savedSecond] = 8;
          return;
        }
      } else {
        this.otherPlanet = 1;
        while (this.otherPlanet <= 7) {
          if (this.otherPlanet != this.savedFirst && this.otherPlanet != this.savedSecond) {
            if (this.otherPlanet == 1) {
              this.conjunctFlag = 0;
            } else {
              this.secondPlanet = this.otherPlanet;
              this.firstPlanet = 1;
              this.CheckAspect();
            }
            if (this.conjunctFlag != 1 && this.planetRetro[this.firstPlanet] <= 0 && this.planetPlacement[this.firstPlanet] != 6 && this.planetPlacement[this.firstPlanet] != 7) {
              this.firstPlanet = this.savedFirst;
              this.CheckAspect();
              if (this.aspectFlag != 0) {
                this.CheckSpeed();
                if (this.applyingFlag != 0) {
                  this.CheckOrb();
                  if (this.orbFlag != 0) {
                    this.yogaFlags[13][this.savedFirst] = this.otherPlanet;
                    break;
                  }
                }
              }
              this.firstPlanet = this.savedSecond;
              this.CheckAspect();
              if (this.aspectFlag != 0) {
                this.CheckSpeed();
                if (this.applyingFlag != 0) {
                  this.CheckOrb();
                  if (this.orbFlag != 0) {
                    this.yogaFlags[13][this.savedSecond] = this.otherPlanet;
                    break;
                  }
                }
              }
            }
          }
          this.otherPlanet++;
        }
      }
      if (this.otherPlanet > 7) {
        this.otherPlanet = 7;
      }
    }
    /// <summary>
    /// When the first member is past 29° in its sign, it looks for a planet that member applies to,
    /// and records it in row 14. Only then, and only if none is found, is the second member checked
    /// the same way.
    /// </summary>
    private void CheckSignEnd()
    {
      this.savedFirst = this.firstPlanet;
      this.savedSecond = this.secondPlanet;
      if (this.planetSignDeg[this.savedFirst] > 29.0) {
        this.linkPlanet = this.savedFirst;
        this.FindSignEndAspect();
        if (this.foundFlag == 1) {
          this.yogaFlags[14][this.linkPlanet] = this.otherPlanet;
          this.foundFlag = 0;
          return;
        }
        if (this.planetSignDeg[this.savedSecond] > 29.0) {
          this.linkPlanet = this.savedSecond;
          this.FindSignEndAspect();
          if (this.foundFlag == 1) {
            this.yogaFlags[14][this.linkPlanet] = this.otherPlanet;
            this.foundFlag = 0;
            return;
          }
        }
      }
    }
    /// <summary>
    /// Searches planets 1-7 for one in a different sign from linkPlanet, placed 1-4, that
    /// linkPlanet applies to within orb. It sets foundFlag and stops at the first match, leaving it
    /// in otherPlanet.
    /// </summary>
    private void FindSignEndAspect()
    {
      this.foundFlag = 0;
      this.otherPlanet = 1;
      while (this.otherPlanet <= 7) {
        if (this.otherPlanet != this.firstPlanet && this.otherPlanet != this.secondPlanet) {
          this.firstPlanet = this.linkPlanet;
          this.secondPlanet = this.otherPlanet;
          if (this.planetRasi[this.firstPlanet] != this.planetRasi[this.secondPlanet] && this.planetPlacement[this.otherPlanet] != 0 && this.planetPlacement[this.otherPlanet] <= 4) {
            this.CheckAspect();
            if (this.aspectFlag != 0) {
              this.CheckSpeed();
              if (this.applyingFlag != 0) {
                this.CheckOrb();
                if (this.orbFlag != 0) {
                  this.foundFlag = 1;
                  return;
                }
              }
            }
          }
        }
        this.otherPlanet++;
      }
      if (this.otherPlanet > 7) {
        this.otherPlanet = 7;
      }
    }
    /// <summary>
    /// Numbers a result as body 0's sign × 6 plus the second planet's rank among the six planets
    /// other than lagnaLord (1-6). With sign 2 and lord 4, planet 3 gives 12 + 3 = 15 and planet 6
    /// gives 12 + 5 = 17.
    /// </summary>
    private void CalcPredictionNo()
    {
      this.predNo = (byte)(this.planetRasi[0] * 6);
      if (this.secondPlanet > this.lagnaLord) {
        this.predNo += (byte)(this.secondPlanet - 1);
        return;
      }
      this.predNo += (byte)this.secondPlanet;
    }
    /// <summary>
    /// Computes the start and end of month pMonthNo of the annual year, recomputes the annual chart
    /// at the month start with slot 10 kept, and refreshes varshRasi. Calculation mode is forced on
    /// and restored on both exits.
    /// </summary>
    public void CallMonthlyPrediction(byte pMonthNo, out DtType endDate, out TmType endTime, out DtType startDate, out TmType startTime)
    {
      double days_in_a_year = 0;
      endDate = default(DtType);
      endTime = default(TmType);
      startDate = default(DtType);
      startTime = default(TmType);
      bool optCalculationMode = GlobalFunction.OptCalculationMode;
      try {
        Astronomy astronomy = new Astronomy();
        Panchang panchang = new Panchang();
        GlobalFunction.OptCalculationMode = true;
        byte optVarshphalMethod = GlobalFunction.VarshPhalSet.OptVarshphalMethod;
        switch (optVarshphalMethod) {
          case 0:
            //------------MethodFixedYearDay------------
            days_in_a_year = 365.25875;
            break;
          case 1:
            //------------MethodFixedYearLength------------
            days_in_a_year = 365.242193;
            break;
          case 2:
            //------------MethodMixYearLength------------
            days_in_a_year = 365.256363;
            break;
          case 3:
            //------------MethodSolarTransit------------
            days_in_a_year = 365.25;
            break;
          default:
            throw new Exception("Wrong Varshphal Method!!!");
        }
        GlobalFunction.Lmt1 = 10964;
        GlobalFunction.ActiveSet = null;
        GlobalFunction.ActiveSet = GlobalFunction.VarshPhalSet;
        double dayNum;
        double sunDegree;
        // The year start comes from the stored annual date and time, and it stays the base for
        // every month because only DOB and TOB are changed below.
        double varshDays = astronomy.Days(GlobalFunction.VarshPhalSet.VarshDOB, GlobalFunction.VarshPhalSet.VarshTOB);
        this.monthNo = (int)pMonthNo;
        GlobalFunction.ActiveSet = null;
        GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
        double birthDays = astronomy.Days(GlobalFunction.MaleSet.DOB, GlobalFunction.MaleSet.TOB);
        double yearSpan = (varshDays - birthDays) / (double)GlobalFunction.VarshPhalSet.OptPredictionYear;
        double monthSpan = yearSpan / 12.0;
        dayNum = varshDays + (pMonthNo * monthSpan);
        // Method 3 takes a guess 25 days further per month and asks CalculateTransit for the
        // moment body 1 reaches its year-start longitude plus 30° per month.
        if (GlobalFunction.VarshPhalSet.OptVarshphalMethod == 3) {
          dayNum += (25 * pMonthNo);
          sunDegree = Astronomy.Modulo(astronomy.CalcDegree(1, varshDays) + (30 * pMonthNo), 360);
          GlobalFunction.ActiveSet = null;
          GlobalFunction.ActiveSet = GlobalFunction.VarshPhalSet;
          dayNum = panchang.CalculateTransit(dayNum, sunDegree, 1, 1);
        } else {
          GlobalFunction.ActiveSet = null;
          GlobalFunction.ActiveSet = GlobalFunction.VarshPhalSet;
          // Other methods add whole years from the annual date's year, then one twelfth of the
          // year length per month: month 3 under method 1 adds 3 × 30.4368 ≈ 91.31 days.
          dayNum = (((GlobalFunction.VarshPhalSet.OptPredictionYear - GlobalFunction.VarshPhalSet.VarshDOB.Year) * days_in_a_year) + varshDays);
          dayNum = dayNum + ((days_in_a_year / 12) * pMonthNo);
        }
        startDate.NumToDateType(dayNum);
        startTime.NumToTimeType(dayNum);
        GlobalFunction.VarshPhalSet.DOB.NumToDateType(dayNum);
        GlobalFunction.VarshPhalSet.TOB.NumToTimeType(dayNum);
        double planetDegree = GlobalFunction.VarshPhalSet.PlanetDegree[10];
        byte[] munthaData = new byte[4];
        munthaData[0] = GlobalFunction.VarshPhalSet.Rasi[10];
        munthaData[1] = GlobalFunction.VarshPhalSet.Nakshatra[10];
        munthaData[2] = GlobalFunction.VarshPhalSet.Retro[10];
        munthaData[3] = GlobalFunction.VarshPhalSet.Combust[10];
        GlobalFunction.ActiveSet = null;
        GlobalFunction.ActiveSet = GlobalFunction.VarshPhalSet;
        GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
        // Slot 10 keeps what the last VarshphalInit wrote; the new monthNo only moves it at the
        // next VarshphalInit.
        astronomy.SetAstroData();
        GlobalFunction.VarshPhalSet.PlanetDegree[10] = planetDegree;
        GlobalFunction.VarshPhalSet.Rasi[10] = munthaData[0];
        GlobalFunction.VarshPhalSet.Nakshatra[10] = munthaData[1];
        GlobalFunction.VarshPhalSet.Retro[10] = munthaData[2];
        GlobalFunction.VarshPhalSet.Combust[10] = munthaData[3];
        int i = 0;
        do {
          this.varshRasi[i] = (byte)Math.Floor(GlobalFunction.VarshPhalSet.PlanetDegree[i] / 30.0);
          i++;
        } while (i <= 12);
        // The end is the start of the next month, computed the same way, and it is not used to
        // recompute the chart.
        pMonthNo += 1;
        dayNum = varshDays + (pMonthNo * monthSpan);
        if (GlobalFunction.VarshPhalSet.OptVarshphalMethod == 3) {
          dayNum += 25 * pMonthNo;
          sunDegree = Astronomy.Modulo(astronomy.CalcDegree(1, varshDays) + (30 * pMonthNo), 360);
          dayNum = panchang.CalculateTransit(dayNum, sunDegree, 1, 1);
        } else {
          dayNum = (((GlobalFunction.VarshPhalSet.OptPredictionYear - GlobalFunction.VarshPhalSet.VarshDOB.Year) * days_in_a_year) + varshDays);
          dayNum = dayNum + ((days_in_a_year / 12) * pMonthNo);
        }
        endDate.NumToDateType(dayNum);
        endTime.NumToTimeType(dayNum);
        GlobalFunction.OptCalculationMode = optCalculationMode;
      } catch (Exception) {
        GlobalFunction.OptCalculationMode = optCalculationMode;
      }
    }
    /// <summary>
    /// Looks up the monthly text for month MonthNo + 1 and the given house, then flags the text as
    /// coming from the prediction database.
    /// </summary>
    public void CallMonthlyPredictionText(int MonthNo, int HouseNo, byte currentLangCode)
    {
      string text = default(string);
      try {
        GlobalFunction.SetLanguageChanges(currentLangCode);
        text = "Monthly_Prediction";
        int monthIndex = MonthNo + 1;
        GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.fillJoinPredictionText(text, (ushort)monthIndex, (ushort)HouseNo, 0, 0, 0, 0, 0, 0, 0);
        GlobalFunction.PredictionFromDBFlag = true;
      } catch (Exception) {
      }
    }
  }
}
