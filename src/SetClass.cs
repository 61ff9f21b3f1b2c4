/*
 * Holds one chart's record: the person's birth date, time and place, a second place and date under
 * the Varsh-prefixed fields, option settings, and many fixed-size arrays of calculated values.
 * Each group of calculated arrays is paired with a boolean CalcFlag. The constructor allocates the
 * inner rows of the jagged arrays so that later code can index them directly. The Copy methods
 * each pull one group of values from another instance, and all of them except CopyVarshCity catch
 * and discard any exception. ReSetAllCalcFlag clears the flags, and three methods move the place
 * fields between the local set and the Varsh set.
 */
using System;
using System.Drawing;

namespace DallaRa
{
/// <summary>
/// Every field is public or internal, so callers read and write the state directly. Consistency
/// between a flag and its arrays depends on callers setting the flag when they fill those arrays.
/// </summary>
public class SetClass
{
    public byte gActiveSetNo;

	public string Name;
	public string Country;
	public string CountryCode;
	public string City;
	public string State;
	public string StateCode;
	public string District;
	public string TCorString;
    public byte Sex;
    public DtType DOB;
	public TmType TOB;
	public LatLongType Longitude;
	public LatLongType Latitude;
	public LatLongType Zone;
	public double TCor;
	public string GroupName;
	public string GroupPathArray;
	public int GroupId;
	public int CustId;
	public int ParentId;
	public string CityTimeCorr;
	public string StateTimeCorr;
	public string CountryTimeCorr;
	public string TempCountry;
	public string TempCity;
	public string TempState;
	public byte[] HoraryPlanet;
	public byte[] HoraryHouse;
	public string HoraryQuestion;
	public string HoraryCategory1;
	public int HoraryCategoryNo;
	public int HoraryQuestionNo;

    public bool OptAshtakVarga;
    public bool OptSunRise;
    public byte OptChartStyle;
    public byte OptMatchingStyle;
    public byte OptVarshphalMethod;
    public short OptPredictionYear;
    public bool OptCalculationMode;
    public byte OptCombustionMode;
    public byte OptCalanderMode;
    public byte OptAshtottariMode;
    public byte OptAstHouse;
    public byte OptAstPlanetOrd;
    public byte OptAstRasiOrd;
    public byte OptAstPaddhatiType;
	public DtType OptDashaDate;

    public double TotCor;
    public double dTCor;
    public double DayNum;
    public double DayNumSun; //Day number of the Sun's return for a Varshphal
    public double Dayan;
    public double dLongitude;
    public double dLatitude;
    public double dZone; //GMT

    public double Rlst; //Local Sidereal Time
    public double Lmt; //Local Mean Time

    public bool InitReq;
    public bool BCFlag;

    public Bitmap img;

    /// <summary>
    /// These force arrays and ForceCalcFlag are not copied by CopyCalculations. Only
    /// ReSetAllCalcFlag touches ForceCalcFlag.
    /// </summary>
    public double[] ForceX = new double[32];
    public double[] ForceY = new double[32];
    public double[] ForceZ = new double[32];
    public double[] ForceR = new double[32];
    public double[] ForceTheeta = new double[32];
    public double[] ForcePlanetLatitude = new double[32];
    public double[] ForcePlanetLongitude = new double[32];
    public double[] ForceDistance = new double[32];
    public double[] PlanetMass = new double[32];
    public bool ForceCalcFlag;

    /// <summary>
    /// The per-planet arrays have 32 slots each, but CopyCalculations copies only indexes 0 through
    /// 12, which is 13 entries.
    /// </summary>
    public double[] RetroDegree = new double[32];
    public double[] PlanetDistance = new double[32];
    public double[] PlanetLat = new double[32];
    public double[] PlanetSpeed = new double[32];
    public double[] PlanetDegree = new double[32];
    public byte[] Retro = new byte[32];
    public double[] Speed = new double[32];
    public byte[] Rasi = new byte[32];
    public byte[] Nakshatra = new byte[32];
    public byte[] Combust = new byte[32];
    public byte[] NakshatraLord = new byte[32];
    public byte[] SubLord = new byte[32];
    public byte[] SubSubLord = new byte[32];
    public byte[] RasiLord = new byte[32];
    public double[] plnZen = new double[32];
    public bool PlanetDegreeCalcFlag;

