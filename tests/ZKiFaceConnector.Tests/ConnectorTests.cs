/*
 * Drives ZKiFaceConnector against the in-memory terminal it holds in _axCZKEM1: each test builds a
 * connector with NewConnector or Connected, seeds terminal state directly or through the
 * connector, then checks both the connector's return values and what the terminal now holds.
 * Messages raised through ErrorConnectingDevice collect in _errors, and xUnit makes a new instance
 * per test, so tests can assert the exact sequence of messages. A module initializer sets the
 * local time zone before any test runs, so the summer-time tests have a zone that has summer time.
 */
using AccessUtils;
using Axzkemkeeper;
using DeviceConnections;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using Xunit;
using Connector = ZKiFaceConnector.ZKiFaceConnector;

namespace ZKiFaceConnector.Tests
{
    public class ConnectorTests
    {
        /// <summary>
        /// The message the tests expect in _errors whenever the connector refuses a function, as
        /// ConnectCOM and GetNewRecords do.
        /// </summary>
        private const string NotSupported = "Função não suportada por este dispositivo.";

        /// <summary>
        /// Per-test list, since xUnit creates a fresh class instance for each test; tests compare
        /// it whole or by count.
        /// </summary>
        private readonly List<string> _errors = new List<string>();

        // The summer-time rules need a local time zone that has summer time.
        [ModuleInitializer]
        internal static void UseTimeZoneWithSummerTime()
        {
            // .NET reads TZ on Unix; clearing the cache makes TimeZoneInfo.Local take the new
            // value rather than one read before.
            Environment.SetEnvironmentVariable("TZ", "Europe/Lisbon");
            TimeZoneInfo.ClearCachedData();
        }

        /// <summary>
        /// Only the comm password, IP, isAdms and the two summer-time arguments vary between tests;
        /// port 4370 and every other argument stay fixed.
        /// </summary>
        private Connector NewConnector(int password = 0, string ip = "127.0.0.1", bool isAdms = false,
            int addHoursInDaylightSavings = 0, int valueAddInSummerTime = 0)
        {
            var connector = new Connector("1", "iFace", "Entrada", password, ip, 4370, true, 1, true, true, isAdms, null,
                string.Empty, false, false, false, false, 0, false, addHoursInDaylightSavings, 0, valueAddInSummerTime,
                false, false, 0, false);
            connector.ErrorConnectingDevice += (sender, e) => _errors.Add(e.Error);
            return connector;
        }

        /// <summary>
        /// Password 0 matches the terminal's CommKey, which starts at 0, so the connect is expected
        /// to succeed; the assert stops a test early if it does not.
        /// </summary>
        private Connector Connected(int addHoursInDaylightSavings = 0, int valueAddInSummerTime = 0)
        {
            Connector connector = NewConnector(0, "127.0.0.1", false, addHoursInDaylightSavings, valueAddInSummerTime);
            Assert.True(connector.ConnectEthernet());
            return connector;
        }

        private static DataRow[] Rows(DataTable table)
        {
            return table.Rows.Cast<DataRow>().ToArray();
        }

        /// <summary>
        /// Ana (id 1, privilege 3, card 1001) and Rui (id 2, privilege 0, empty password, card
        /// 1002, longer overload). Later counts rest on this pair, e.g. status 1 gives 1 because
        /// only Ana has a nonzero privilege.
        /// </summary>
        private static void AddTwoUsers(Connector connector)
        {
            Assert.True(connector.SetUserInfo(1, "Ana", "111", 3, true, "1001", null, null));
            Assert.True(connector.SetUserInfo(2, "Rui", "", 0, true, "1002", true, "1", null, null));
        }

