-- Master database of the data service (DBModule's "LeoMaster"/"NorlelioMaster"); stubs/DataService.cs makes
-- App_Data/NorlelioMaster.db from this file and then computes the columns and rows marked "computed" from
-- the ephemeris (stubs/Ephemeris.cs). Texts only say which row they are.

-- Ayanamsas for GetDBAyanamsaValue, in the order of their indexes (GlobalFunction.OptAyanamsaIndex; 0 is the
-- built-in Lahiri). SidMode is the Swiss Ephemeris sidereal mode; none means tropical (no ayanamsa).
-- Computed: EpochDate (dd/mm/yyyy), Value (degrees at its start) and DayChange (degrees per day).
create table Ayanamsa (AyanamsaIndex integer, Code text, Name text, SidMode integer, EpochDate text, Value real, DayChange real);
insert into Ayanamsa (AyanamsaIndex, Code, Name, SidMode) values
    (0, 'L', 'Lahiri', 1),
    (1, 'R', 'Raman', 3),
    (2, 'K', 'Krishnamurti', 5),
    (3, 'F', 'Fagan/Bradley', 0),
    (4, 'Y', 'Yukteshwar', 7),
    (5, 'Z', 'Tropical', null);

-- Span of the transit tables, and so of the days that the festival and calendar methods serve. Computed:
-- StartDate and EndDate, the day numbers of 1 January of StartYear and of EndYear + 1.
create table TransitHeader (StartYear integer, EndYear integer, StartDate real, EndDate real);
insert into TransitHeader (StartYear, EndYear) values (2000, 2035);

-- Computed: the transit master records of type 1 over that span, as AccessingBinaryFile makes them: each the
-- state of the Sun's and the Moon's rasi-nakshatra segment, karan, yoga, lunar month, eclipse and samsarpa
-- ("sun, moon, karan, yoga, month, eclipse, samsarpa") up to the day number Date at which it ends.
-- Read by Panchang.YearlyFestivals (and MuhurtaProcess.TransitPeriods).
create table TransitMasterRec1_2000 (Sno integer, Date real, Value text);

-- Planet masses (in Earth masses) for Astrology.CallForceCalc; with SelectFlag 0 it keeps its own.
create table MassOfPlanets (SelectFlag integer, Sun real, Mon real, Mar real, Mer real, Jup real, Ven real, Sat real);
insert into MassOfPlanets values (0, 332950, 0.0123, 0.11, 0.06, 317.8, 0.82, 95.2);

-- Festival and event definitions (Panchang.FestivalSearch, .JainFestivals, .SolarLunarMonths, .FestivalWise, .LunarToGregorian, .MuslimMonths, PanchangM). EventCategory picks the rule:
-- 1 a fixed date, EventVal month * 100 + day; 2 a tithi, EventVal lunar month (1 Chaitra) * 100 + tithi (1 to 30),
-- on the day whose sunrise the tithi holds; 5 a weekday, EventVal month * 100 + day from which the first tithi
-- SpecialRule field 1 is found, the event falling on weekday field 2 (0 Sunday) of that week; 6 the Sun's entry
-- into sign EventVal (1 Mesha), on the first day whose sunrise follows it; 7 a Hijri date, EventVal Hijri month *
-- 100 + day; 9 the Moon in Rohini, each month. SpecialRule field 0 names the part of the day that decides (SR
-- sunrise, SS sunset, Mid midnight, ...; category 9 needs one). A Place, 'name*#*country*#*latitude*#*longitude*#*zone',
-- computes the event there. Events groups them: Events lists the group rows of EventMaster, SubEvents their events,
-- one comma list per group, '#' between groups.
create table EventMaster (EventID integer, EventName text, EventVal real, EventText text, EventCategory integer, SpecialRule text, Place text, AdhikMahRule integer, MasikFestivalFlag integer, EventTextH text);
insert into EventMaster values
    (1, 'Events on fixed dates', 0, 'Events on fixed dates', 0, '', '', 0, 0, 'Hindi text: events on fixed dates'),
    (2, 'Events on lunar dates', 0, 'Events on lunar dates', 0, '', '', 0, 0, 'Hindi text: events on lunar dates'),
    (101, 'Event on 14 January', 114, 'Event on 14 January', 1, '', '', 0, 0, 'Hindi text: event on 14 January'),
    (102, 'Event on 15 August', 815, 'Event on 15 August', 1, '', '', 0, 0, 'Hindi text: event on 15 August'),
    (201, 'Event on tithi 9 of lunar month 1', 109, 'Event on tithi 9 of lunar month 1', 2, '', '', 0, 0, 'Hindi text: event on tithi 9 of lunar month 1'),
    (202, 'Event on tithi 30 of lunar month 8', 830, 'Event on tithi 30 of lunar month 8', 2, '', '', 0, 0, 'Hindi text: event on tithi 30 of lunar month 8'),
    (203, 'Event on tithi 29 of lunar month 11 at midnight', 1129, 'Event on tithi 29 of lunar month 11 at midnight', 2, 'Mid', '', 0, 0, 'Hindi text: event on tithi 29 of lunar month 11 at midnight'),
    (3, 'Events on solar ingresses', 0, 'Events on solar ingresses', 0, '', '', 0, 0, 'Hindi text: events on solar ingresses'),
    (301, 'Event on the Sun''s entry into sign 10', 10, 'Event on the Sun''s entry into sign 10', 6, '', '', 0, 0, 'Hindi text: event on the Sun''s entry into sign 10'),
    (302, 'Event on the Sun''s entry into sign 1', 1, 'Event on the Sun''s entry into sign 1', 6, '', '', 0, 0, 'Hindi text: event on the Sun''s entry into sign 1'),
    (4, 'Events on weekdays', 0, 'Events on weekdays', 0, '', '', 0, 0, 'Hindi text: events on weekdays'),
    (401, 'Event on the Monday of the week of the first tithi 8 from 1 July', 701, 'Event on the Monday of the week of the first tithi 8 from 1 July', 5, 'SR,8,1,0', '', 0, 0, 'Hindi text: event on the Monday of the week of the first tithi 8 from 1 July'),
    (402, 'Event on the Sunday of the week of the first tithi 14 from 1 October', 1001, 'Event on the Sunday of the week of the first tithi 14 from 1 October', 5, 'SR,14,0,0', '', 0, 0, 'Hindi text: event on the Sunday of the week of the first tithi 14 from 1 October'),
    (5, 'Events on nakshatras', 0, 'Events on nakshatras', 0, '', '', 0, 0, 'Hindi text: events on nakshatras'),
    (501, 'Event on the day whose sunset has the Moon in Rohini', 4, 'Event on the day whose sunset has the Moon in Rohini', 9, 'SS', '', 0, 0, 'Hindi text: event on the day whose sunset has the Moon in Rohini'),
    (6, 'Hijri months', 0, 'Hijri months', 0, '', '', 0, 0, 'Hindi text: Hijri months'),
    (601, 'Event on day 1 of Hijri month 1', 101, 'Event on day 1 of Hijri month 1', 7, '', '', 0, 0, 'Hindi text: event on day 1 of Hijri month 1'),
    (7, 'Events at Tokyo', 0, 'Events at Tokyo', 0, '', '', 0, 0, 'Hindi text: events at Tokyo'),
    (701, 'Event on day 1 of Hijri month 1 at Tokyo', 101, 'Event on day 1 of Hijri month 1 at Tokyo', 7, '', 'Tokyo*#*Japan*#*35:41:00N*#*139:41:00E*#*135:00:00E', 0, 0, 'Hindi text: event on day 1 of Hijri month 1 at Tokyo'),
    (702, 'Event on the Sun''s entry into sign 1 at Tokyo', 1, 'Event on the Sun''s entry into sign 1 at Tokyo', 6, '', 'Tokyo*#*Japan*#*35:41:00N*#*139:41:00E*#*135:00:00E', 0, 0, 'Hindi text: event on the Sun''s entry into sign 1 at Tokyo'),
    (1001, 'Tithi', 0, 'Tithi <V1> till <T1><,>Tithi <V1> till <T1>, then <V2> till <T2>', 0, '', '', 0, 0, 'Hindi text: tithi <V1> till <T1><,>tithi <V1> till <T1>, then <V2> till <T2>'),
    (1002, 'Samvatsar', 0, 'Samvatsar <V1> till <T1><,>Samvatsar <V1> till <T1>, then <V2> till <T2><,>Samvatsar <V1> till <T1>, <V2> till <T2>, then <V3> till <T3>', 0, '', '', 0, 0, 'Hindi text: samvatsar <V1> till <T1><,>samvatsar <V1> till <T1>, then <V2> till <T2><,>samvatsar <V1> till <T1>, <V2> till <T2>, then <V3> till <T3>'),
    (1003, 'Nakshatra', 0, 'Nakshatra <V1> till <T1><,>Nakshatra <V1> till <T1>, then <V2> till <T2>', 0, '', '', 0, 0, 'Hindi text: nakshatra <V1> till <T1><,>nakshatra <V1> till <T1>, then <V2> till <T2>');
create table Events (Name text, Events text, SubEvents text);
insert into Events values ('Festivals', '1,2,3,4,5', '101,102#201,202,203#301,302#401,402#501'), ('Muslim calendar', '6', '601'), ('Events at Tokyo', '7', '701,702');

-- Glyph codes of the English font (code 2) for GlobalFunction.FontTable and DBModule.GetCompressedBytes: each Find
-- text is stored as its two-character Replace code.
create table FindRepCompress (Find text, Replace text, Length integer);
insert into FindRepCompress values
    ('planet ', char(14, 32), 7),
    ('house ', char(14, 33), 6),
    ('the ', char(14, 34), 4);