	/// <summary>
	/// The three cusp sets and their PlanetIncusp counterparts are copied together in the same 0 to
	/// 12 loop as the planet arrays.
	/// </summary>
	public double[] Cusp = new double[32];
	public double[] Cusp0 = new double[32];
	public double[] Cusp249 = new double[32];
	public byte[] PlanetIncusp = new byte[32];
	public byte[] PlanetIncusp0 = new byte[32];
	public byte[] PlanetIncusp249 = new byte[32];
	public byte KPNo;

    /// <summary>
    /// Only the outer arrays are created here. The constructor adds rows of 8 doubles to SHAD and
    /// 12 doubles to Bhava.
    /// </summary>
    public double[][] SHAD = new double[26][];
    public double[][] Bhava = new double[7][];

    internal bool ShadBalaCalcFlag;

	/// <summary>
	/// This becomes a 14 by 10 by 14 array of shorts once the constructor has run.
	/// </summary>
	public short[][][] PPOS = new short[14][][];

	/// <summary>
	/// SarvAshtak gets rows of 14 ints in the constructor. Trikona and Ekadhipatya are rectangular
	/// arrays of 12 by 15.
	/// </summary>
	public int[][] SarvAshtak = new int[12][];
	public int[,] Trikona = new int[12, 15];
	public int[,] Ekadhipatya = new int[12, 15];
    public int[] RASHIPINDA = new int[12];
    public int[] GRAHAPINDA = new int[12];
    public int[] SHODYAPINDA = new int[12];
    public bool AshtakVargaCalcFlag;

	/// <summary>
	/// The constructor fills this with 22 rows of 13 bytes.
	/// </summary>
	public byte[][] ChartMatrix = new byte[22][];

    internal bool ChartMatrixCalcFlag;

	/// <summary>
	/// These four tables are 10 by 10 after construction. CopyCalculations replaces them with new
	/// arrays rather than filling the existing ones.
	/// </summary>
	public int[][] FriendTemporary;
	public int[][] FriendPermanent;
	public int[][] FriendFiveFold;
	public int[][] ttklk;
    internal bool FriendshipCalcFlag;
    public float[] Melapak = new float[8];
    public string[] Dosha = new string[8];
    public short[] MaleArr = new short[10];
    public short[] FemaleArr = new short[10];
    public short[] Value = new short[10];

    public string VarshName;
	public string VarshCountry;
	public string VarshCountryCode;
	public string VarshCity;
	public string VarshState;
	public string VarshStateCode;
	public string VarshDistrict;
	public string VarshTCorString;
	public string VarshCityTimeCorr;
	public string VarshStateTimeCorr;
	public string VarshCountryTimeCorr;
	public LatLongType VarshLongitude;
	public LatLongType VarshLatitude;
	public LatLongType VarshZone;
	public double VarshTCor;
	public DtType VarshDOB;
	public TmType VarshTOB;

    public double Tr360;