        [Fact]
        public void ConnectWithCommPasswordDrainsTheBufferAndDisconnects()
        {
            // Both sides use 1234, and a punch waits in the real-time queue before the connect.
            Connector connector = NewConnector(1234);
            connector._axCZKEM1.CommKey = 1234;
            connector._axCZKEM1.Punch("1", 1, 0, DateTime.Now, 0);

            Assert.True(connector.ConnectEthernet());
            Assert.True(connector.Connected);
            // Connecting is expected to empty the real-time queue while the stored log keeps its
            // one record, so stored attendance is not lost.
            Assert.Empty(connector._axCZKEM1.RealTimeLog);
            Assert.Single(connector._axCZKEM1.Log);
            Assert.True(connector.CheckConnection());

            Assert.True(connector.Disconnect());
            Assert.False(connector.Connected);
            Assert.False(connector.CheckConnection());
        }

        [Fact]
        public void ConnectCOMIsNotOffered()
        {
            // Refused with false and exactly one NotSupported message.
            Assert.False(NewConnector().ConnectCOM());
            Assert.Equal(new[] { NotSupported }, _errors);
        }

        [Fact]
        public void TerminalControlReachesTheTerminal()
        {
            Connector connector = Connected();
            var terminal = connector._axCZKEM1;

            Assert.True(connector.EnableDevice(false));
            Assert.False(terminal.Enabled);
            Assert.True(connector.WriteToLCD(1, 2, "Bom dia"));
            Assert.Equal("Bom dia", terminal.Lcd[(1, 2)]);
            Assert.True(connector.ClearLCD());
            Assert.Empty(terminal.Lcd);
            Assert.True(connector.UnlockDoor(5, 1));
            Assert.Equal(5, terminal.DoorUnlockDelay);
            Assert.True(connector.StartEnroll(7, 3));
            Assert.Equal(("7", 3), terminal.Enrolling);
            Assert.True(connector.CancelOperation());
            Assert.Null(terminal.Enrolling);
            Assert.True(connector.StartIdentifyMode());
            Assert.True(connector.Beep(100));
            Assert.True(connector.PlaySound(2));
            Assert.True(connector.RefreshData());

            // Restart leaves the terminal disconnected and the connector does not reconnect, so
            // the next call, Beep, fails.
            Assert.True(connector.Restart());
            Assert.False(terminal.IsConnected);
            Assert.False(connector.Beep(100));
        }

        [Fact]
        public void TerminalInformationComesFromTheTerminal()
        {
            Connector connector = Connected();
            connector._axCZKEM1.DeviceInfo[2] = 1;
            connector._axCZKEM1.FirmwareVersion = "Ver 6.60";
            connector._axCZKEM1.ProductCode = "iFace302";
            AddTwoUsers(connector);

            Assert.Equal(1, connector.GetDeviceInfo(2));
            // Index 99 was never put into DeviceInfo, so the terminal's false surfaces as -1.
            Assert.Equal(-1, connector.GetDeviceInfo(99));
            Assert.Equal(2, connector.GetDeviceStatus(2));
            Assert.Equal(1, connector.GetDeviceStatus(1));
            Assert.Equal("Ver 6.60", connector.FirmwareVersion());
            Assert.Equal("iFace302", connector.ProductCode());
        }

        [Fact]
        public void SetDeviceTimeAddsTheTimeZoneAndSummerTime()
        {
            // Passes valueAddInSummerTime 1 and no summer-time hours.
            Connector connector = Connected(0, 1);

            Assert.True(connector.SetDeviceTime(2));

            // Worked case: SetDeviceTime(2) adds 2 hours to now, plus the summer-time value 1
            // while Lisbon is on summer time, so 3 in summer and 2 in winter. The window allows
            // for seconds dropped in building the clock and for slow runs.
            DateTime expected = DateTime.Now.AddHours(TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.Now) ? 3 : 2);
            Assert.InRange(connector._axCZKEM1.Clock, expected.AddSeconds(-5), expected.AddSeconds(1));
        }

