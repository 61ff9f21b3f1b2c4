-- English texts of the data service (stubs/DataService.cs makes App_Data/NorlelioEnglish.db from this file).
-- Languages with no database of their own read these. Every text only says which row it is.

-- The language and font code that DBModule reads with each text (DBModule.fillPredictionFontFamily).
create table LanguageFont (Language text, FontCode integer);
insert into LanguageFont values ('English', 2);

create table Numbers (N integer);
with recursive c(n) as (select 0 union all select n + 1 from c where n < 6000) insert into Numbers select n from c;

-- The prediction tables that GetPredictionText reads (DBModule.fillJoinPredictionText, GetWeeklyPrediction),
-- all in one, TableName naming the table of each row: one row per key set that the callers ask for.
-- A row with Sex 0 serves both sexes.
create table Prediction (TableName text, AscNo integer default 0, HouseNo integer default 0, PlanetNo integer default 0, NavamsaNo integer default 0, MDasaNo integer default 0, ADasaNo integer default 0, TrPlanetNo integer default 0, TrHouseNo integer default 0, TrStrength integer default 0, Sex integer default 0, Text text);
insert into Prediction (TableName, AscNo, Text) select 'Num_Redical', N, 'Numerology: radical number of birth day ' || N from Numbers where N between 1 and 31;
insert into Prediction (TableName, AscNo, Text) select 'Num_Name', N, 'Numerology: name number ' || N from Numbers where N between 1 and 255;
insert into Prediction (TableName, AscNo, Text) select 'Num_Bhagyank', N, 'Numerology: destiny number ' || N from Numbers where N between 1 and 33;
insert into Prediction (TableName, AscNo, HouseNo, Text) select 'Num_Lucky', a.N, b.N, 'Numerology: radical number ' || a.N || ' with destiny number ' || b.N from Numbers a, Numbers b where a.N between 1 and 9 and b.N between 1 and 33;
insert into Prediction (TableName, AscNo, HouseNo, Text) select 'Num_NameChange', a.N, b.N, 'Numerology: name numbers ' || a.N || ' and ' || b.N from Numbers a, Numbers b where a.N between 0 and 33 and b.N between 0 and 33;
insert into Prediction (TableName, AscNo, HouseNo, Text) select 'Num_Remedies', a.N, b.N, 'Numerology: remedy ' || b.N || ' for radical number ' || a.N from Numbers a, Numbers b where a.N between 1 and 9 and b.N between 0 and 9;
insert into Prediction (TableName, AscNo, Text) select 'Loshu', N, 'Loshu grid reading ' || N from Numbers where N between 0 and 99;
insert into Prediction (TableName, HouseNo, PlanetNo, Text) select 'Lalkitab', h.N, p.N, 'Lal Kitab: planet ' || p.N || ' in house ' || h.N from Numbers h, Numbers p where h.N between 1 and 12 and p.N between 1 and 9;
insert into Prediction (TableName, HouseNo, PlanetNo, Text) select 'LkVarshRemedies', h.N, p.N, 'Lal Kitab annual remedy: planet ' || p.N || ' in house ' || h.N from Numbers h, Numbers p where h.N between 1 and 12 and p.N between 1 and 9;
insert into Prediction (TableName, AscNo, HouseNo, PlanetNo, Text) select 'LkVarshPred', k.N, h.N, p.N, 'Lal Kitab annual reading: planet ' || p.N || ' in house ' || h.N || case k.N when 1 then ', bad' else ', good' end from Numbers k, Numbers h, Numbers p where k.N between 0 and 1 and h.N between 1 and 12 and p.N between 1 and 9;
insert into Prediction (TableName, HouseNo, PlanetNo, Text) select 'LkVarshPredictSpecial', h.N, p.N, 'Lal Kitab special annual reading: planet ' || p.N || ', house ' || h.N from Numbers h, Numbers p where h.N between 0 and 12 and p.N between 0 and 12;
insert into Prediction (TableName, AscNo, HouseNo, Text) select 'LKDebts', d.N, c.N, 'Lal Kitab debt ' || d.N || ', part ' || c.N from Numbers d, Numbers c where d.N between 0 and 12 and c.N between 0 and 4;

-- Varshphal: AscNo is the sex (0 for the notes), HouseNo the house, TrStrength the nature (0 to 2).
insert into Prediction (TableName, AscNo, HouseNo, TrStrength, Text) select 'Muntha', s.N, h.N, n.N, 'Varshphal: Muntha in house ' || h.N || ', nature ' || n.N || ', sex ' || s.N from Numbers s, Numbers h, Numbers n where s.N between 0 and 2 and h.N between 0 and 12 and n.N between 0 and 2;
insert into Prediction (TableName, AscNo, HouseNo, TrStrength, Text) select t.Name, AscNo, HouseNo, TrStrength, replace(Text, 'Muntha in', t.Said) from Prediction,
    (select 'Munthesh' Name, 'lord of Muntha in' Said union all select 'Varshesh', 'lord of the year in' union all select 'Varsh_Lagnesh', 'lord of the annual ascendant in') t
    where TableName = 'Muntha';
insert into Prediction (TableName, AscNo, HouseNo, Text) select 'Monthly_Prediction', m.N, h.N, 'Varshphal: month ' || m.N || ', house ' || h.N from Numbers m, Numbers h where m.N between 1 and 13 and h.N between 0 and 12;
insert into Prediction (TableName, AscNo, HouseNo, Text) select 'WeeklyPredictionText', s.N, m.N, 'Weekly prediction: sun sign ' || s.N || ', moon sign ' || m.N from Numbers s, Numbers m where s.N between 1 and 12 and m.N between 1 and 12;

-- Yogas (GetYogaNameFromDb, GetDetailsForYoga): numbers as Yogas.AddYoga makes them, group offsets included.
create table YogaName (YogaNo integer, Text text);
insert into YogaName select N, 'Yoga ' || N from Numbers where N between 1 and 6000;
create table YogaDetails (ScrNo integer, YogaNo integer, Details text, Probability text);
insert into YogaDetails select s.N, y.N, 'Details of yoga ' || y.N || ' (screen ' || s.N || ')', 'Probability of yoga ' || y.N from Numbers s, Numbers y where s.N between 0 and 1 and y.N between 1 and 6000;

-- The other readers of DBModule (GetSaptnadiPrediction, GetPlanetOnRasiPrediction, GetPlanetOnNakshatraPrediction, GetNakshatraData).
create table SaptnadiPrediction (Sno integer, SubIndex integer, Text text);
insert into SaptnadiPrediction select a.N, b.N, 'Saptanadi chakra reading ' || a.N || ', part ' || b.N from Numbers a, Numbers b where a.N between 0 and 7 and b.N between 0 and 7;
create table PlanetOnRasiPrediction (PlanetNo integer, RasiNo integer, Text text);
insert into PlanetOnRasiPrediction select p.N, r.N, 'Planet ' || p.N || ' in sign ' || r.N from Numbers p, Numbers r where p.N between 0 and 12 and r.N between 1 and 12;
create table PlanetOnNakshatraPrediction (PlanetNo integer, NakshatraNo integer, Text text);
insert into PlanetOnNakshatraPrediction select p.N, k.N, 'Planet ' || p.N || ' in nakshatra ' || k.N from Numbers p, Numbers k where p.N between 0 and 12 and k.N between 1 and 27;
create table NakshatraData (NakshatraNo integer, Text text);
insert into NakshatraData select N, 'Nakshatra ' || N from Numbers where N between 1 and 27;
