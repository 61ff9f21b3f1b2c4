/*
 * Computes planet positions through one shared Astronomy instance, either for the birth date and
 * time in GlobalFunction.ActiveSet or for cDOB and cTOB. SetCurrentDateTime fills those two from
 * the local clock, so for a current transit it must run before TransitGetCurrentDegree. Any
 * failure is rethrown as InvalidOperationException carrying the cause.
 */
using System;

namespace DallaRa
{
	public class Transit
	{
		
		#region Class Public Fields
		public DtType cDOB;
		public TmType cTOB;
		

		#endregion

		#region Class Private Fields
		private Astronomy ast = new Astronomy();
		#endregion

		#region Class Public Methods

		public Transit()
		{
			
		}
		
		/// <summary>
		/// Transit Calculate Birth Chart
		/// </summary>
		public void TransitGetBirthDegree(out double[] pPlnDeg)
		{
			double od, om;
			try
			{
				od = this.ast.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);				
				// An ayanamsa index above zero uses the custom ayanamsa in place of the standard
				// ayanamsa-plus-nutation sum.
				if(GlobalFunction.OptAyanamsaIndex > 0)				
					om = ast.CalcCustomAyanamsa(od, GlobalFunction.OptAyanamsaIndex);				
				else
					om = ast.CalcAyanamsa(od) + ast.CalcNutation(od);				
				ast.CalcPlanetValues(GlobalFunction.ActiveSet.TOB, od, om);
			}
			catch(Exception ex)
			{
				throw new InvalidOperationException("Birth chart calculation failed.", ex);
			}
			pPlnDeg = ast.planetValues;
		}
		/// <summary>
		/// Transit Calculate Degree For Current Date
		/// </summary>
		public void TransitGetCurrentDegree(out double[] pPlnDeg, out short pDayOfWeek)
		{
			double od, om;
			pDayOfWeek = 0;
			try
			{
				od = this.ast.Days(this.cDOB, this.cTOB);
				om = GlobalFunction.OptAyanamsaIndex > 0 ? ast.CalcCustomAyanamsa(od, GlobalFunction.OptAyanamsaIndex) : ast.CalcAyanamsa(od) + ast.CalcNutation(od);
				ast.CalcPlanetValues(this.cTOB, od, om);
				// Day of week comes from the day count shifted by the zone fraction less one,
				// reduced modulo 7.
				pDayOfWeek = (short)Astronomy.Modulo(od + GlobalFunction.ActiveSet.dZone/360 - 1, 7);
			}
			catch(Exception ex)
			{
				throw new InvalidOperationException("Current transit calculation failed.", ex);
			}
			pPlnDeg = ast.planetValues;
		}
		public void SetCurrentDateTime()
		{
			// Local time, copied field by field; milliseconds are dropped.
			DateTime dtnow = DateTime.Now;
			this.cTOB.Hour = dtnow.Hour;
			this.cTOB.Minute = dtnow.Minute;
			this.cTOB.Second = dtnow.Second;

			this.cDOB.Year = dtnow.Year;
			this.cDOB.Month = dtnow.Month;
			this.cDOB.Day = dtnow.Day;
		

		}

		#endregion

	}
}
