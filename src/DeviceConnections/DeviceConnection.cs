/*
 * Defines the abstract base every device driver extends. The constructor copies twenty-six
 * settings into protected fields, exposes a few as read-only properties, and sets the last error
 * to NO_ERROR. Connected, the last error and the handler fields then hold the state shared with
 * subclasses and callers. Callers attach handlers, connect, and call the abstract operations,
 * which report through bool, DataTable, string, int or byte[] results. GetStringFromLastError
 * turns the current LastError into a Portuguese message through a static table.
 */
using AccessUtils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;

namespace DeviceConnections
{
    /// <summary>
    /// Base of every device driver of the product: keeps the device settings, the last error and the events
    /// that the product subscribes to.
    /// </summary>
    public abstract class DeviceConnection
    {
        /// <summary>
        /// Static and shared by every driver instance, with one Portuguese message per LastError
        /// member (35 entries for 35 members). A repeated key in the initializer would throw when
        /// the type initializes, and a missing one makes GetStringFromLastError throw for that
        /// code.
        /// </summary>
        private static readonly Dictionary<LastError, string> ErrorTexts =
            new Dictionary<LastError, string>
            {
                { LastError.NO_ERROR, "Sem erro." },
                { LastError.CONNECT_COM_INVALID, "Função não suportada por este dispositivo." },
                { LastError.PARTIAL_CONNECT, "Ligação parcial ao dispositivo." },
                { LastError.DISCONNECT_INVALID, "Erro ao desligar do dispositivo." },
                { LastError.ENABLE_DEVICE_INVALID, "Erro ao ativar ou desativar o dispositivo." },
                { LastError.RESTART, "Erro ao reiniciar o dispositivo." },
                { LastError.CLEAR_ADMIN, "Erro ao apagar os administradores." },
                { LastError.CLEAR_LOG, "Erro ao apagar os registos de movimentos." },
                { LastError.CLEAR_DATA, "Erro ao apagar os dados do dispositivo." },
                { LastError.SYNC_TIME, "Erro ao acertar a hora do dispositivo." },
                { LastError.CANCEL_OP, "Erro ao cancelar a operação." },
                { LastError.START_IDENTIFY, "Erro ao iniciar o modo de identificação." },
                { LastError.ENROLL, "Erro ao iniciar o registo da impressão digital." },
                { LastError.SET_ENROLL_DATA, "Erro ao enviar a impressão digital." },
                { LastError.GET_ENROLL_DATA, "Erro ao ler a impressão digital." },
                { LastError.DELETE_ENROLL_DATA, "Erro ao apagar os dados do utilizador." },
                { LastError.SET_USER_INFO, "Erro ao enviar o utilizador." },
                { LastError.GET_USER_INFO, "Erro ao ler o utilizador." },
                { LastError.GET_ALL_USER_INFO, "Erro ao ler os utilizadores." },
                { LastError.SET_CARD_NUMBER, "Erro ao definir o número do cartão." },
                { LastError.SET_USER_TIMEZONE, "Erro ao enviar os horários de acesso." },
                { LastError.GET_DEVICE_INFO, "Erro ao ler a informação do dispositivo." },
                { LastError.DEVICE_STATUS, "Erro ao ler o estado do dispositivo." },
                { LastError.FIRMWARE_VERSION, "Erro ao ler a versão do firmware." },
                { LastError.PRODUCT_CODE, "Erro ao ler o código do produto." },
                { LastError.BEEP, "Erro ao emitir o sinal sonoro." },
                { LastError.PLAY_SOUND, "Erro ao reproduzir o som." },
                { LastError.CLEAR_LCD, "Erro ao limpar o ecrã." },
                { LastError.WRITE_TO_LCD, "Erro ao escrever no ecrã." },
                { LastError.UNLOCK_DOOR, "Erro ao abrir a porta." },
                { LastError.GET_GENERAL_LOG, "Erro ao ler os registos de movimentos." },
                { LastError.RELEASE_MOVIMENTS, "Erro ao libertar os movimentos em memória." },
                { LastError.GET_WORK_CODE, "Erro ao ler o código de trabalho." },
                { LastError.SET_WORK_CODE, "Erro ao enviar o código de trabalho." },
                { LastError.REMOVE_WORK_CODE, "Erro ao apagar o código de trabalho." }
            };

