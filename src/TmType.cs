/*
 * Turns a fractional day count, a decimal value or text into the stored hour, minute and second,
 * and formats them. The day-count methods add an offset from GlobalFunction.ActiveSet, keep the
 * fractional day and truncate it into fields. The string methods then format those fields, their
 * shape set by OptCalculationMode and, for the Full pair, gPackageType. Caught exceptions are
 * swallowed, leaving earlier values.
 */
using System;
using Microsoft.VisualBasic;


namespace DallaRa
{
	public struct TmType
	{
		public int Hour;
		public int Minute;
		public int Second;

		public void NumToTimeType(double mydaynum)
		{
			double em;
			double jo;
			double yp;
			try{
				// The zone over 360 is added as a fraction of a day and TCor over 24 removed as
				// hours; the extra 0.000001 day lifts values just under a boundary. With no
				// offsets, 10.5 gives fraction 0.500001, 12.000024 hours, so 12:00:00.
				em = mydaynum + GlobalFunction.ActiveSet.dZone/360 - GlobalFunction.ActiveSet.TCor /24 + 0.000001;
				jo = (em - Math.Floor(em)) * 24;
				yp = (int) jo;
				jo = (jo - yp) * 60;
				double zz = (int) jo;
				double zy = (int) ((jo - zz) * 60);
				Hour = (int) yp;
				Minute=(int) zz;
				Second = (int) zy;
			}
			catch(Exception ex)
			{}
		}

		public void NumToLMT(double mydaynum)
		{
			double em;
			double jo;
			double yp;
			try
			{
				// Same split as NumToTimeType, but offset by longitude over 360 and with no TCor
				// term.
				em = mydaynum + GlobalFunction.ActiveSet.dLongitude/360 + 0.000001;
				jo = (em - Math.Floor(em)) * 24;
				yp = (int) jo;
				jo = (jo - yp) * 60;
				double zz = (int) jo;
				double zy = (int) ((jo - zz) * 60);
				Hour = (int) yp;
				Minute=(int) zz;
				Second = (int) zy;
				return;	
			}
			catch(Exception ex)
			{}
		}

		public double NumToHours(double mydaynum)
		{
			double em;
			double hours = 0;

			try
			{
				// Returns the zone-shifted decimal hours, or 0 if an exception is caught.
				em = mydaynum + GlobalFunction.ActiveSet.dZone/360 + 0.000001;
				double jo = (em - Math.Floor(em)) * 24;
				hours = jo;
			}
			catch(Exception ex)
			{}

			return hours;

		}

		public void NumToTmType(double CDegree)
		{
			double ggd;
			double gg;
			try
			{
				// Floors at each step: 23.7583 gives 23, 0.7583*60=45.498 gives 45, 0.498*60 gives
				// 29.
				ggd = Math.Floor(CDegree);
				gg = CDegree - ggd;
				double dcm = (gg +0) * 60;
				double dm = Math.Floor(dcm);
				double ds = (dcm - dm) * 60;
				ds=Math.Floor(ds);

				Hour = (int) ggd;
				Minute=(int) dm;
				Second = (int) ds;

			}
			catch(Exception ex)
			{}
		}

		public string TimeStr(double mydaynum)
		{
			double em = 0;
			em = mydaynum + (double)GlobalFunction.ActiveSet.dZone/360 + 0.000001;
			double jo = (em - Math.Floor(em)) * 24;
			double yp = (int) jo;
			jo = (jo - yp) * 60;
			double zz = (int) jo;
			double zy = (int) ((jo - zz) * 60);
			// Outside calculation mode the minute is rounded: over 30 seconds adds a minute,
			// carrying 60 minutes into the hour; Second keeps the unrounded value.
			if(!GlobalFunction.OptCalculationMode)
			{
				if(zy > 30)
				{
					zz = zz + 1;
					if(zz > 59)
					{
						zz = 0;
						yp = yp + 1;
					}
				}
			}
			Hour = (int) yp;
			Minute= (int)zz;
			Second = (int) zy;
			return TimeToStr();
		}

		public string TimeToStr()
		{
			string tt = "";
				if(GlobalFunction.OptCalculationMode == true)
				{					
					tt = String.Format("{0:D2}:{1:D2}:{2:D2}",Hour,Minute, Second);
				}
				else
					tt = String.Format("{0:D2}:{1:D2}",Hour,Minute);
			return tt;
		}

		public string TimeStrFull(double mydaynum)
		{
			double em = 0;
			em = mydaynum + (double)GlobalFunction.ActiveSet.dZone/360 + 0.000001;
			double jo = (em - Math.Floor(em)) * 24;
			double yp = (int) jo;
			jo = (jo - yp) * 60;
			double zz = (int) jo;
			double zy = (int) ((jo - zz) * 60);
			// Minute rounding happens only for the DICTIONARY package outside calculation mode.
			if(GlobalFunction.gPackageType==(int)GlobalFunction.IncludedCalculations.DICTIONARY)
			{

				if(!GlobalFunction.OptCalculationMode)
				{
					if(zy > 30)
					{
						zz = zz + 1;
						if(zz > 59)
						{
							zz = 0;
							yp = yp + 1;
						}
					}
				}
			}
			Hour = (int) yp;
			Minute= (int)zz;
			Second = (int) zy;

			return TimeToStrFull();
		}

		public string TimeToStrFull()
		{
			string tt = "";
			// Other packages always get seconds.
			if(GlobalFunction.gPackageType==(int)GlobalFunction.IncludedCalculations.DICTIONARY)
			{
				if(GlobalFunction.OptCalculationMode==true)
				{					
					tt = String.Format("{0:D2}:{1:D2}:{2:D2}",Hour,Minute, Second);
				}
				else
					tt = String.Format("{0:D2}:{1:D2}",Hour,Minute);
			}
			else
				tt = String.Format("{0:D2}:{1:D2}:{2:D2}",Hour,Minute, Second);
			return tt;
		}


		public void StrToTmType(string TimeStr)
		{

				try
				{
					string[] dats = TimeStr.Split(':');
					this.Hour = Convert.ToInt32(dats[0]);
					this.Minute = Convert.ToInt32(dats[1]);
					// Second is written only for three parts, so "14:05" keeps the old Second; a
					// part that fails leaves earlier fields already set.
					if(dats.Length == 3)
						this.Second = Convert.ToInt32(dats[2]);
				}
				catch(Exception ex)
				{}			
		}

		public void StrToTmTypeAMPM(string TimeStr)
		{
			try
			{
				string [] dats = TimeStr.Split(' ');
				string [] hrs = dats[0].Split(':');
				this.Hour = Convert.ToInt32(hrs[0]);
				this.Minute = Convert.ToInt32(hrs[1]);
				if(hrs.Length == 3)
					this.Second = Convert.ToInt32(hrs[2]);
				// Exact, case-sensitive suffix check: "07:15 PM" becomes 19:15, "12:05 AM" becomes
				// 0:05, no suffix stays 24-hour.
				if(dats.Length > 1 && this.Hour < 12 && dats[1] == "PM")
					this.Hour = this.Hour + 12;
				else if(dats.Length > 1 && this.Hour == 12 && dats[1] == "AM")
					this.Hour = 0;
			}
			catch(Exception ex)
			{}	
		}
		
		public double StrToDec()
		{
			// Decimal hours, e.g. 6:30:36 gives 6 + 0.5 + 0.01 = 6.51.
			return (Hour + (Minute)/(double)60 + (Second)/(double)3600);
		}
	}	
}
