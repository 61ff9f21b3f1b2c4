namespace DallaRa
{
    using System;
    using System.Data;

    /// <summary>
    /// Panchang Class contains all functions required to calculate Indian Palnchang
    /// </summary>
    public partial class Panchang
    {
        /// <summary>
        /// Set Karan Names
        /// </summary>
        public string[] SetKaranNm
        {
            set
            {
                aws = value;
            }
        }

        /// <summary>
        /// Set Yoga Names
        /// </summary>
        public string[] SetYogaNm
        {
            set
            {
                awt = value;
            }
        }

        /// <summary>
        /// Set Rasi Names in Three Letter Format
        /// </summary>
        public string[] SetRasiNm3
        {
            set
            {
                awu = value;
            }
        }

        /// <summary>
        /// Set Rasi Names
        /// </summary>
        public string[] SetRasiNm
        {
            set
            {
                awv = value;
            }
        }

        /// <summary>
        /// Set Nakshatra Names
        /// </summary>
        public string[] SetNakshatraNm
        {
            set
            {
                aww = value;
            }
        }

        private void CalcSolarMonth(DtType d, TmType e)
        {
            Astronomy n;
            double x;
            try
            {
                Astronomy astronomy = new Astronomy();
                n = astronomy;
                SetClass activeSet = GlobalFunction.ActiveSet;
                bool flag = false;
                activeSet.OptSunRise = flag;
                double num = n.Days(d, e);
                x = num;
                if (GlobalFunction.OptCalanderMode == 2)
                {
                    double num2 = GetDayStart(x);
                    x = num2;
                }
                else if (GlobalFunction.OptCalanderMode == 3)
                {
                    double num3 = n.SunSet(x);
                    x = num3;
                }
                else if (GlobalFunction.OptCalanderMode == 4)
                {
                    x = n.SunRise(x);
                    x += 0.3;
                }
                else if (GlobalFunction.OptCalanderMode == 5)
                {
                    double num4 = GetDayStart(x);
                    x = num4;
                    x += 1.0;
                }
                else
                {
                    double num5 = n.SunRise(x + 1.0);
                    x = num5;
                }
                double y = x;
                SunDeg = n.CalcDegree(1, y);
                avn = Math.Floor(SunDeg / 30.0);
                double z;
                double num6 = SunDeg - (avn * 30.0);
                int i;
                for (i = 1; i <= 10; i++)
                {
                    y -= num6 * 365.25 / 360.0;
                    SunDeg = n.CalcDegree(1, y);
                    num6 = SunDeg - (avn * 30.0);
                    if (num6 > 180.0)
                    {
                        num6 -= 360.0;
                    }
                    else if (num6 < -180.0)
                    {
                        num6 += 360.0;
                    }

                    if (Math.Abs(num6) < 0.0001)
                    {
                        i = 99;
                    }
                }
                int num7 = 0;
                if (GlobalFunction.OptCalanderMode == 2)
                {
                    y = GetDayStart(y);
                }
                else if (GlobalFunction.OptCalanderMode == 3)
                {
                    z = n.SunSet(y);
                    if (y > z)
                    {
                        y = z + 1.0;
                    }
                    else
                    {
                        y = z;
                    }

                    num7 = 1;
                }
                else if (GlobalFunction.OptCalanderMode == 4)
                {
                    z = n.SunRise(y);
                    if ((y - z) * 60.0 < 18.0)
                    {
                        z = n.SunRise(z - 0.5);
                    }
                    y = z + 0.3;
                }
                else if (GlobalFunction.OptCalanderMode == 5)
                {
                    y = GetDayStart(y);
                }
                else
                {
                    z = n.SunRise(y);
                    if (z > y)
                    {
                        y = z - 1.0;
                    }
                    else
                    {
                        y = z;
                    }
                }

                num6 = x - y;
                num6 = num6 + 0.5 + num7;
                avh = Convert.ToInt32(Math.Floor(num6));
                if (avh == 0)
                {
                    avh = 1;
                }

                avj = d.Year + 57;
                if (GlobalFunction.OptCalanderMode == 3 || GlobalFunction.OptCalanderMode == 4)
                {
                    avg = Convert.ToInt32(Astronomy.abb(avn, 12.0) + 1.0);
                }
                else
                {
                    avg = Convert.ToInt32(Astronomy.abb(avn + 1.0, 12.0) + 1.0);
                    if (avg == 1)
                    {
                        avj--;
                    }
                }

                if (d.Month < 6 && avg > 6)
                {
                    avj--;
                }

                if (GlobalFunction.OptCalanderMode == 4)
                {
                    avi = avj - 881;
                    if (avg < 5)
                    {
                        avi--;
                    }
                }
                else if (GlobalFunction.OptCalanderMode == 2)
                {
                    avi = avj - 650;
                }
                else
                {
                    avi = avj - 135;
                }

                x = y;
                avn = Math.Floor((SunDeg + 31.0) / 30.0);
                num6 = SunDeg - (avn * 30.0);
                for (i = 1; i <= 10; i++)
                {
                    y -= num6 * 365.25 / 360.0;
                    SunDeg = n.CalcDegree(1, y);
                    num6 = SunDeg - (avn * 30.0);
                    if (num6 > 180.0)
                    {
                        num6 -= 360.0;
                    }
                    else if (num6 < -180.0)
                    {
                        num6 += 360.0;
                    }

                    if (Math.Abs(num6) < 0.0001)
                    {
                        i = 99;
                    }
                }
                num7 = 0;
                if (GlobalFunction.OptCalanderMode == 2)
                {
                    y = GetDayStart(y);
                }
                else if (GlobalFunction.OptCalanderMode == 3)
                {
                    z = n.SunSet(y);
                    if (y > z)
                    {
                        y = z + 1.0;
                    }
                    else
                    {
                        y = z;
                    }

                    num7 = 1;
                }
                else if (GlobalFunction.OptCalanderMode == 4)
                {
                    z = n.SunRise(y);
                    if ((y - z) * 60.0 < 18.0)
                    {
                        z = n.SunRise(z - 0.5);
                    }
                    y = z + 0.3;
                }
                else if (GlobalFunction.OptCalanderMode == 5)
                {
                    y = GetDayStart(y);
                }
                else
                {
                    z = n.SunRise(y);
                    if (z > y)
                    {
                        y = z - 1.0;
                    }
                    else
                    {
                        y = z;
                    }
                }

                avk = (int)(y - x + 0.5);
            }
            catch (Exception)
            {
            }
        }

        private void CalcPurnimantMonth(DtType d, TmType e)
        {
            try
            {
                CalcAmantMonth(d, e);
                if (avg < 8)
                {
                    avj++;
                    avi++;
                }

                if (avm == 2)
                {
                    avg = (avg % 12) + 1;
                }
            }
            catch (Exception)
            {
            }
        }

        private void CalcAmantMonth(DtType d, TmType e)
        {
            Astronomy n;
            double x;
            double y;
            double z;
            DtType i;
            try
            {
                Astronomy astronomy = new Astronomy();
                n = astronomy;
                DtType dT = d;
                i = dT;
                Panchang panchang = this;
                int num = 0;
                panchang.avo = num;
                double num2 = n.Days(d, e);
                y = num2;
                double num3 = n.SunRise(y);
                x = num3;
                Panchang panchang2 = this;
                double num4 = Astronomy.abb(n.CalcDegree(2, x) - n.CalcDegree(1, x), 360.0);
                panchang2.avn = num4;
                z = x;
                Panchang panchang3 = this;
                double num5 = avn / 12.0;
                panchang3.avn = num5;
                Panchang panchang4 = this;
                int num6 = Convert.ToInt32(Math.Floor(avn));
                panchang4.avh = num6;
                if (avn - avh < 0.2)
                {
                    double num7 = n.SunRise(y + 1.0);
                    double num8 = Astronomy.abb(n.CalcDegree(2, num7) - n.CalcDegree(1, num7), 360.0) / 12.0;
                    int num9 = Convert.ToInt32(Math.Floor(num8));
                    if (avh == num9)
                    {
                        avo = 1;
                    }
                }
                else if (avn - avh > 0.8)
                {
                    double num7 = n.SunRise(y - 1.0);
                    double num8 = Astronomy.abb(n.CalcDegree(2, num7) - n.CalcDegree(1, num7), 360.0) / 12.0;
                    int num9 = Convert.ToInt32(Math.Floor(num8));
                    if (avh == num9)
                    {
                        avo = 2;
                    }
                    else
                    {
                        num7 = n.SunRise(y + 1.0);
                        num8 = Astronomy.abb(n.CalcDegree(2, num7) - n.CalcDegree(1, num7), 360.0) / 12.0;
                        num9 = Convert.ToInt32(Math.Floor(num8));
                        if (avh == Astronomy.abb(num9 - 2, 30.0))
                        {
                            avo = 3;
                            z += 0.5;
                            num8 = Astronomy.abb(n.CalcDegree(2, z) - n.CalcDegree(1, z), 360.0);
                        }
                    }
                }

                avn *= 12.0;
                if (GlobalFunction.OptCalanderMode == 6 && avn >= 180.0)
                {
                    avn -= 360.0;
                }

                FindNewMoon(ref x, ref avn);
                i.NumToDateType(x);
                y = Astronomy.abb(avn, 30.0);
                avn = Math.Floor(avn / 30.0);
                if (GlobalFunction.OptCalanderMode == 6 && avh >= 15)
                {
                    y = 360.0;
                    FindNewMoon(ref x, ref y);
                    y = Astronomy.abb(y, 30.0);
                }
                avl = 0;
                if (y < 3.0)
                {
                    double num10 = -360.0;
                    z = x;
                    FindNewMoon(ref x, ref num10);
                    if (Astronomy.abb(num10, 30.0) > 27.0)
                    {
                        avl = 1;
                    }

                    if (GlobalFunction.OptCalanderMode == 6)
                    {
                        x = z;
                        num10 = 360.0;
                        FindNewMoon(ref x, ref num10);
                        if (Astronomy.abb(num10, 30.0) > 27.0)
                        {
                            avl += 3;
                        }
                    }
                }
                else if (y > 27.0)
                {
                    double num10 = 360.0;
                    z = x;
                    FindNewMoon(ref x, ref num10);
                    if (Astronomy.abb(num10, 30.0) < 3.0)
                    {
                        avl = 2;
                    }

                    if (GlobalFunction.OptCalanderMode == 7)
                    {
                        x = z;
                        num10 = -360.0;
                        FindNewMoon(ref x, ref num10);
                        if (Astronomy.abb(num10, 30.0) < 3.0)
                        {
                            avl += 3;
                        }
                    }
                }

                avm = Convert.ToInt32(Math.Floor(avh / 15.0));
                avh = (avh - (avm * 15)) + 1;
                if (GlobalFunction.OptCalanderMode == 6 && avm == 1)
                {
                    avg = (int)avn % 12;
                }
                else
                {
                    avg = ((int)avn + 1) % 12;
                }

                avj = d.Year + 56;
                if (avg > 6 && d.Month > 6)
                {
                    avj++;
                }

                avg++;
                avm++;
                avi = avj - 135;
            }
            catch (Exception)
            {
            }
        }

        private double GetDayStart(double d)
        {
            double x = d + GlobalFunction.ActiveSet.dZone / 360.0 - (GlobalFunction.ActiveSet.TCor / 24.0);
            double n = Math.Floor(x);
            return n - (GlobalFunction.ActiveSet.dZone / 360.0) + (GlobalFunction.ActiveSet.TCor / 24.0);
        }

        private void FindNewMoon(ref double d, ref double e)
        {
            Astronomy astronomy = new Astronomy();
            for (int i = 1; i <= 10; i++)
            {
                d = d - e * 29.53 / 360.0;
                SunDeg = astronomy.CalcDegree(1, d);
                MonDeg = astronomy.CalcDegree(2, d);
                e = MonDeg - SunDeg;
                if (e > 180.0)
                {
                    e = e - 360.0;
                }
                else if (e < -180.0)
                {
                    e = e + 360.0;
                }

                if (Math.Abs(e) < 0.0001)
                {
                    i = 99;
                }
            }

            e = SunDeg;
        }

        /// <summary>
        /// Fill EventDetails in DataTable
        /// </summary>
        /// <param name="StrPanchang"></param>
        /// <param name="languagecode"></param>
        /// <returns>DataTable</returns>
        public DataTable FillSubEvents(string StrPanchang, byte languagecode)
        {
            string commandText;
            DataTable dataTable;
            DataTable dataTable2;
            DataColumn[] columns;
            string text = string.Empty;
            if (FillSubEventFlag)
            {
                return awq;
            }

            awq = new DataTable();
            DataColumnCollection columns2 = awq.Columns;
            columns = new DataColumn[]
            {
                new DataColumn("GroupID", typeof(int)),
                new DataColumn("EventID", typeof(int)),
                new DataColumn("GroupName", typeof(string)),
                new DataColumn("EventName", typeof(string)),
                new DataColumn("EventVal", typeof(double)),
                new DataColumn("EventText", typeof(string)),
                new DataColumn("EventCategory", typeof(int)),
                new DataColumn("SpecialRule", typeof(string)),
                new DataColumn("Place", typeof(string)),
                new DataColumn("AdhikMahRule", typeof(int)),
                new DataColumn("MasikFestivalFlag", typeof(int)),
                new DataColumn("EventTextH", typeof(string))
            };
            columns2.AddRange(columns);
            try
            {
                commandText = "Select Events,SubEvents from Events where Name='" + (StrPanchang ?? string.Empty).Replace("'", "''") + "'";
                dataTable = new DataTable();
                dataTable = DBModule.GetDataTable(commandText, "LeoMaster", true);
                dataTable2 = new DataTable();
                string[] array = null;
                string[] array2 = null;
                string[] array3 = null;
                int num = 0;
                while (num < dataTable.Rows.Count)
                {
                    string text2 = dataTable.Rows[num]["SubEvents"].ToString();
                    array = text2.Split(new char[]
                    {
                        '#'
                    });
                    awn = dataTable.Rows[num]["Events"].ToString();
                    array3 = dataTable.Rows[num]["Events"].ToString().Split(new char[]
                    {
                        ','
                    });
                    int i = 0;
                    while (i < array.Length)
                    {
                        array2 = array[i].Split(new char[]
                        {
                            ','
                        });
                        commandText = "Select EventName from EventMaster where Eventid=" + int.Parse(array3[i]);
                        text = DBModule.GetExecuteScalar(commandText, "LeoMaster", true).ToString();
                        for (int j = 0; j < array2.Length; j++)
                        {
                            commandText = "Select * from EventMaster where Eventid=" + int.Parse(array2[j]) + " order by EventId";
                            dataTable2.Rows.Clear();
                            dataTable2 = DBModule.GetDataTable(commandText, "LeoMaster", true);
                            if (dataTable2.Rows.Count > 0)
                            {
                                DataRow dataRow = awq.NewRow();
                                dataRow["GroupID"] = array3[i];
                                dataRow["EventID"] = dataTable2.Rows[0]["EventID"];
                                dataRow["GroupName"] = text;
                                dataRow["EventName"] = dataTable2.Rows[0]["EventName"];
                                dataRow["EventVal"] = dataTable2.Rows[0]["EventVal"];
                                dataRow["EventText"] = dataTable2.Rows[0]["EventText"];
                                dataRow["EventCategory"] = dataTable2.Rows[0]["EventCategory"];
                                dataRow["SpecialRule"] = dataTable2.Rows[0]["SpecialRule"];
                                dataRow["Place"] = dataTable2.Rows[0]["Place"];
                                dataRow["AdhikMahRule"] = dataTable2.Rows[0]["AdhikMahRule"];
                                dataRow["MasikFestivalFlag"] = dataTable2.Rows[0]["MasikFestivalFlag"];
                                dataRow["EventTextH"] = dataTable2.Rows[0]["EventTextH"];
                                awq.Rows.Add(dataRow);
                                FillSubEventFlag = true;
                            }
                        }

                        i++;
                    }

                    num++;
                }
            }
            catch (Exception)
            {
                FillSubEventFlag = false;
            }

            return awq;
        }

        private byte GetKaranType(byte d)
        {
            int result = 0;
            try
            {
                if (d == 0)
                {
                    result = 10;
                }
                else if (d >= 57)
                {
                    result = d - 50;
                }
                else if (d > 0 && d < 57)
                {
                    result = (d - 1) % 7;
                }
            }
            catch (Exception)
            {
            }

            return (byte)result;
        }

        /// <summary>
        /// Calculate Time Details for current day
        /// </summary>
        public void GetTimeDetails()
        {
            byte b;
            byte b2;
            byte b3;
            byte b4;
            byte b5;
            byte b6;
            Astronomy astronomy;
            try
            {
                b = avr;
                b2 = avs;
                b3 = avp;
                b4 = avt;
                b5 = avu;
                b6 = avv;
                Panchang panchang = this;
                int num = 0;
                panchang.awg = (byte)num;
                Panchang panchang2 = this;
                int num2 = 0;
                panchang2.awe = (byte)num2;
                Panchang panchang3 = this;
                int num3 = 0;
                panchang3.awc = (byte)num3;
                awa = 0;
                awi = 0;
                awk = 0;
                double num4 = awp;
                Astronomy astronomy2 = new Astronomy();
                astronomy = astronomy2;
                double num5 = astronomy.SunRise(awp + 1.5);
                avy = new double[12];
                avz = new double[12];
                awb = new double[12];
                awd = new double[12];
                awf = new double[12];
                awh = new double[12];
                awj = new double[12];
                while (num5 > num4)
                {
                    awo++;
                    if (awo >= DTBinaryFile.Rows.Count)
                    {
                        break;
                    }

                    if (b3 != Convert.ToByte(DTBinaryFile.Rows[awo]["Tithi"]))
                    {
                        awf[awg] = Convert.ToDouble(DTBinaryFile.Rows[awo - 1]["SRDays"]);
                        awg++;
                        b3 = Convert.ToByte(DTBinaryFile.Rows[awo]["Tithi"]);
                    }

                    if (b != Convert.ToByte(DTBinaryFile.Rows[awo]["Yoga"]))
                    {
                        awd[awe] = Convert.ToDouble(DTBinaryFile.Rows[awo - 1]["SRDays"]);
                        awe++;
                        b = Convert.ToByte(DTBinaryFile.Rows[awo]["Yoga"]);
                    }

                    if (b2 != Convert.ToByte(DTBinaryFile.Rows[awo]["Karan"]))
                    {
                        awb[awc] = Convert.ToDouble(DTBinaryFile.Rows[awo - 1]["SRDays"]);
                        awc++;
                        if (GetKaranType(b2) == 6 || GetKaranType(b2) == 5)
                        {
                            awj[awk] = Convert.ToDouble(DTBinaryFile.Rows[awo - 1]["SRDays"]);
                            awk++;
                        }

                        b2 = Convert.ToByte(DTBinaryFile.Rows[awo]["Karan"]);
                    }

                    if (b4 != Convert.ToByte(DTBinaryFile.Rows[awo]["Eclipse"]))
                    {
                        awh[awi] = Convert.ToDouble(DTBinaryFile.Rows[awo - 1]["SRDays"]);
                        awi++;
                        b4 = Convert.ToByte(DTBinaryFile.Rows[awo]["Eclipse"]);
                    }

                    if (b5 != Convert.ToByte(DTBinaryFile.Rows[awo]["SunRasiNx"]))
                    {
                        avy[0] = Convert.ToDouble(DTBinaryFile.Rows[awo - 1]["SRDays"]);
                        b5 = Convert.ToByte(DTBinaryFile.Rows[awo]["SunRasiNx"]);
                    }

                    if (b6 != Convert.ToByte(DTBinaryFile.Rows[awo]["MoonRasiNx"]))
                    {
                        avz[awa] = Convert.ToDouble(DTBinaryFile.Rows[awo - 1]["SRDays"]);
                        awa++;
                        b6 = Convert.ToByte(DTBinaryFile.Rows[awo]["MoonRasiNx"]);
                    }

                    num4 = Convert.ToDouble(DTBinaryFile.Rows[awo]["SRDays"]);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