        [Fact]
        public void ClearingEmptiesWhatItNames()
        {
            Connector connector = Connected();
            var terminal = connector._axCZKEM1;
            AddTwoUsers(connector);
            var monday = new DateTime(2026, 1, 12, 8, 0, 0);
            terminal.Punch("1", 1, 0, monday, 0);
            terminal.Punch("1", 1, 0, monday.AddDays(1), 0);

            Assert.True(connector.ClearAdministrators());
            Assert.All(terminal.Users.Values, user => Assert.Equal(0, user.Privilege));
            // Dates on: the range runs from Monday 00:00:00 to 23:59:59, so Monday 08:00 goes and
            // Tuesday 08:00 stays.
            Assert.True(connector.ClearLog(true, monday.Date, monday.Date.AddDays(1).AddSeconds(-1)));
            Assert.Equal(new[] { monday.AddDays(1) }, terminal.Log.Select(r => r.Time));
            // Dates off: the arguments are ignored and the whole log is cleared, while the two
            // users remain until ClearAllData.
            Assert.True(connector.ClearLog(false, DateTime.Now, DateTime.Now));
            Assert.Empty(terminal.Log);
            Assert.Equal(2, terminal.Users.Count);
            Assert.True(connector.ClearAllData());
            Assert.Empty(terminal.Users);
        }

        [Fact]
        public void UsersAreStoredWithTheirCardsAndReadBack()
        {
            Connector connector = Connected();
            AddTwoUsers(connector);

            DataRow ana = Rows(connector.GetUserInfo(1)).Single();
            // The first six columns hold the id as a string, then name, password, privilege,
            // enabled and the card read back from the card register.
            Assert.Equal(new object[] { "1", "Ana", "111", 3, true, "1001" }, ana.ItemArray.Take(6));
            Assert.Equal(new[] { "1001", "1002" }, Rows(connector.GetAllUserInfo()).Select(r => r["CardNumber"]));
            Assert.Equal(new[] { "Ana", "Rui" }, Rows(connector.GetAllUserInfo(true, true, false)).Select(r => r["Name"]));
            // An unknown id gives an empty table, not null; null is kept for a connector without
            // the SDK object.
            Assert.Empty(Rows(connector.GetUserInfo(3)));

            Assert.True(connector.EnableUser(2, false));
            Assert.False(connector._axCZKEM1.Users["2"].Enabled);
            connector.SetCardNumber(0, 5555);
            Assert.Equal("5555", connector._axCZKEM1.CardRegister);
            // 3000000000 is above int.MaxValue 2147483647; it reaches the terminal as a negative
            // int, and the terminal's uint conversion gives back "3000000000", so the bits pass
            // through unchanged.
            connector.SetCardNumber(0, 3000000000);
            Assert.Equal("3000000000", connector._axCZKEM1.CardRegister);
        }

        [Fact]
        public void TemplatesAreStoredAndReadBack()
        {
            Connector connector = Connected();
            AddTwoUsers(connector);

            // Fingers 0, 1 and 9 for Ana, finger 6 for Rui and one face for Ana, across the
            // overloads with and without the byte array.
            Assert.True(connector.SetEnrollData(1, 0, 0, "AAAA", 0));
            Assert.True(connector.SetEnrollData(1, 1, 0, "BBBBBB", 0, new byte[0]));
            Assert.True(connector.SetEnrollData(2, 6, 0, "CC", 0, new byte[0], 10));
            Assert.True(connector.SetFace(1, 1, 0, "FACE", 4));
            Assert.True(connector.SetEnrollData(1, 9, 0, "DDD", 0));

            DataRow ana = Rows(connector.GetUserInfo(1)).Single();
            // Each finger row starts with index, template and template length: 4, 6 and 3
            // characters here, in index order.
            Assert.Equal(new object[] { 0, "AAAA", 4, 1, "BBBBBB", 6, 9, "DDD", 3 },
                Rows((DataTable)ana["Fingers"]).SelectMany(r => r.ItemArray.Take(3)));
            // The face row is expected with index 50, not the 1 passed to SetFace, and length 4.
            Assert.Equal(new object[] { 50, "FACE", 4 }, Rows((DataTable)ana["Faces"]).Single().ItemArray.Take(3));
            // Rui's finger 6 comes back as flag 1, template "CC" and length 2.
            Assert.Equal(new object[] { 1, "CC", 2 }, Rows(connector.GetEnrollDataStr(2, 1, 6)).Single().ItemArray);

            DataRow[] all = Rows(connector.GetAllUserInfo());
            // Ana has three fingers and Rui one; without templates both tables are still present
            // but empty.
            Assert.Equal(new[] { 3, 1 }, all.Select(r => ((DataTable)r["Fingers"]).Rows.Count));
            Assert.Single(Rows((DataTable)all[0]["Faces"]));
            DataRow[] withoutTemplates = Rows(connector.GetAllUserInfo(false, false, false));
            Assert.All(withoutTemplates, r => Assert.Empty(Rows((DataTable)r["Fingers"])));
            Assert.All(withoutTemplates, r => Assert.Empty(Rows((DataTable)r["Faces"])));
        }