    /// <summary>
    /// Allocates every inner row that the copy loops and other callers index. Without this, a first
    /// access such as SHAD[0][0] would throw NullReferenceException.
    /// </summary>
    public SetClass()
    {
        for (int i = 0; i < SHAD.Length; i++) SHAD[i] = new double[8];
        for (int i = 0; i < Bhava.Length; i++) Bhava[i] = new double[12];
        for (int i = 0; i < PPOS.Length; i++)
        {
            PPOS[i] = new short[10][];
            for (int j = 0; j < 10; j++) PPOS[i][j] = new short[14];
        }
        for (int i = 0; i < SarvAshtak.Length; i++) SarvAshtak[i] = new int[14];
        for (int i = 0; i < ChartMatrix.Length; i++) ChartMatrix[i] = new byte[13];
        FriendTemporary = new int[10][];
        FriendPermanent = new int[10][];
        FriendFiveFold = new int[10][];
        ttklk = new int[10][];
        for (int i = 0; i < 10; i++)
        {
            FriendTemporary[i] = new int[10];
            FriendPermanent[i] = new int[10];
            FriendFiveFold[i] = new int[10];
            ttklk[i] = new int[10];
        }
    }

    /// <summary>
    /// Copies the person, the birth data, the grouping ids, and the full set of Varsh place and
    /// date fields from obj. Calculated arrays and options are left alone. Because the catch is
    /// empty, an exception stops the copy partway and is silently ignored.
    /// </summary>
    public void CopyInputVars(ref SetClass obj)
	{
		try{
			Name = obj.Name;//Name of person;
			Country = obj.Country;//Country Name; Country;
			CountryCode = obj.CountryCode;//Country Code
			City = obj.City;//City Name, City;
			State = obj.State;//State Name; State
			StateCode = obj.StateCode;//State Code
			District = obj.District;
			TCorString = obj.TCorString;//City Time Correction as String(Sec);
			Sex = obj.Sex;
			DOB = obj.DOB;//Date of birth
			TOB = obj.TOB;//Time of birth
			Latitude = obj.Latitude;//City North/South Latitude
			Longitude = obj.Longitude;//City East/West Longitude;
			Zone = obj.Zone;//City Time Zone
			TCor = obj.TCor;//City Time Correction
            // Bitmap is a reference type, so both instances now share the same image object.
            img = obj.img; //City Image
            ParentId = obj.ParentId;
            GroupId = obj.GroupId;
            CustId = obj.CustId;
            GroupName = obj.GroupName;
            GroupPathArray = obj.GroupPathArray;
            CountryTimeCorr = obj.CountryTimeCorr;
            CityTimeCorr = obj.CityTimeCorr;
            StateTimeCorr = obj.StateTimeCorr;
            BCFlag = obj.BCFlag;
            VarshName = obj.VarshName;
            VarshCountry = obj.VarshCountry;
            VarshCountryCode = obj.VarshCountryCode;
            VarshCity = obj.VarshCity;
            VarshState = obj.VarshState;
            VarshStateCode = obj.VarshStateCode;
            VarshDistrict = obj.VarshDistrict;
            VarshTCorString = obj.VarshTCorString;
            VarshCityTimeCorr = obj.VarshCityTimeCorr;
            VarshStateTimeCorr = obj.VarshStateTimeCorr;
            VarshCountryTimeCorr = obj.VarshCountryTimeCorr;
            VarshLongitude = obj.VarshLongitude;
            VarshLatitude = obj.VarshLatitude;
            VarshZone = obj.VarshZone;
            VarshTCor = obj.VarshTCor;
            VarshDOB = obj.VarshDOB;
            VarshTOB = obj.VarshTOB;
		}catch(Exception ex){}
	}
	/// <summary>
	/// Copies the fifteen Opt fields in a single block and reads nothing else from obj.
	/// </summary>
	public void CopyAstroOptions(ref SetClass obj)
	{
		try{
            OptCalculationMode = obj.OptCalculationMode;
            OptAshtakVarga = obj.OptAshtakVarga;
            OptSunRise = obj.OptSunRise;
            OptChartStyle = obj.OptChartStyle;
            OptMatchingStyle = obj.OptMatchingStyle;
            OptVarshphalMethod = obj.OptVarshphalMethod;
            OptPredictionYear = obj.OptPredictionYear;
            OptDashaDate = obj.OptDashaDate;
			OptAstPaddhatiType = obj.OptAstPaddhatiType;
            OptCombustionMode = obj.OptCombustionMode;
            OptAshtottariMode = obj.OptAshtottariMode;
            OptCalanderMode = obj.OptCalanderMode;
            OptAstHouse = obj.OptAstHouse;
			OptAstPlanetOrd = obj.OptAstPlanetOrd;
			OptAstRasiOrd = obj.OptAstRasiOrd;
        }catch(Exception ex){}
	}
	/// <summary>
	/// Copies the time values, then each calculated array group followed by its CalcFlag. The
	/// counts used here are fixed rather than taken from the array lengths, so obj must have arrays
	/// at least as large as those allocated by the constructor.
	/// </summary>
	public void CopyCalculations(ref SetClass obj)
	{
		try{
            DayNum = obj.DayNum;    //Number of Days From (1900,1,1)
            Dayan = obj.Dayan;  //Fraction of day i.e. 0.5213
            dLongitude = obj.dLongitude;//In Degree
            dLatitude = obj.dLatitude;  //In Degree
            dZone = obj.dZone;
            Rlst = obj.Rlst;
            Lmt = obj.Lmt;
            dTCor = obj.dTCor;
            TotCor = obj.TotCor;

            // The byte counter runs from 0 to 12 inclusive. KPNo is rewritten on every pass with
            // the same value.
            for (byte i = 0; i <= 12; i++)
            {
                PlanetDegree[i] = obj.PlanetDegree[i];
                Retro[i] = obj.Retro[i];
                Cusp[i] = obj.Cusp[i];
                PlanetIncusp[i] = obj.PlanetIncusp[i];
                RetroDegree[i] = obj.RetroDegree[i];
                PlanetDistance[i] = obj.PlanetDistance[i];
                PlanetLat[i] = obj.PlanetLat[i];
                PlanetSpeed[i] = obj.PlanetSpeed[i];
                Speed[i] = obj.Speed[i];
                Rasi[i] = obj.Rasi[i];
                Nakshatra[i] = obj.Nakshatra[i];
                Combust[i] = obj.Combust[i];
                NakshatraLord[i] = obj.NakshatraLord[i];
                RasiLord[i] = obj.RasiLord[i];
                SubLord[i] = obj.SubLord[i];
                SubSubLord[i] = obj.SubSubLord[i];
                plnZen[i] = obj.plnZen[i];

                SubSubLord[i] = obj.SubSubLord[i];

                Cusp[i] = obj.Cusp[i];
                Cusp0[i] = obj.Cusp0[i];
                Cusp249[i] = obj.Cusp249[i];

                PlanetIncusp[i] = obj.PlanetIncusp[i];
                PlanetIncusp0[i] = obj.PlanetIncusp0[i];
                PlanetIncusp249[i] = obj.PlanetIncusp249[i];
                KPNo = obj.KPNo;
			}

            PlanetDegreeCalcFlag = obj.PlanetDegreeCalcFlag;

            // Copies all 26 by 8 entries of SHAD. For Bhava, only rows 0 to 5 of its 7 rows are
            // copied.
            for (int i = 0; i < 26; i++)
            {
                for (int j = 0; j < 8; j++) SHAD[i][j] = obj.SHAD[i][j];
            }
            for (int i = 0; i < 6; i++)
            {
                for (int j = 0; j < 12; j++) Bhava[i][j] = obj.Bhava[i][j];
            }

            ShadBalaCalcFlag = obj.ShadBalaCalcFlag;

            // Copies the first 10 of the 12 SarvAshtak rows, all 14 columns each. PPOS gets its
            // first 8 planes: 8 × 10 × 14 = 1120 shorts.
            for (int i = 0; i < 10; i++)
            {
                for (int j = 0; j < 14; j++) SarvAshtak[i][j] = obj.SarvAshtak[i][j];
            }
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 10; j++)
                {
                    for (int k = 0; k < 14; k++) PPOS[i][j][k] = obj.PPOS[i][j][k];
                }
            }
            // Copies rows 0 to 9 and columns 0 to 13 of the 12 by 15 Trikona and Ekadhipatya
            // tables. The pinda arrays get their first 10 of 12 entries.
            for (int i = 0; i < 10; i++)
            {
                for (int j = 0; j < 14; j++)
                {
                    Trikona[i, j] = obj.Trikona[i, j];
                    Ekadhipatya[i, j] = obj.Ekadhipatya[i, j];
                }
            }
            for (int i = 0; i < 10; i++)
            {
                RASHIPINDA[i] = obj.RASHIPINDA[i];
                GRAHAPINDA[i] = obj.GRAHAPINDA[i];
                SHODYAPINDA[i] = obj.SHODYAPINDA[i];
            }
            AshtakVargaCalcFlag = obj.AshtakVargaCalcFlag;