        /// <summary>
        /// Device settings, each copied unchanged from the same-named constructor parameter. Only
        /// MachineNumber, ValueAddInSummerTime, AddHoursInDaylightSavings and RealTimeMovs expose
        /// any of them publicly; the rest are reachable only from subclasses.
        /// </summary>
        protected string _idDevice;
        protected string _name;
        protected string _location;
        protected int _password;
        protected string _ip;
        protected int _port;
        protected bool _enable;
        protected int _machineNumber;
        protected bool _timeDevice;
        protected bool _accessDevice;
        protected bool _isAdms;
        /// <summary>
        /// May be null, as in Program, so subclass code reading it cannot assume an instance.
        /// </summary>
        protected PushServer.PushServer _pushServer;
        protected string _serialNumber;
        protected bool _deleteMovimentsAfterImport;
        protected bool _isIntegrated;
        protected bool _needCardConversion;
        protected bool _needSentTwoCards;
        protected int _numberToAddTwoCards;
        protected bool _useGroups;
        protected int _addHoursInDaylightSavings;
        protected int _deviceTimeZone;
        protected int _valueAddInSummerTime;
        protected bool _timeAndAccessMovementDefinedInDevice;
        protected bool _exclusiveTaskDevice;
        protected int _secondsToIgnoreMovementsFromIntegrationDevice;
        protected bool _realTimeMovs;

        /// <summary>
        /// Runtime state not taken from the constructor. _connected starts false and _lastError is
        /// set to NO_ERROR there; the others stay at their defaults (null, zero or the first enum
        /// member) until a subclass assigns them.
        /// </summary>
        protected bool _connected;
        protected LastError _lastError;
        protected string _lastErrorString;
        protected DevicesType _deviceType;
        protected TimeTrackDevicesType _timeTrackDeviceType;
        protected int _timerBufferInterval;
        protected Hashtable _kspIdDevRelations;

        /// <summary>
        /// Public delegate fields rather than events, each starting with an empty delegate so that
        /// invoking one with no subscribers never hits null. += adds a handler, but = from outside
        /// replaces every handler already attached, and outside code can also invoke them.
        /// </summary>
        public EventHandler<DeviceConnVerifyEventArgs> UserVerify = delegate { };
        public EventHandler<DeviceConnNotVerifyEventArgs> UserNotVerify = delegate { };
        public EventHandler<FingerEventArgs> FingerOnDevice = delegate { };
        public EventHandler<EnrollFingerEventArgs> EnrollFingerDevice = delegate { };
        public EventHandler<RFIDCardVerifyEventArgs> RFIDCardVerify = delegate { };
        public EventHandler<DeviceConnErrorEventArgs> ErrorConnectingDevice = delegate { };
        /// <summary>
        /// These two pass a plain string rather than a DeviceConnEventArgs.
        /// </summary>
        public EventHandler<string> ConnectedDevice = delegate { };
        public EventHandler<string> DisconnectedDevice = delegate { };