        [Fact]
        public void AttendanceIsReadFromTheLog()
        {
            Connector connector = Connected();
            var first = new DateTime(2026, 1, 12, 8, 0, 0);
            // Punch stores each record in the log and also queues it for real time, so both
            // records are in each.
            connector._axCZKEM1.Punch("1", 1, 0, first, 3);
            connector._axCZKEM1.Punch("2", 15, 1, first.AddHours(9), 0);

            // With the flag off, the range is ignored: a range of one instant still returns both
            // records.
            DataRow[] log = Rows(connector.GetGeneralLogData(false, first, first));
            // The full row is id, verify mode, in/out mode, work code, time, then "-1" and -1 in
            // the two trailing columns.
            Assert.Equal(new object[] { "1", 1, 0, 3, first, "-1", -1 }, log[0].ItemArray);
            Assert.Equal(new object[] { "2", 15, 1, 0, first.AddHours(9) }, log[1].ItemArray.Take(5));
            // The device is expected to be enabled again after the read.
            Assert.True(connector._axCZKEM1.Enabled);
            Assert.Equal(new object[] { first },
                Rows(connector.GetGeneralLogData(true, first, first.AddHours(1))).Select(r => r["RecordTime"]));

            // Returns both queued records and still raises NotSupported once, the only message in
            // this test.
            Assert.Equal(2, Rows(connector.GetNewRecords()).Length);
            Assert.Equal(new[] { NotSupported }, _errors);

            // Empties the real-time queue, which still holds both punches.
            Assert.True(connector.ReleaseMovimentsOnBuffer());
            Assert.Empty(connector._axCZKEM1.RealTimeLog);
        }

        [Fact]
        public void AccessSchedulesMapToTheTerminalTimeZones()
        {
            Connector connector = Connected();
            AddTwoUsers(connector);
            var monday = new DayScheduleBlock();
            monday.Periods.Add((new DateTime(1, 1, 1, 8, 0, 0), new DateTime(1, 1, 1, 12, 30, 0)));
            monday.Periods.Add((new DateTime(1, 1, 1, 14, 0, 0), new DateTime(1, 1, 1, 18, 0, 0)));
            var friday = new DayScheduleBlock();
            friday.Periods.Add((new DateTime(1, 1, 1, 9, 15, 0), new DateTime(1, 1, 1, 17, 45, 0)));
            var week = new Hashtable { { DayOfWeek.Monday, monday }, { DayOfWeek.Friday, friday } };

            // Worked mapping: schedule k fills terminal zones 3k-2 to 3k, one per period, so
            // schedule 2 gives 4, 5 and 6 (SetUserTZ below confirms 1 to 1,2,3 and 3 to 7,8,9).
            Assert.True(connector.SetTZInfo(2, week));
            var timeZones = connector._axCZKEM1.TimeZones;
            // Each zone is 7 days of 8 digits, 56 in all, Sunday first: zone 4 (period 1) has
            // Monday 08:00-12:30 second and Friday 09:15-17:45 sixth, and zeros elsewhere.
            Assert.Equal("00000000" + "08001230" + new string('0', 24) + "09151745" + "00000000", timeZones[4]);
            // Zone 5 (period 2) holds only Monday's 14:00-18:00; zone 6 is all zeros since no day
            // has a third period, yet it is still written.
            Assert.Equal("00000000" + "14001800" + new string('0', 40), timeZones[5]);
            Assert.Equal(new string('0', 56), timeZones[6]);
            Assert.Equal(3, timeZones.Count);

            Assert.True(connector.SetUserTZ(1, new ArrayList { 1, 3 }));
            Assert.Equal("1:2:3:7:8:9", connector._axCZKEM1.Users["1"].TimeZones);
            // User 9 does not exist, so the terminal's false comes back.
            Assert.False(connector.SetUserTZ(9, new ArrayList { 1 }));
            Assert.True(connector.SetGroupTZ(4, new ArrayList { 2 }));
            // Group 4 takes schedule 2, that is zones 4, 5 and 6.
            Assert.Equal(new[] { 4, 5, 6 }, connector._axCZKEM1.GroupTimeZones[4]);
            Assert.True(connector.SetUserGroup(2, "4", 4));
            Assert.Equal(4, connector._axCZKEM1.Users["2"].Group);
            Assert.True(connector.Disconnect());
            // Once disconnected, writing the zones fails.
            Assert.False(connector.SetTZInfo(2, week));
        }

