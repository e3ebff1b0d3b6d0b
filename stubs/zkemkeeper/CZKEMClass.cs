// STAND-IN, not ZKTeco's code: zkemkeeper is a Windows COM SDK that no package registry serves, and the
// terminal it talks to is a device. This class is an in-memory iFace terminal behind the members of
// zkemkeeper.CZKEMClass that ZKiFaceConnector calls, written from those calls. Its state is public so that
// a caller can see what the terminal holds, and Punch stands for a person punching at the terminal.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;

namespace zkemkeeper
{
    public class TerminalUser
    {
        public string Name;
        public string Password;
        public int Privilege;
        public bool Enabled;
        public string CardNumber;
        public int Group;
        public string TimeZones;
        public Dictionary<int, (int Flag, string Template)> Fingers = new Dictionary<int, (int Flag, string Template)>();
        public Dictionary<int, (string Template, int Length)> Faces = new Dictionary<int, (string Template, int Length)>();
    }

    public record AttendanceRecord(string EnrollNumber, int VerifyMode, int InOutMode, DateTime Time, int WorkCode);

    public class CZKEMClass
    {
        public int CommKey;
        public bool IsConnected;
        public bool Enabled = true;
        public Dictionary<string, TerminalUser> Users = new Dictionary<string, TerminalUser>();
        public List<AttendanceRecord> Log = new List<AttendanceRecord>();
        public Queue<AttendanceRecord> RealTimeLog = new Queue<AttendanceRecord>();
        public Dictionary<int, string> WorkCodes = new Dictionary<int, string>();
        public Dictionary<int, string> TimeZones = new Dictionary<int, string>();
        public Dictionary<int, int[]> GroupTimeZones = new Dictionary<int, int[]>();
        public Dictionary<int, int> DeviceInfo = new Dictionary<int, int>();
        public Dictionary<(int Row, int Column), string> Lcd = new Dictionary<(int Row, int Column), string>();
        public DateTime Clock = DateTime.Now;
        public int DoorUnlockDelay;
        public (string EnrollNumber, int FingerIndex)? Enrolling;
        public string FirmwareVersion = string.Empty;
        public string ProductCode = string.Empty;
        public string CardRegister = string.Empty;

        private int _commPassword;
        private int _lastError;
        private Queue<KeyValuePair<string, TerminalUser>> _userCursor = new Queue<KeyValuePair<string, TerminalUser>>();
        private Queue<AttendanceRecord> _logCursor = new Queue<AttendanceRecord>();

        public void Punch(string enrollNumber, int verifyMode, int inOutMode, DateTime time, int workCode)
        {
            AttendanceRecord record = new AttendanceRecord(enrollNumber, verifyMode, inOutMode, time, workCode);
            Log.Add(record);
            RealTimeLog.Enqueue(record);
        }

        public void SetCommPassword(int commKey)
        {
            _commPassword = commKey;
        }

        /// <summary>
        /// Opens no link: true only for a parseable IP, a port from 1 to 65535 and a password from
        /// SetCommPassword equal to CommKey, where the SDK connects to the terminal over the
        /// network.
        /// </summary>
        public bool Connect_Net(string ip, int port)
        {
            IsConnected = IPAddress.TryParse(ip, out _) && port >= 1 && port <= 65535 && _commPassword == CommKey;
            _lastError = IsConnected ? 0 : -1;
            return IsConnected;
        }

        public void Disconnect()
        {
            IsConnected = false;
        }

        /// <summary>
        /// Only 0 or -1 ever comes back here, where the SDK reports a range of error codes.
        /// </summary>
        public bool GetLastError(ref int errorCode)
        {
            errorCode = _lastError;
            return true;
        }

        // A call to the terminal needs the connection: without it, false and error -1; with it, error 0.
        private bool Online()
        {
            _lastError = IsConnected ? 0 : -1;
            return IsConnected;
        }

        private TerminalUser Find(string enrollNumber)
        {
            return Online() ? Users.GetValueOrDefault(enrollNumber) : null;
        }

        private bool Change(Action change)
        {
            if (!Online())
                return false;
            change();
            return true;
        }