        /// <summary>
        /// Stores every argument as given, with no validation, and resets _lastError. It opens no
        /// connection, so Connected reads false until something sets it.
        /// </summary>
        protected DeviceConnection(string idDevice, string name, string location, int password, string ip, int port,
            bool enable, int machineNumber, bool timeDevice, bool accessDevice, bool isAdms, PushServer.PushServer pushServer,
            string serialNumber, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion,
            bool needSentTwoCards, int numberToAddTwoCards, bool useGroups,
            int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice,
            bool exclusiveTaskDevice, int secondsToIgnoreMovementsFromIntegrationDevice, bool realTimeMovs)
        {
            _idDevice = idDevice;
            _name = name;
            _location = location;
            _password = password;
            _ip = ip;
            _port = port;
            _enable = enable;
            _machineNumber = machineNumber;
            _timeDevice = timeDevice;
            _accessDevice = accessDevice;
            _isAdms = isAdms;
            _pushServer = pushServer;
            _serialNumber = serialNumber;
            _deleteMovimentsAfterImport = deleteMovimentsAfterImport;
            _isIntegrated = isIntegrated;
            _needCardConversion = needCardConversion;
            _needSentTwoCards = needSentTwoCards;
            _numberToAddTwoCards = numberToAddTwoCards;
            _useGroups = useGroups;
            _addHoursInDaylightSavings = addHoursInDaylightSavings;
            _deviceTimeZone = deviceTimeZone;
            _valueAddInSummerTime = valueAddInSummerTime;
            _timeAndAccessMovementDefinedInDevice = timeAndAccessMovementDefinedInDevice;
            _exclusiveTaskDevice = exclusiveTaskDevice;
            _secondsToIgnoreMovementsFromIntegrationDevice = secondsToIgnoreMovementsFromIntegrationDevice;
            _realTimeMovs = realTimeMovs;
            _lastError = LastError.NO_ERROR;
        }

        /// <summary>
        /// Read-only views of constructor settings; nothing in this class changes them after
        /// construction.
        /// </summary>
        public int MachineNumber
        {
            get { return _machineNumber; }
        }

        public int ValueAddInSummerTime
        {
            get { return _valueAddInSummerTime; }
        }

        public int AddHoursInDaylightSavings
        {
            get { return _addHoursInDaylightSavings; }
        }

        public bool RealTimeMovs
        {
            get { return _realTimeMovs; }
        }

        /// <summary>
        /// Settable by any caller as well as by subclasses; the setter only stores the flag and
        /// checks no link.
        /// </summary>
        public bool Connected
        {
            get { return _connected; }
            set { _connected = value; }
        }

        /// <summary>
        /// Writes through System.Diagnostics.Trace, so output appears only where a trace listener
        /// is configured; a device named iFace logging "ok" gives "iFace: ok".
        /// </summary>
        public void LogMessage(string message)
        {
            Trace.WriteLine(_name + ": " + message);
        }

        /// <summary>
        /// Puts the exception's ToString, with its message and stack trace, on a new line after the
        /// message; a null exception concatenates as an empty string.
        /// </summary>
        public void LogMessage(string message, Exception ex)
        {
            Trace.WriteLine(_name + ": " + message + Environment.NewLine + ex);
        }

        /// <summary>
        /// A plain dictionary lookup on the current _lastError, so it returns "Sem erro." until a
        /// subclass records another code. A value outside the enum's members throws
        /// KeyNotFoundException.
        /// </summary>
        public string GetStringFromLastError()
        {
            return ErrorTexts[_lastError];
        }

        /// <summary>
        /// Joins each element's ToString with colons: {1, 2, 5} gives "1:2:5" and an empty list
        /// gives an empty string. A null list throws NullReferenceException at ToArray.
        /// </summary>
        public string GetZKListFormatedString(ArrayList ids)
        {
            return string.Join(":", ids.ToArray());
        }