        [Fact]
        public void WorkCodesAreSetReadAndDeleted()
        {
            Connector connector = Connected();

            // Success gives "ok" and failure an empty string, not a bool.
            Assert.Equal("ok", connector.setWorkCode("1", "Reunião"));
            Assert.Equal("ok", connector.setWorkCode("2", "Almoço"));
            Assert.Equal("Almoço", connector.getWorkCode("2"));
            Assert.Equal("ok", connector.deleteWorkCode("1"));
            Assert.Equal("", connector.getWorkCode("1"));
            // Deleting id 1 a second time fails, since it is already gone.
            Assert.Equal("", connector.deleteWorkCode("1"));
            // -1 is expected to clear every code: code 2 goes too.
            Assert.Equal("ok", connector.deleteWorkCode("-1"));
            Assert.Empty(connector._axCZKEM1.WorkCodes);
        }

        [Fact]
        public void LiveEventsAreRaisedByTheHandlers()
        {
            // Never connected: the handlers are called directly, as the hosting window would call
            // them.
            Connector connector = NewConnector();
            var raised = new List<object>();
            connector.UserVerify += (sender, e) => raised.Add(e);
            connector.UserNotVerify += (sender, e) => raised.Add(e);
            connector.FingerOnDevice += (sender, e) => raised.Add(e);
            connector.RFIDCardVerify += (sender, e) => raised.Add(e);
            connector.ConnectedDevice += (sender, id) => raised.Add("connected " + id);
            connector.DisconnectedDevice += (sender, id) => raised.Add("disconnected " + id);

            // The OnConnected handler alone sets Connected and raises ConnectedDevice with the
            // connector's id "1".
            connector.CtrlBioComm_OnConnected(this, EventArgs.Empty);
            Assert.True(connector.Connected);
            connector.CtrlBioComm_OnAttTransactionEx(this,
                new _IZKEMEvents_OnAttTransactionExEvent("7", 1, 15, 2026, 12, 1, 8, 30, 5, 3));
            connector.CtrlBioComm_OnVerify(this, new _IZKEMEvents_OnVerifyEvent(7));
            // Of the two OnVerify calls only -1 raises anything (UserNotVerify); OnVerify(7)
            // raises nothing, since the count below is 6 and the verify event comes from
            // OnAttTransactionEx.
            connector.CtrlBioComm_OnVerify(this, new _IZKEMEvents_OnVerifyEvent(-1));
            connector.CtrlBioComm_OnFingerFeature(this, new _IZKEMEvents_OnFingerFeatureEvent(80));
            connector.CtrlBioComm_OnHIDNum(this, new _IZKEMEvents_OnHIDNumEvent(123456));
            connector.CtrlBioComm_OnDisConnected(this, EventArgs.Empty);
            Assert.False(connector.Connected);

            Assert.Equal(6, raised.Count);
            Assert.Equal("connected 1", raised[0]);
            var verify = (DeviceConnVerifyEventArgs)raised[1];
            // OnAttTransactionEx becomes the verify event: id 7 as int, method 15, state 1, work
            // code as string "3", the date built from the six fields, and device id "1".
            Assert.Equal((7, 15, 1, "3", new DateTime(2026, 12, 1, 8, 30, 5), "1"),
                (verify.UserId, verify.VerifyMethod, verify.AttState, verify.WorkCode, verify.Date, verify.IdDevice));
            Assert.IsType<DeviceConnNotVerifyEventArgs>(raised[2]);
            Assert.Equal(80, ((FingerEventArgs)raised[3]).Score);
            Assert.Equal(123456u, ((RFIDCardVerifyEventArgs)raised[4]).CardNumber);
            Assert.Equal("disconnected 1", raised[5]);
            // The card arrives as a negative int and is expected back as uint 3000000000, the same
            // bits.
            connector.CtrlBioComm_OnHIDNum(this, new _IZKEMEvents_OnHIDNumEvent(unchecked((int)3000000000)));
            Assert.Equal(3000000000u, ((RFIDCardVerifyEventArgs)raised[6]).CardNumber);
        }