            // Copies 16 of the 22 ChartMatrix rows and the first 10 of each row's 13 bytes.
            for (int i = 0; i < 16; i++)
            {
                for (int j = 0; j < 10; j++) ChartMatrix[i][j] = obj.ChartMatrix[i][j];
            }

            ChartMatrixCalcFlag = obj.ChartMatrixCalcFlag;

            // Fresh 10 by 10 arrays are built here before the values are copied. Any outside
            // reference to the old friendship arrays will no longer see this object's values.
            FriendFiveFold = new int[10][];
			for (int i=0;i<FriendFiveFold.Length;i++){FriendFiveFold[i] = new int[10];}
			FriendPermanent = new int[10][];
			for (int i=0;i<FriendPermanent.Length;i++){FriendPermanent[i] = new int[10];}
			FriendTemporary = new int[10][];
			for (int i=0;i<FriendTemporary.Length;i++){FriendTemporary[i] = new int[10];}
			ttklk = new int[10][]; for (int i=0;i<ttklk.Length;i++){ttklk[i] = new int[10];}
			for (int i = 0; i < 10; i++)
            {
                for (int j = 0; j < 10; j++)
                {
                    FriendFiveFold[i][j] = obj.FriendFiveFold[i][j];
					FriendPermanent[i][j] = obj.FriendPermanent[i][j];
					FriendTemporary[i][j] = obj.FriendTemporary[i][j];
                    ttklk[i][j] = obj.ttklk[i][j];
                }
            }