        /// <summary>
        /// Every concrete driver must override all the abstract members below, including ones for
        /// hardware it lacks; most of them report success as a bool.
        /// </summary>
        public abstract bool CheckConnection();
        public abstract bool ConnectEthernet();
        public abstract bool ConnectCOM();
        public abstract bool Disconnect();
        public abstract bool EnableDevice(bool enable);
        public abstract bool Restart();
        public abstract bool ClearAdministrators();
        /// <summary>
        /// Has the same byPeriod, startDate and endDate shape as GetGeneralLogData; Program passes
        /// byPeriod false with today's range to that one.
        /// </summary>
        public abstract bool ClearLog(bool byPeriod, DateTime startDate, DateTime endDate);
        public abstract bool ClearAllData();
        public abstract bool SetDeviceTime(int timeZoneGMT);
        public abstract bool CancelOperation();
        public abstract bool StartIdentifyMode();
        public abstract bool StartEnroll(int userId, int fingerID);
        /// <summary>
        /// Three SetEnrollData overloads share these five leading parameters, adding templateBytes
        /// and then, in a third overload further down, versionFingerPrint. Program calls this
        /// five-argument form with a template string.
        /// </summary>
        public abstract bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege,
            string dwEnrollData, int dwPassword);
        public abstract bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege,
            string dwEnrollData, int dwPassword, byte[] templateBytes);
        public abstract bool SetFace(int machineNumber, int dwEnrollNumber, int faceIndex, string strFaceData,
            int length);
        /// <summary>
        /// Program calls this eight-parameter form. The ten-parameter one adds hasAccess and a
        /// string group, matching the HasAccess and Group columns of the user table, though Group
        /// there is an int.
        /// </summary>
        public abstract bool SetUserInfo(int dwEnrollNumber, string name, string password, int privilege,
            bool enabled, string RFIDCardnumber, string startTime, string endTime);
        public abstract bool SetUserInfo(int dwEnrollNumber, string name, string password, int privilege,
            bool enabled, string RFIDCardnumber, bool hasAccess, string group, string startTime, string endTime);
        public abstract DataTable GetUserInfo(int dwEnrollNumber);
        /// <summary>
        /// The parameterless overload leaves the choice of finger, face and palm data to the
        /// subclass; the three-flag form lets the caller pick.
        /// </summary>
        public abstract DataTable GetAllUserInfo();
        public abstract DataTable GetAllUserInfo(bool getFingerPrints, bool getFaces, bool getPalm);
        public abstract int GetDeviceInfo(int dwInfo);
        public abstract string FirmwareVersion();
        public abstract string ProductCode();
        public abstract bool Beep(int delayMS);
        public abstract bool PlaySound(int index);
        public abstract bool ClearLCD();
        public abstract bool WriteToLCD(int row, int col, string text);
        public abstract int GetDeviceStatus(int dwInfo);
        public abstract DataTable GetGeneralLogData(bool byPeriod, DateTime startDate, DateTime endDate);
        public abstract bool DeleteEnrollData(int dwEnrollnumber, int dwBackupNumber);
        public abstract DataTable GetEnrollDataStr(int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber);
        /// <summary>
        /// Returns void, so unlike its neighbours it gives no success flag.
        /// </summary>
        public abstract void SetCardNumber(int index, uint cardNumber);
        public abstract bool RefreshData();
        public abstract bool ReleaseMovimentsOnBuffer();
        public abstract bool StartRealTimeReads();
        public abstract bool StopRealTimeReads();
        public abstract bool RemoveIDFromHashTable(string key);
        public abstract bool UnlockDoor(int delay, int doorNumber);
        /// <summary>
        /// timeZoneIds is an ArrayList, the type GetZKListFormatedString joins into a
        /// colon-separated string.
        /// </summary>
        public abstract bool SetUserTZ(int enrollNumber, ArrayList timeZoneIds);
        public abstract bool EnableUser(int enrollNumber, bool enable);
        public abstract bool SetUserGroup(int enrollNumber, string idGroup, int userGroup);
        public abstract bool SetGroupTZ(int groupId, ArrayList timeZoneIds);
        /// <summary>
        /// weekTimeZone has the same type and name as the Hashtable that
        /// DayScheduleBlock.GetTZStringZK reads, which looks up a DayScheduleBlock under each
        /// DayOfWeek key.
        /// </summary>
        public abstract bool SetTZInfo(int timeZoneNumber, Hashtable weekTimeZone);
        public abstract string ReadFingerPrint();
        public abstract DataTable ReadFingerPrintZKUSBv10();
        public abstract bool SwitchRelay(string idDevices, int doorNumber, bool activate);
        public abstract bool InitSDK();
        public abstract bool SetAccessPeriodOfTime(DateTime startTime1, DateTime stopTime1, DateTime startTime2,
            DateTime stopTime2, DateTime startTime3, DateTime stopTime3);
        /// <summary>
        /// There are three SetCompleteUserInfo overloads. The second inserts scheduleGroup before
        /// faceTemplates, and the third takes the card as a string and faces as a DataTable instead
        /// of byte arrays.
        /// </summary>
        public abstract bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled,
            int privilege, uint RFIDCardnumber, int numberOfFingers, byte[] templates, int rfidCustomID,
            byte[] faceTemplates);
        public abstract bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled,
            int privilege, uint RFIDCardnumber, int numberOfFingers, byte[] templates, int rfidCustomID,
            int scheduleGroup, byte[] faceTemplates);
        public abstract bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled,
            int privilege, string RFIDCardnumber, int numberOfFingers, byte[] templates, int cardCustomID,
            int scheduleGroup, DataTable dtFaces);
        public abstract DataTable GetNewRecords();
        /// <summary>
        /// These overloads add an idDevice string to the earlier Restart and UnlockDoor forms, and
        /// UnlockDoor also gains a manualClosing flag.
        /// </summary>
        public abstract bool Restart(string idDevice);
        public abstract bool UnlockDoor(string idDevice, int delay, int doorNumber, bool manualClosing);
        public abstract bool ReadCard();
        /// <summary>
        /// Takes 30 time values after idTimeZone: three per day from Sunday to Saturday (21) and
        /// three for each of three holidays (9).
        /// </summary>
        public abstract bool SetTimeZone(string idTimeZone, int Sun1, int Sun2, int Sun3, int Mon1, int Mon2,
            int Mon3, int Tue1, int Tue2, int Tue3, int Wed1, int Wed2, int Wed3, int Thu1, int Thu2, int Thu3,
            int Fri1, int Fri2, int Fri3, int Sat1, int Sat2, int Sat3, int Hol1Time1, int Hol1Time2, int Hol1Time3,
            int Hol2Time1, int Hol2Time2, int Hol2Time3, int Hol3Time1, int Hol3Time2, int Hol3Time3);
        public abstract bool SetUserAuthorize(string idEmployee, string idTimeZone, int AuthorizeDoorId);
        public abstract bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege,
            string dwEnrollData, int dwPassword, byte[] templateBytes, int versionFingerPrint);
        /// <summary>
        /// The work-code members return string rather than bool.
        /// </summary>
        public abstract string getWorkCode(string workCodeId);
        public abstract string setWorkCode(string workCodeId, string workCodeName);
        public abstract string deleteWorkCode(string workCodeId);
        public abstract string ReadTag();
        public abstract bool WriteTag(string tagNumber);
        public abstract byte[] StartEnrollWithReturn(int userId, int fingerID);
        public abstract string ReadCardWithReturn();
        public abstract string ReadSystemInfo();
        public abstract string ReadConfig();
        public abstract bool SetConfigurations(bool dhcp, bool useServer, bool syncTime, string ipAddress,
            string gateway, string subnetMask, string serverIP, string port);
        public abstract bool setInbioMultiCard(string index, string doorId, string group1, string group2,
            string group3, string group4, string group5);
        public abstract bool deleteInbioMultiCard(string index, string group);
        public abstract bool SetPalm(int machineNumber, int dwEnrollNumber, int index, string template);
        /// <summary>
        /// Any override must assign strResult before returning normally, as the language requires
        /// of out parameters.
        /// </summary>
        public abstract bool InbioData(int type, string tableName, string data, string filter, string options,
            out string strResult);
        public abstract bool SendInbioInformation();
        public abstract string ScreenShot(string path);
        public abstract bool SendTextLedPanel(int window, string text, string color, int font);
        public abstract bool SendStaticTextLedPanel(int window, string text, string color, int font, int width,
            int height);
        public abstract bool SendPictureLedPanel(int window, int width, int height, string picture);
        public abstract bool SupremaRemoveDoor();
        public abstract bool SupremaAddDoor(string doorName, int timeout, int relay, int doorPort, int doorSwitchType);
        public abstract bool SupremaAuthConfig(string authMode, bool useServerMatching, bool useFullAccess,
            int authTimeout);
        public abstract bool SupremSystemConfig(int timezone, bool syncTime, bool useInterphone, bool keyEncrypted,
            bool useJobCode, bool useAlphanumericID, int cameraFrequency, bool secureTamper);
        /// <summary>
        /// As the last abstract member, it closes the list; adding more would force every concrete
        /// subclass to implement them.
        /// </summary>
        public abstract bool ClearCountPeople();
    }
}