        [Fact]
        public void FunctionsTheTerminalLacksReturnWhatTheyAreWrittenTo()
        {
            Connector connector = Connected();

            // Each of these four calls returns its fixed value, and together the four leave
            // exactly the four messages asserted below, in order.
            Assert.Equal(string.Empty, connector.ReadFingerPrint());
            Assert.True(connector.SetAccessPeriodOfTime(DateTime.Now, DateTime.Now, DateTime.Now, DateTime.Now,
                DateTime.Now, DateTime.Now));
            Assert.False(connector.RemoveIDFromHashTable("1"));
            Assert.Null(connector.StartEnrollWithReturn(1, 0));
            Assert.Equal(new[] { "Sem erro.", "Ligação parcial ao dispositivo.", NotSupported, NotSupported }, _errors);

            // These three return true and raise nothing: the count stays 4.
            Assert.True(connector.StartRealTimeReads());
            Assert.True(connector.StopRealTimeReads());
            Assert.True(connector.SwitchRelay("1", 1, true));
            Assert.Equal(4, _errors.Count);
        }

        [Theory]
        [InlineData(0, "Impressão digital adicionada com sucesso!")]
        [InlineData(4, "Impressões digitais incoerentes!")]
        [InlineData(5, "Impressão digital repetida!")]
        [InlineData(6, "Operação cancelada no dispositivo.")]
        [InlineData(3, "Impossível identificar resultado -- ")]
        public void EnrollResultTextFollowsTheActionResult(int actionResult, string text)
        {
            Connector connector = NewConnector();
            EnrollFingerEventArgs enrolled = null;
            connector.EnrollFingerDevice += (sender, e) => enrolled = e;

            // Number, finger and template length pass through unchanged.
            connector.CtrlBioComm_OnEnrollFinger(this, new _IZKEMEvents_OnEnrollFingerEvent(7, 2, actionResult, 512));

            Assert.Equal((7, 2, 512, actionResult, text),
                (enrolled.EnrollNumber, enrolled.FingerIndex, enrolled.TemplateLength, enrolled.ActionResult, enrolled.Result));
        }

        [Fact]
        public void SummerTimeHoursAreAddedOnlyToSummerRecords()
        {
            // One summer-time hour, no summer-time value.
            Connector connector = Connected(1);
            var summer = new DateTime(2026, 7, 15, 10, 0, 0);
            var winter = new DateTime(2026, 1, 15, 10, 0, 0);
            // Guards the premise: without a local zone in summer time in July, the expected hour
            // would not be added.
            Assert.True(TimeZoneInfo.Local.IsDaylightSavingTime(summer));
            connector._axCZKEM1.Punch("1", 1, 0, summer, 0);
            connector._axCZKEM1.Punch("1", 1, 1, winter, 0);

            // The flag is off, so both records come back: 15 July 10:00 becomes 11:00, and 15
            // January stays 10:00.
            Assert.Equal(new object[] { summer.AddHours(1), winter },
                Rows(connector.GetGeneralLogData(false, winter, summer)).Select(r => r["RecordTime"]));
        }