        private bool ChangeUser(string enrollNumber, Action<TerminalUser> change)
        {
            TerminalUser user = Find(enrollNumber);
            if (user == null)
                return false;
            change(user);
            return true;
        }

        public bool ReadRTLog(int machineNumber)
        {
            return Online();
        }

        /// <summary>
        /// Only drops the oldest queued record; the SDK fires the matching events, such as
        /// OnAttTransactionEx, for what it reads, and this stub raises none.
        /// </summary>
        public bool GetRTLog(int machineNumber)
        {
            return Online() && RealTimeLog.TryDequeue(out _);
        }

        public bool EnableDevice(int machineNumber, bool enable)
        {
            return Change(() => Enabled = enable);
        }

        /// <summary>
        /// Only marks the stub disconnected; nothing restarts.
        /// </summary>
        public bool RestartDevice(int machineNumber)
        {
            return Change(() => IsConnected = false);
        }

        public bool RefreshData(int machineNumber)
        {
            return Online();
        }

        /// <summary>
        /// Beep, PlayVoiceByIndex and RefreshData only check the connection here, where the
        /// terminal beeps, plays the voice or reloads its data.
        /// </summary>
        public bool Beep(int delayMS)
        {
            return Online();
        }

        public bool PlayVoiceByIndex(int index)
        {
            return Online();
        }

        public bool ClearLCD()
        {
            return Change(() => Lcd.Clear());
        }

        public bool WriteLCD(int row, int column, string text)
        {
            return Change(() => Lcd[(row, column)] = text);
        }

        public bool ACUnlock(int machineNumber, int delay)
        {
            return Change(() => DoorUnlockDelay = delay);
        }

        public bool StartEnrollEx(string enrollNumber, int fingerIndex, int flag)
        {
            return Change(() => Enrolling = (enrollNumber, fingerIndex));
        }

        /// <summary>
        /// Only ends an enrollment in progress here, where the SDK puts the terminal into identify
        /// mode.
        /// </summary>
        public bool StartIdentify()
        {
            return CancelOperation();
        }

        public bool CancelOperation()
        {
            return Change(() => Enrolling = null);
        }

        public bool SetDeviceTime2(int machineNumber, int year, int month, int day, int hour, int minute, int second)
        {
            return Change(() => Clock = new DateTime(year, month, day, hour, minute, second));
        }

        /// <summary>
        /// Answers only indexes put into DeviceInfo, and false for any other, where the terminal
        /// answers its own set of indexes.
        /// </summary>
        public bool GetDeviceInfo(int machineNumber, int info, ref int value)
        {
            if (!Online() || !DeviceInfo.ContainsKey(info))
                return false;
            value = DeviceInfo[info];
            return true;
        }

        public bool GetFirmwareVersion(int machineNumber, ref string version)
        {
            if (!Online())
                return false;
            version = FirmwareVersion;
            return true;
        }

        public bool GetProductCode(int machineNumber, out string productCode)
        {
            productCode = Online() ? ProductCode : string.Empty;
            return IsConnected;
        }

        /// <summary>
        /// Only statuses 1, 2, 3, 4, 6 and 21 are counted, from the stored users and log; every
        /// other status, capacities included, returns false here.
        /// </summary>
        public bool GetDeviceStatus(int machineNumber, int status, ref int value)
        {
            if (!Online())
                return false;
            IEnumerable<TerminalUser> users = Users.Values;
            int? count = status switch
            {
                1 => users.Count(u => u.Privilege != 0),
                2 => users.Count(),
                3 => users.Sum(u => u.Fingers.Count),
                4 => users.Count(u => !string.IsNullOrEmpty(u.Password)),
                6 => Log.Count,
                21 => users.Sum(u => u.Faces.Count),
                _ => null
            };
            if (count == null)
                return false;
            value = count.Value;
            return true;
        }

        public bool ClearAdministrators(int machineNumber)
        {
            if (!Online())
                return false;
            foreach (TerminalUser user in Users.Values)
            {
                user.Privilege = 0;
            }
            return true;
        }

        public bool ClearGLog(int machineNumber)
        {
            return Change(() => Log.Clear());
        }