            FriendshipCalcFlag = obj.FriendshipCalcFlag;

            // Copies all 8 Melapak scores and Dosha strings. The Dosha strings are shared
            // references, which is harmless because strings are immutable.
            for (int i = 0; i < 8; i++)
            {
                Melapak[i] = obj.Melapak[i];
                Dosha[i] = obj.Dosha[i];
            }
            // Copies entries 0 to 8 of the three 10-slot short arrays.
            for (int i = 0; i < 9; i++)
            {
                MaleArr[i] = obj.MaleArr[i];
                FemaleArr[i] = obj.FemaleArr[i];
                Value[i] = obj.Value[i];
            }
        }catch(Exception ex){}
	}
	/// <summary>
	/// Copies the question text and numbers. The house and planet arrays are rebuilt only when obj
	/// has a HoraryHouse array.
	/// </summary>
	public void CopyHoraryData(ref SetClass obj)
	{
		try{
			HoraryQuestion = obj.HoraryQuestion;
            HoraryCategory1 = obj.HoraryCategory1;
            HoraryCategoryNo = obj.HoraryCategoryNo;
            HoraryQuestionNo = obj.HoraryQuestionNo;

            // When obj.HoraryHouse is null, this instance keeps whatever HoraryHouse and
            // HoraryPlanet it already held.
            if (obj.HoraryHouse != null)
            {
                // Both arrays are fixed at 6 bytes. A source longer than 6 throws
                // IndexOutOfRangeException partway through, and that exception is swallowed below.
                HoraryHouse = new byte[6];
                HoraryPlanet = new byte[6];
                // The loop length comes from obj.HoraryHouse. obj.HoraryPlanet must therefore be
                // at least as long, or the copy throws partway.
                for (byte i = 0; i < obj.HoraryHouse.Length; i++)
                {
                    HoraryHouse[i] = obj.HoraryHouse[i];
                    HoraryPlanet[i] = obj.HoraryPlanet[i];
                }
            }
		}catch(Exception ex){}
	}

    /// <summary>
    /// Sets all six CalcFlag fields to false. The arrays they describe keep their current contents.
    /// </summary>
    public void ReSetAllCalcFlag()
    {
        PlanetDegreeCalcFlag = false;
        AshtakVargaCalcFlag = false;
        ChartMatrixCalcFlag = false;
        FriendshipCalcFlag = false;
        ShadBalaCalcFlag = false;
        ForceCalcFlag = false;
    }
    /// <summary>
    /// Overwrites the fifteen local place fields, including Name, with their Varsh values. DOB and
    /// TOB are not touched, and the previous local place is lost unless it was saved elsewhere
    /// first.
    /// </summary>
    public void CopyVarshCityToLocalCity()//Used for Varshphals
    {
        Name = VarshName;
        Country = VarshCountry;
        CountryCode = VarshCountryCode;
        City = VarshCity;
        State = VarshState;
        StateCode = VarshStateCode;
        District = VarshDistrict;
        TCorString = VarshTCorString;
        CityTimeCorr = VarshCityTimeCorr;
        StateTimeCorr = VarshStateTimeCorr;
        CountryTimeCorr = VarshCountryTimeCorr;
        Longitude = VarshLongitude;
        Latitude = VarshLatitude;
        Zone = VarshZone;
        TCor = VarshTCor;
    }
    /// <summary>
    /// Does the reverse of CopyVarshCityToLocalCity over the same fifteen fields. Calling one of
    /// these after the other leaves both sets equal rather than swapping them.
    /// </summary>
    public void CopyLocalCityToVarshCity()//Used for Varshphals
    {
        VarshName = Name;
        VarshCountry = Country;
        VarshCountryCode = CountryCode;
        VarshCity = City;
        VarshState = State;
        VarshStateCode = StateCode;
        VarshDistrict = District;
        VarshTCorString = TCorString;
        VarshCityTimeCorr = CityTimeCorr;
        VarshStateTimeCorr = StateTimeCorr;
        VarshCountryTimeCorr = CountryTimeCorr;
        VarshLongitude = Longitude;
        VarshLatitude = Latitude;
        VarshZone = Zone;
        VarshTCor = TCor;
    }
    /// <summary>
    /// Unlike the two methods above, this also copies VarshDOB and VarshTOB from obj. It has no try
    /// block, so an exception here reaches the caller.
    /// </summary>
    public void CopyVarshCity(ref SetClass obj)//Used to Save Varshphals when new city is selected
    {
        VarshName = obj.VarshName;
        VarshCountry = obj.VarshCountry;
        VarshCountryCode = obj.VarshCountryCode;
        VarshCity = obj.VarshCity;
        VarshState = obj.VarshState;
        VarshStateCode = obj.VarshStateCode;
        VarshDistrict = obj.VarshDistrict;
        VarshTCorString = obj.VarshTCorString;
        VarshCityTimeCorr = obj.VarshCityTimeCorr;
        VarshStateTimeCorr = obj.VarshStateTimeCorr;
        VarshCountryTimeCorr = obj.VarshCountryTimeCorr;
        VarshLongitude = obj.VarshLongitude;
        VarshLatitude = obj.VarshLatitude;
        VarshZone = obj.VarshZone;
        VarshTCor = obj.VarshTCor;
        VarshDOB = obj.VarshDOB;
        VarshTOB = obj.VarshTOB;
    }
}
}