        [Fact]
        public void DeleteEnrollDataRemovesAFingerAllFingersOrTheUser()
        {
            Connector connector = Connected();
            AddTwoUsers(connector);
            var users = connector._axCZKEM1.Users;
            foreach (int finger in new[] { 0, 1, 2 })
            {
                Assert.True(connector.SetEnrollData(1, finger, 0, "AAAA", 0));
            }
            Assert.True(connector.SetEnrollData(2, 0, 0, "BBBB", 0));

            // Removes only finger 1, leaving 0 and 2; repeating it fails since the finger is gone.
            Assert.True(connector.DeleteEnrollData(1, 1));
            Assert.Equal(new[] { 0, 2 }, users["1"].Fingers.Keys);
            Assert.False(connector.DeleteEnrollData(1, 1));
            // 11 clears every finger of user 1, and 12 removes user 2 entirely.
            Assert.True(connector.DeleteEnrollData(1, 11));
            Assert.Empty(users["1"].Fingers);
            Assert.True(connector.DeleteEnrollData(2, 12));
            Assert.False(users.ContainsKey("2"));
            Assert.False(connector.DeleteEnrollData(9, 12));
            // These failures return false without raising any message.
            Assert.Empty(_errors);
        }

        [Fact]
        public void ConnectFailsWithoutExceptionOnAWrongCommPasswordOrAddress()
        {
            // Passwords 4321 and 1234 differ, so the terminal refuses.
            Connector wrongPassword = NewConnector(4321);
            wrongPassword._axCZKEM1.CommKey = 1234;
            Assert.False(wrongPassword.ConnectEthernet());
            Assert.False(wrongPassword.Connected);

            // An address that does not parse fails the same way: false, no exception and no
            // message.
            Assert.False(NewConnector(0, "terminal sem endereço").ConnectEthernet());
            Assert.Empty(_errors);
        }

        [Fact]
        public void AnEmptyTemplateIsNotStored()
        {
            Connector connector = Connected();
            AddTwoUsers(connector);

            // Both an empty and a null template are refused before reaching the terminal, so user
            // 1 keeps no fingers.
            Assert.False(connector.SetEnrollData(1, 0, 0, "", 0));
            Assert.False(connector.SetEnrollData(1, 0, 0, null, 0, new byte[0]));
            Assert.Empty(connector._axCZKEM1.Users["1"].Fingers);
        }

        [Fact]
        public void WithoutTheSdkObjectCallsFailAndRaiseTheirError()
        {
            // With isAdms true the test expects the connector to have no SDK object to call.
            Connector connector = NewConnector(0, "127.0.0.1", true);

            // The first six calls with a message leave it in _errors, in this order.
            Assert.False(connector.CheckConnection());
            Assert.False(connector.ConnectEthernet());
            Assert.False(connector.SetUserInfo(1, "Ana", "", 0, true, "1001", null, null));
            Assert.Null(connector.GetUserInfo(1));
            Assert.Equal(-1, connector.GetDeviceStatus(2));
            Assert.Equal(string.Empty, connector.FirmwareVersion());
            Assert.False(connector.UnlockDoor(5, 1));
            Assert.Equal("", connector.getWorkCode("1"));

            Assert.Equal(new[] { "Sem erro.", "Erro ao enviar o utilizador.", "Erro ao ler o utilizador.",
                "Erro ao ler o estado do dispositivo.", "Erro ao ler a versão do firmware.", "Erro ao abrir a porta." },
                _errors);
            // getWorkCode's message is read back through GetStringFromLastError rather than
            // compared in _errors.
            Assert.Equal("Erro ao ler o código de trabalho.", connector.GetStringFromLastError());

            // Log and all-user reads return null here and append their own two messages after the
            // first six.
            Assert.Null(connector.GetGeneralLogData(false, DateTime.Now, DateTime.Now));
            Assert.Null(connector.GetAllUserInfo());
            Assert.Equal(new[] { "Erro ao ler os registos de movimentos.", "Erro ao ler os utilizadores." }, _errors.Skip(6));
        }
    }
}