        public bool DeleteAttlogBetweenTheDate(int machineNumber, string startTime, string endTime)
        {
            DateTime start = DateTime.Parse(startTime, CultureInfo.InvariantCulture);
            DateTime end = DateTime.Parse(endTime, CultureInfo.InvariantCulture);
            return Change(() => Log.RemoveAll(record => record.Time >= start && record.Time <= end));
        }

        public bool ClearKeeperData(int machineNumber)
        {
            if (!Online())
                return false;
            Users.Clear();
            Log.Clear();
            return true;
        }

        // The card register is the SDK object's own, with or without a connection: SSR_SetUserInfo stores it with
        // the user, and a user read puts the user's card in it.
        public bool SetStrCardNumber(string cardNumber)
        {
            CardRegister = cardNumber ?? string.Empty;
            return true;
        }

        public void set_CardNumber(int index, int cardNumber)
        {
            CardRegister = unchecked((uint)cardNumber).ToString();
        }

        public string get_STR_CardNumber(int index)
        {
            return CardRegister;
        }

        public bool GetStrCardNumber(out string cardNumber)
        {
            cardNumber = CardRegister;
            return true;
        }

        public bool SSR_SetUserInfo(int machineNumber, string enrollNumber, string name, string password, int privilege,
            bool enabled)
        {
            if (!Online())
                return false;
            TerminalUser user = Users.GetValueOrDefault(enrollNumber) ?? new TerminalUser();
            user.Name = name;
            user.Password = password;
            user.Privilege = privilege;
            user.Enabled = enabled;
            user.CardNumber = CardRegister;
            Users[enrollNumber] = user;
            return true;
        }

        public bool GetUserInfo(int machineNumber, int enrollNumber, ref string name, ref string password,
            ref int privilege, ref bool enabled)
        {
            TerminalUser user = Find(enrollNumber.ToString());
            if (user == null)
                return false;
            name = user.Name;
            password = user.Password;
            privilege = user.Privilege;
            enabled = user.Enabled;
            CardRegister = user.CardNumber;
            return true;
        }

        public bool ReadAllUserID(int machineNumber)
        {
            return Change(() => _userCursor = new Queue<KeyValuePair<string, TerminalUser>>(Users));
        }

        /// <summary>
        /// Loads nothing, since templates are read straight from Users.
        /// </summary>
        public bool ReadAllTemplate(int machineNumber)
        {
            return Online();
        }

        public bool SSR_GetAllUserInfo(int machineNumber, out string enrollNumber, out string name, out string password,
            out int privilege, out bool enabled)
        {
            KeyValuePair<string, TerminalUser> entry = default;
            bool read = Online() && _userCursor.TryDequeue(out entry);
            enrollNumber = entry.Key ?? string.Empty;
            name = entry.Value?.Name ?? string.Empty;
            password = entry.Value?.Password ?? string.Empty;
            privilege = entry.Value?.Privilege ?? 0;
            enabled = entry.Value?.Enabled ?? false;
            if (read)
                CardRegister = entry.Value.CardNumber;
            return read;
        }

        public bool EnableUser(int machineNumber, int enrollNumber, int enrollMachineNumber, int backupNumber, bool enable)
        {
            return ChangeUser(enrollNumber.ToString(), user => user.Enabled = enable);
        }

        public bool SetUserGroup(int machineNumber, int enrollNumber, int group)
        {
            return ChangeUser(enrollNumber.ToString(), user => user.Group = group);
        }

        public bool SetUserTZStr(int machineNumber, int enrollNumber, string timeZones)
        {
            return ChangeUser(enrollNumber.ToString(), user => user.TimeZones = timeZones);
        }

        public bool SetTZInfo(int machineNumber, int timeZoneIndex, string timeZone)
        {
            return Change(() => TimeZones[timeZoneIndex] = timeZone);
        }

        /// <summary>
        /// verifyStyle and validHoliday are ignored here; the SDK stores them with the group.
        /// </summary>
        public bool SSR_SetGroupTZ(int machineNumber, int group, int tz1, int tz2, int tz3, int verifyStyle, int validHoliday)
        {
            return Change(() => GroupTimeZones[group] = new[] { tz1, tz2, tz3 });
        }

        /// <summary>Backup number 0-9 deletes that finger, 10 the password, 11 all fingers, 12 the user.</summary>
        public bool SSR_DeleteEnrollData(int machineNumber, string enrollNumber, int backupNumber)
        {
            TerminalUser user = Find(enrollNumber);
            if (user == null)
                return false;
            switch (backupNumber)
            {
                case 10:
                    user.Password = string.Empty;
                    return true;
                case 11:
                    user.Fingers.Clear();
                    return true;
                case 12:
                    return Users.Remove(enrollNumber);
                default:
                    return user.Fingers.Remove(backupNumber);
            }
        }

        public bool SetUserTmpExStr(int machineNumber, string enrollNumber, int fingerIndex, int flag, string template)
        {
            return ChangeUser(enrollNumber, user => user.Fingers[fingerIndex] = (flag, template));
        }

        public bool GetUserTmpExStr(int machineNumber, string enrollNumber, int fingerIndex, out int flag,
            out string template, out int length)
        {
            (int Flag, string Template) finger = default;
            bool found = Find(enrollNumber)?.Fingers.TryGetValue(fingerIndex, out finger) == true;
            flag = finger.Flag;
            template = finger.Template ?? string.Empty;
            length = template.Length;
            return found;
        }

        public bool GetUserTmpStr(int machineNumber, int enrollNumber, int fingerIndex, ref string template, ref int length)
        {
            if (!GetUserTmpExStr(machineNumber, enrollNumber.ToString(), fingerIndex, out _, out string found, out int size))
                return false;
            template = found;
            length = size;
            return true;
        }

        public bool GetEnrollDataStr(int machineNumber, int enrollNumber, int enrollMachineNumber, int backupNumber,
            ref int validFlag, ref string template, ref int length)
        {
            return GetUserTmpExStr(machineNumber, enrollNumber.ToString(), backupNumber, out validFlag, out template,
                out length);
        }

        public bool SetUserFaceStr(int machineNumber, string enrollNumber, int faceIndex, string template, int length)
        {
            return ChangeUser(enrollNumber, user => user.Faces[faceIndex] = (template, length));
        }

        public bool GetUserFaceStr(int machineNumber, string enrollNumber, int faceIndex, ref string template, ref int length)
        {
            (string Template, int Length) face = default;
            if (Find(enrollNumber)?.Faces.TryGetValue(faceIndex, out face) != true)
                return false;
            template = face.Template;
            length = face.Length;
            return true;
        }

        public bool ReadGeneralLogData(int machineNumber)
        {
            if (!Online() || Log.Count == 0)
                return false;
            _logCursor = new Queue<AttendanceRecord>(Log);
            return true;
        }

        public bool SSR_GetGeneralLogData(int machineNumber, out string enrollNumber, out int verifyMode, out int inOutMode,
            out int year, out int month, out int day, out int hour, out int minute, out int second, ref int workCode)
        {
            AttendanceRecord record = null;
            bool read = Online() && _logCursor.TryDequeue(out record);
            record ??= new AttendanceRecord(string.Empty, 0, 0, DateTime.MinValue, workCode);
            (enrollNumber, verifyMode, inOutMode) = (record.EnrollNumber, record.VerifyMode, record.InOutMode);
            workCode = record.WorkCode;
            (year, month, day) = (record.Time.Year, record.Time.Month, record.Time.Day);
            (hour, minute, second) = (record.Time.Hour, record.Time.Minute, record.Time.Second);
            return read;
        }

        public bool SSR_SetWorkCode(int workCodeId, string name)
        {
            return Change(() => WorkCodes[workCodeId] = name);
        }

        public bool SSR_GetWorkCode(int workCodeId, out string name)
        {
            name = string.Empty;
            return Online() && WorkCodes.TryGetValue(workCodeId, out name);
        }

        public bool SSR_DeleteWorkCode(int workCodeId)
        {
            return Online() && WorkCodes.Remove(workCodeId);
        }

        public bool SSR_ClearWorkCode()
        {
            return Change(() => WorkCodes.Clear());
        }
    }
}
