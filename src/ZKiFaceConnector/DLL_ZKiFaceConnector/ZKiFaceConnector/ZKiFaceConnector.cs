/*
 * Drives a ZK face and fingerprint terminal over TCP through the zkemkeeper SDK object. It turns
 * the base device-connection operations into SDK calls, and SDK callbacks into the base class's
 * events. Device operations go through the single CZKEMClass instance in _axCZKEM1; most of them
 * catch any exception, record a LastError code with its text, raise ErrorConnectingDevice and
 * return a failure value. Connecting sets the password, opens the link and then drains the
 * real-time log while _isReleasingMoviments tells the transaction handler to ignore what surfaces.
 * Bulk reads of users and attendance disable the device, load data into SDK memory, walk it record
 * by record into AccessUtils tables, retry once after a reconnect and re-enable the device.
 * Logical time zone ids map to three device slots each: id n uses slots 3n-2, 3n-1 and 3n.
 */
using AccessUtils;
using System;
using System.Data;
using System.Threading;
using zkemkeeper;
using _IZKEMEvents_OnAlarmEvent = Axzkemkeeper._IZKEMEvents_OnAlarmEvent;
using _IZKEMEvents_OnAttTransactionExEvent = Axzkemkeeper._IZKEMEvents_OnAttTransactionExEvent;
using _IZKEMEvents_OnDeleteTemplateEvent = Axzkemkeeper._IZKEMEvents_OnDeleteTemplateEvent;
using _IZKEMEvents_OnDoorEvent = Axzkemkeeper._IZKEMEvents_OnDoorEvent;
using _IZKEMEvents_OnEmptyCardEvent = Axzkemkeeper._IZKEMEvents_OnEmptyCardEvent;
using _IZKEMEvents_OnEnrollFingerEvent = Axzkemkeeper._IZKEMEvents_OnEnrollFingerEvent;
using _IZKEMEvents_OnFingerFeatureEvent = Axzkemkeeper._IZKEMEvents_OnFingerFeatureEvent;
using _IZKEMEvents_OnHIDNumEvent = Axzkemkeeper._IZKEMEvents_OnHIDNumEvent;
using _IZKEMEvents_OnKeyPressEvent = Axzkemkeeper._IZKEMEvents_OnKeyPressEvent;
using _IZKEMEvents_OnNewUserEvent = Axzkemkeeper._IZKEMEvents_OnNewUserEvent;
using _IZKEMEvents_OnVerifyEvent = Axzkemkeeper._IZKEMEvents_OnVerifyEvent;
using _IZKEMEvents_OnWriteCardEvent = Axzkemkeeper._IZKEMEvents_OnWriteCardEvent;

namespace ZKiFaceConnector
{
    /// <summary>
    /// Concrete DeviceConnection for this terminal family. The two handler regions cover the same
    /// device events in two shapes: the axCZKEM1_ methods take the raw SDK callback arguments, and
    /// the CtrlBioComm_ methods take the Axzkemkeeper event-argument objects. Both shapes raise the
    /// same base-class events, so a change to what an event carries has to be made in both places.
    /// </summary>
    public class ZKiFaceConnector : DeviceConnections.DeviceConnection
    {
        /// <summary>
        /// SDK object that owns the session with the terminal, including the buffers filled by
        /// ReadGeneralLogData, ReadAllUserID and ReadAllTemplate, which are later read back one
        /// record per call. It is created only for non-ADMS devices, so in ADMS mode it stays null
        /// and every call through it ends in the calling method's catch block.
        /// </summary>
        public CZKEMClass _axCZKEM1;
        /// <summary>
        /// True only while ReleaseMovimentsOnBuffer drains the real-time log.
        /// CtrlBioComm_OnAttTransactionEx checks it and returns early, so records already sitting
        /// in the device buffer are not reported as new verifications.
        /// </summary>
        private bool _isReleasingMoviments;

        public ZKiFaceConnector(string idDevice, string name, string location, int password, string ip, int port,
            bool enable, int machineNumber, bool timeDevice, bool accessDevice, bool isAdms, PushServer.PushServer pushServer,
            string serialNumber, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion,
            bool needSentTwoCards, int numberToAddTwoCards, bool useGroups,
            int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice,
            bool exclusiveTaskDevice, int secondsToIgnoreMovementsFromIntegrationDevice, bool realTimeMovs) :
            base(idDevice, name, location, password, ip, port, enable, machineNumber, timeDevice, accessDevice, isAdms,
                pushServer, serialNumber, deleteMovimentsAfterImport, isIntegrated,
                needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups,
                addHoursInDaylightSavings, deviceTimeZone, valueAddInSummerTime, timeAndAccessMovementDefinedInDevice, exclusiveTaskDevice,
                secondsToIgnoreMovementsFromIntegrationDevice, realTimeMovs)
        {
            // Without an SDK object, each method below that dereferences _axCZKEM1 throws and
            // takes its failure path, and CheckConnection simply returns false.
            if (!isAdms)
            {
                _axCZKEM1 = new CZKEMClass();
            }
            _isReleasingMoviments = false;

            _deviceType = DevicesType.ZKiFaceConnector;
            _timeTrackDeviceType = TimeTrackDevicesType.ZKiFaceConnector;
            _timerBufferInterval = 30000;

            _kspIdDevRelations = new System.Collections.Hashtable();
        }
        #region handlers

        private void axCZKEM1_OnFinger()
        {
            LogMessage("axCZKEM1_OnFinger");
        }

        /// <summary>
        /// Only the failure case is reported here. An id of -1 is turned into UserNotVerify, and
        /// since the callback carries no time the host clock stamps the event. Any other id is only
        /// logged; successful verifications reach listeners through the transaction handler
        /// instead.
        /// </summary>
        private void axCZKEM1_OnVerify(int iUserID)
        {
            LogMessage("axCZKEM1_OnVerify, iUserID: " + iUserID);
            if (iUserID == -1)
            {
                DateTime dtRecord = DateTime.Now;
                UserNotVerify(this, new DeviceConnections.DeviceConnNotVerifyEventArgs(_idDevice, _name, _ip, dtRecord));
            }
        }

        /// <summary>
        /// Turns a device transaction into a UserVerify event. The enroll number is parsed
        /// defensively, so a non-numeric value such as an alphanumeric badge id leaves userId at -1
        /// instead of throwing. The timestamp is rebuilt from the six date parts the device sent,
        /// in device time, with no zone or daylight-saving shift applied here.
        /// </summary>
        private void axCZKEM1_OnAttTransactionEx(string sEnrollNumber, int iIsInValid, int iAttState, int iVerifyMethod, int iYear, int iMonth, int iDay, int iHour, int iMinute, int iSecond, int iWorkCode)
        {
            LogMessage("axCZKEM1_OnAttTransactionEx, sEnrollNumber: " + sEnrollNumber);
            int userId = -1;
            try{ userId = Convert.ToInt32(sEnrollNumber); } catch { }
            DateTime dtRecord = new DateTime(iYear, iMonth, iDay, iHour, iMinute, iSecond);
            UserVerify(this, new DeviceConnections.DeviceConnVerifyEventArgs(_idDevice, _name, _ip, userId, iVerifyMethod,
                dtRecord, iAttState, iWorkCode.ToString(), "-1", -1, -1));
        }

        private void axCZKEM1_OnFingerFeature(int iScore)
        {
            LogMessage("axCZKEM1_OnFingerFeature, iScore: " + iScore);
            FingerOnDevice(this, new DeviceConnections.FingerEventArgs(_idDevice, _name, _ip, iScore));
        }

        /// <summary>
        /// Maps the device's numeric enroll result to a Portuguese message and raises
        /// EnrollFingerDevice with both the message and the raw code, so listeners can test the
        /// code rather than the text. Unlike the transaction handler, sEnrollNumber is converted
        /// with no guard, so a non-numeric enroll number throws before the event is raised.
        /// </summary>
        private void axCZKEM1_OnEnrollFingerEx(string sEnrollNumber, int iFingerIndex, int iActionResult, int iTemplateLength)
        {
            LogMessage("axCZKEM1_OnEnrollFingerEx, sEnrollNumber: " + sEnrollNumber);
            string stResult = string.Empty;
            // Codes 0, 4, 5 and 6 have fixed messages. Any other code, for example 3, yields the
            // generic text, and the actual value reaches listeners only through the iActionResult
            // argument of the event.
            switch (iActionResult)
            {
                case 0:
                    stResult = "Impressão digital adicionada com sucesso!";
                    break;
                case 4:
                    stResult = "Impressões digitais incoerentes!";
                    break;
                case 5:
                    stResult = "Impressão digital repetida!";
                    break;
                case 6:
                    stResult = "Operação cancelada no dispositivo.";
                    break;
                default:
                    stResult = "Impossível identificar resultado -- " + stResult;
                    break;

            }
            EnrollFingerDevice(this, new DeviceConnections.EnrollFingerEventArgs(_idDevice, _name, _ip, Convert.ToInt32(sEnrollNumber),
                iFingerIndex, iTemplateLength, stResult,
                    DateTime.Now, iActionResult, string.Empty));
        }

        private void axCZKEM1_OnDeleteTemplate(int iEnrollNumber, int iFingerIndex)
        {
            LogMessage("axCZKEM1_OnDeleteTemplate, iEnrollNumber: " + iEnrollNumber);
        }

        private void axCZKEM1_OnNewUser(int iEnrollNumber)
        {
            LogMessage("axCZKEM1_OnNewUser, iEnrollNumber: " + iEnrollNumber);
        }

        /// <summary>
        /// Reinterprets the signed card number as unsigned with unchecked, so card numbers above
        /// int.MaxValue keep their bits: -1 arrives as 4294967295 and -2147483648 as 2147483648.
        /// SetCardNumber applies the inverse cast when writing a card.
        /// </summary>
        private void axCZKEM1_OnHIDNum(int iCardNumber)
        {
            LogMessage("axCZKEM1_OnHIDNum, iCardNumber: " + iCardNumber);
            RFIDCardVerify(this, new DeviceConnections.RFIDCardVerifyEventArgs(_idDevice, _name, _ip, unchecked((uint)iCardNumber)));
        }

        private void axCZKEM1_OnAlarm(int iAlarmType, int iEnrollNumber, int iVerified)
        {
            LogMessage("axCZKEM1_OnAlarm, iEnrollNumber: " + iEnrollNumber);
        }

        private void axCZKEM1_OnDoor(int iEventType)
        {
            LogMessage("axCZKEM1_OnDoor, iEventType: " + iEventType);
        }

        private void axCZKEM1_OnEmptyCard(int iActionResult)
        {
            LogMessage("axCZKEM1_OnEmptyCard, iActionResult: " + iActionResult);
        }

        private void axCZKEM1_OnWriteCard(int iEnrollNumber, int iActionResult, int iLength)
        {
            LogMessage("axCZKEM1_OnWriteCard, iEnrollNumber: " + iEnrollNumber);
        }

        #endregion

        #region FaceHandlers

        public void CtrlBioComm_OnAlarm(object sender, _IZKEMEvents_OnAlarmEvent e)
        {
        }

        /// <summary>
        /// Same mapping as axCZKEM1_OnAttTransactionEx, with two differences: it is skipped
        /// entirely while _isReleasingMoviments is set, and Convert.ToInt32 is not guarded, so a
        /// non-numeric enroll number throws out of the handler.
        /// </summary>
        public void CtrlBioComm_OnAttTransactionEx(object sender, _IZKEMEvents_OnAttTransactionExEvent e)
        {
            if (_isReleasingMoviments)
                return;

            DateTime dtRecord = new DateTime(e.year, e.month, e.day, e.hour, e.minute, e.second);
            UserVerify(this, new DeviceConnections.DeviceConnVerifyEventArgs(_idDevice, _name, _ip, Convert.ToInt32(e.enrollNumber), e.verifyMethod,
                dtRecord, e.attState, e.workCode.ToString(), "-1", -1, -1));
        }

        /// <summary>
        /// Raises ConnectedDevice with the original sender, then sets _connected; unlike
        /// ConnectEthernet it does not touch the Connected property.
        /// </summary>
        public void CtrlBioComm_OnConnected(object sender, EventArgs e)
        {
            ConnectedDevice(sender, _idDevice);
            _connected = true;
        }

        public void CtrlBioComm_OnDeleteTemplate(object sender, _IZKEMEvents_OnDeleteTemplateEvent e)
        {
        }

        /// <summary>
        /// Mirror of the connect handler: DisconnectedDevice is raised first, then _connected is
        /// cleared, and the Connected property is left unchanged.
        /// </summary>
        public void CtrlBioComm_OnDisConnected(object sender, EventArgs e)
        {
            DisconnectedDevice(sender, _idDevice);
            _connected = false;
        }

        public void CtrlBioComm_OnDoor(object sender, _IZKEMEvents_OnDoorEvent e)
        {
        }

        public void CtrlBioComm_OnEMData(object sender, Axzkemkeeper._IZKEMEvents_OnEMDataEvent e)
        {
        }

        public void CtrlBioComm_OnEmptyCard(object sender, _IZKEMEvents_OnEmptyCardEvent e)
        {
        }

        /// <summary>
        /// Same result mapping as axCZKEM1_OnEnrollFingerEx, but the enroll number already arrives
        /// as an int in the event object, so no conversion step can fail here.
        /// </summary>
        public void CtrlBioComm_OnEnrollFinger(object sender, _IZKEMEvents_OnEnrollFingerEvent e)
        {
            string stResult = string.Empty;
            switch (e.actionResult)
            {
                case 0:
                    stResult = "Impressão digital adicionada com sucesso!";
                    break;
                case 4:
                    stResult = "Impressões digitais incoerentes!";
                    break;
                case 5:
                    stResult = "Impressão digital repetida!";
                    break;
                case 6:
                    stResult = "Operação cancelada no dispositivo.";
                    break;
                default:
                    stResult = "Impossível identificar resultado -- " + stResult;
                    break;

            }
            EnrollFingerDevice(this, new DeviceConnections.EnrollFingerEventArgs(_idDevice, _name, _ip, e.enrollNumber, e.fingerIndex, e.templateLength, stResult,
                    DateTime.Now, e.actionResult, string.Empty));
        }

        public void CtrlBioComm_OnFinger(object sender, EventArgs e)
        {
        }

        public void CtrlBioComm_OnFingerFeature(object sender, _IZKEMEvents_OnFingerFeatureEvent e)
        {
            FingerOnDevice(this, new DeviceConnections.FingerEventArgs(_idDevice, _name, _ip, e.score));
        }

        public void CtrlBioComm_OnHIDNum(object sender, _IZKEMEvents_OnHIDNumEvent e)
        {
            // Same unchecked int-to-uint reinterpretation as axCZKEM1_OnHIDNum, so both handler
            // shapes report identical card numbers for the same swipe.
            RFIDCardVerify(this, new DeviceConnections.RFIDCardVerifyEventArgs(_idDevice, _name, _ip, unchecked((uint)e.cardNumber)));
        }

        public void CtrlBioComm_OnKeyPress(object sender, _IZKEMEvents_OnKeyPressEvent e)
        {
        }

        public void CtrlBioComm_OnNewUser(object sender, _IZKEMEvents_OnNewUserEvent e)
        {
        }

        /// <summary>
        /// Mirrors axCZKEM1_OnVerify: only userID -1 produces an event, stamped with the host
        /// clock; every other id is ignored here.
        /// </summary>
        public void CtrlBioComm_OnVerify(object sender, _IZKEMEvents_OnVerifyEvent e)
        {
            if (e.userID == -1)
            {
                DateTime dtRecord = DateTime.Now;
                UserNotVerify(this, new DeviceConnections.DeviceConnNotVerifyEventArgs(_idDevice, _name, _ip, dtRecord));
            }
        }

        public void CtrlBioComm_OnWriteCard(object sender, _IZKEMEvents_OnWriteCardEvent e)
        {

        }
        #endregion

        #region base functions
        /// <summary>
        /// Uses ReadRTLog as a liveness probe that succeeds only while the link answers. Any
        /// exception, including a null SDK object in ADMS mode, yields false without raising an
        /// error event, and unlike CheckConnect the buffered records are left in place.
        /// </summary>
        public override bool CheckConnection()
        {
            bool res = false;
            try
            {
                res = _axCZKEM1.ReadRTLog(_machineNumber);
            }
            catch (Exception ex)
            {

            }
            return res;
        }

        /// <summary>
        /// Probes the link and, when it answers, drains the real-time log so pending records are
        /// consumed. The result reflects only the ReadRTLog step. Exceptions are not caught here,
        /// so callers such as ReleaseMovimentsOnBuffer have to handle them.
        /// </summary>
        public bool CheckConnect()
        {
            bool res = false;
            if (_axCZKEM1.ReadRTLog(_machineNumber))
            {
                // The loop body is empty because each GetRTLog call consumes one buffered record;
                // the loop ends when the buffer is empty or the call fails.
                while (_axCZKEM1.GetRTLog(_machineNumber))
                {

                }
                res = true;
            }
            return res;
        }

        /// <summary>
        /// Opens the TCP session and, on success, marks both connection flags and drains the
        /// real-time buffer through ReleaseMovimentsOnBuffer. Transactions that piled up while the
        /// link was down are therefore consumed without becoming UserVerify events.
        /// GetGeneralLogData and BuildAllUserInfoTable call it to rebuild the session after a
        /// failed bulk read.
        /// </summary>
        public override bool ConnectEthernet()
        {
            bool res = false;
            int idwErrorCode = -1000000;

            try
            {
                // A password of 0 skips SetCommPassword; any other value is set before Connect_Net
                // so the connect handshake uses it.
                if (_password != 0)
                {
                    _axCZKEM1.SetCommPassword(_password);
                }

                res = _axCZKEM1.Connect_Net(_ip, _port);
                if (!res)
                {
                    // A refused connection without an exception only logs the SDK error code. No
                    // ErrorConnectingDevice event is raised on this path, and the caller sees just
                    // false.
                    _axCZKEM1.GetLastError(ref idwErrorCode);
                    LogMessage("Error ConnectEthernet: " + idwErrorCode);
                }
                else
                {

                    _connected = true;
                    Connected = true;
                    // Draining runs after both flags are set, and its result does not change the
                    // value returned.
                    ReleaseMovimentsOnBuffer();
                    LogMessage("Before RegEvent");
                }
                return res;
            }
            catch (Exception ex)
            {
                // Exceptions, including those from a null SDK object, raise ErrorConnectingDevice
                // and return false.
                _lastError = LastError.NO_ERROR;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Timer-callback-shaped drain of the real-time log, the same as CheckConnect but addressed
        /// to machine number 1 and ignoring the state argument.
        /// </summary>
        private void timerRTProcess(System.Object state)
        {
            if (_axCZKEM1.ReadRTLog(1))
            {
                while (_axCZKEM1.GetRTLog(1))
                {
                }
            }
        }

        public override bool ConnectCOM()
        {
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.CONNECT_COM_INVALID;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Closes the SDK session and clears both flags; if Disconnect throws, the flags keep their
        /// old values and DISCONNECT_INVALID is reported.
        /// </summary>
        public override bool Disconnect()
        {
            try
            {
                _axCZKEM1.Disconnect();
                _connected = false;
                Connected = false;
                LogMessage("Disconnect");
                return true;
            }
            catch (Exception ex)
            {

                _lastError = LastError.DISCONNECT_INVALID;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Passing false takes the terminal out of normal use. GetGeneralLogData,
        /// BuildAllUserInfoTable and PerformSetUserInfo make the same call directly on the SDK
        /// object around their reads and writes, and re-enable afterwards.
        /// </summary>
        public override bool EnableDevice(bool enable)
        {
            try
            {
                return _axCZKEM1.EnableDevice(_machineNumber, enable);
            }
            catch
            {
                _lastError = LastError.ENABLE_DEVICE_INVALID;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        public override bool Restart()
        {
            try
            {
                return _axCZKEM1.RestartDevice(_machineNumber);
            }
            catch
            {
                _lastError = LastError.RESTART;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        public override bool ClearAdministrators()
        {
            try
            {
                return _axCZKEM1.ClearAdministrators(_machineNumber);
            }
            catch
            {
                _lastError = LastError.CLEAR_ADMIN;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// With byPeriod set, only attendance records between the two dates are deleted. Both dates
        /// are sent as invariant-culture text of the form yyyy-MM-dd HH:mm:ss so the host's
        /// regional settings cannot change the separators. Otherwise the whole attendance log is
        /// cleared and the dates are ignored.
        /// </summary>
        public override bool ClearLog(bool byPeriod, DateTime startDate, DateTime endDate)
        {
            try
            {
                if (byPeriod)
                    return _axCZKEM1.DeleteAttlogBetweenTheDate(_machineNumber,
                        startDate.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture),
                        endDate.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
                return _axCZKEM1.ClearGLog(_machineNumber);
            }
            catch
            {
                _lastError = LastError.CLEAR_LOG;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        public override bool ClearAllData()
        {
            try
            {
                return _axCZKEM1.ClearKeeperData(_machineNumber);
            }
            catch
            {
                _lastError = LastError.CLEAR_DATA;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Builds the time to send from the host clock. A timeZoneGMT in -12..12 is added as whole
        /// hours, so 2 turns a local 10:00 into 12:00, while a value outside that range, such as
        /// 99, leaves the time unshifted. When ValueAddInSummerTime is non-zero and the host is in
        /// daylight saving time, that many hours are added on top, so 12:00 with a value of 1
        /// becomes 13:00.
        /// </summary>
        public override bool SetDeviceTime(int timeZoneGMT)
        {
            try
            {
                DateTime dtNow = DateTime.Now;
                if (timeZoneGMT <= 12 && timeZoneGMT >= -12)
                    dtNow = dtNow.AddHours(timeZoneGMT);
                if (ValueAddInSummerTime != 0 && TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.Now))
                {
                    dtNow = dtNow.AddHours(ValueAddInSummerTime);
                }
                // SetDeviceTime2 takes the six date parts separately, so the adjusted DateTime is
                // split into fields here; the device's own clock is not read.
                return _axCZKEM1.SetDeviceTime2(_machineNumber, dtNow.Year,
                    dtNow.Month, dtNow.Day, dtNow.Hour, dtNow.Minute, dtNow.Second);
            }
            catch
            {
                _lastError = LastError.SYNC_TIME;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        public override bool CancelOperation()
        {
            try
            {
                return _axCZKEM1.CancelOperation();
            }
            catch
            {
                _lastError = LastError.CANCEL_OP;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        public override bool StartIdentifyMode()
        {
            try
            {
                return _axCZKEM1.StartIdentify();
            }
            catch
            {
                _lastError = LastError.START_IDENTIFY;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// The user id is sent as its decimal text, with 0 as the last argument. The finished
        /// enrollment is reported later through the enroll-finger handlers, not through this return
        /// value, which only says whether the start was accepted.
        /// </summary>
        public override bool StartEnroll(int userId, int fingerID)
        {
            try
            {
                return _axCZKEM1.StartEnrollEx(userId.ToString(), fingerID, 0);
            }
            catch
            {
                _lastError = LastError.ENROLL;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Overload without template bytes; it passes an empty array so both overloads share
        /// PerformSetEnrollData.
        /// </summary>
        public override bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege,
            string dwEnrollData, int dwPassword)
        {
            return PerformSetEnrollData(dwEnrollNumber, dwBackupNumber, dwMachinePrivilege, dwEnrollData, dwPassword, new byte[0]);
        }

        public override bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege,
            string dwEnrollData, int dwPassword, byte[] templateBytes)
        {
            return PerformSetEnrollData(dwEnrollNumber, dwBackupNumber, dwMachinePrivilege, dwEnrollData, dwPassword, templateBytes);
        }

        /// <summary>
        /// The caller's faceIndex is always replaced by 50, the slot GetUserInfo and
        /// BuildAllUserInfoTable read faces from, so exactly one face template per user is written
        /// and read back. The machineNumber argument is used as given rather than _machineNumber.
        /// </summary>
        public override bool SetFace(int machineNumber, int dwEnrollNumber, int faceIndex, string strFaceData, int length)
        {
            faceIndex = 50;
            return _axCZKEM1.SetUserFaceStr(machineNumber, dwEnrollNumber.ToString(), faceIndex, strFaceData, length);
        }
        /// <summary>
        /// Both SetUserInfo overloads end in PerformSetUserInfo; this one fixes hasAccess to true.
        /// </summary>
        public override bool SetUserInfo(int dwEnrollNumber, string name, string password, int privilege, bool enabled,
            string RFIDCardnumber, string startTime, string endTime)
        {
            return PerformSetUserInfo(dwEnrollNumber, name, password, privilege, enabled, RFIDCardnumber, true);
        }

        public override bool SetUserInfo(int dwEnrollNumber, string name, string password, int privilege, bool enabled,
            string RFIDCardnumber, bool hasAccess, string group, string startTime, string endTime)
        {
            return PerformSetUserInfo(dwEnrollNumber, name, password, privilege, enabled, RFIDCardnumber, hasAccess);
        }

        /// <summary>
        /// Reads one user into a single-row table with the same column layout BuildAllUserInfoTable
        /// produces. An unknown user yields an empty table, while an exception yields null, so
        /// callers must treat the two cases differently.
        /// </summary>
        public override DataTable GetUserInfo(int dwEnrollNumber)
        {
            try
            {
                DataTable userTable = AccessUtils.AccessUtils.GenerateUserInformationTable();
                string strUserName = string.Empty;
                string strPassword = string.Empty;
                int idwPrivilege = -1;
                bool bIsEnabled = false;
                var str_cardnumber = string.Empty;
                if (_axCZKEM1.GetUserInfo(_machineNumber, dwEnrollNumber, ref strUserName, ref strPassword, ref idwPrivilege, ref bIsEnabled))
                {
                    DataTable fingerTable = AccessUtils.AccessUtils.GenerateFingerTable();
                    string fingerBuffer = string.Empty;
                    int tmpLength = -1;
                    // Finger slots 0 to 9 are probed one by one. Only slots that hold a template
                    // add a row, so a user enrolled on fingers 1 and 6 gets two rows, each indexed
                    // by its real slot.
                    for (int i = 0; i < 10; i++)
                    {
                        if (_axCZKEM1.GetUserTmpStr(_machineNumber,
                            dwEnrollNumber, i, ref fingerBuffer, ref tmpLength))
                        {
                            fingerTable.Rows.Add(i, fingerBuffer, tmpLength, new byte[0]);
                        }
                    }
                    // The card number is read from the SDK after the user lookup instead of being
                    // returned by GetUserInfo, using index 0.
                    str_cardnumber = _axCZKEM1.get_STR_CardNumber(0);

                    //GetFacesTable
                    DataTable faceTable = AccessUtils.AccessUtils.GenerateFacesTable();
                    string faceBuffer = string.Empty;
                    int faceLength = -1;
                    // 50 is the face slot this connector uses for both reads and writes; SetFace
                    // forces the same value.
                    int faceIndex = 50;
                    if (_axCZKEM1.GetUserFaceStr(MachineNumber, dwEnrollNumber.ToString(), faceIndex, ref faceBuffer, ref faceLength))
                    {
                        faceTable.Rows.Add(faceIndex, faceBuffer, faceLength, new byte[0], 0, 0, new byte[0]);
                    }

                    // Column order must match GenerateUserInformationTable: id as text, name,
                    // password, privilege, enabled flag, card number, the nested finger table, the
                    // fixed true and 0 values, the nested face table and an empty table.
                    userTable.Rows.Add( dwEnrollNumber.ToString(), strUserName, strPassword,
                            idwPrivilege, bIsEnabled, str_cardnumber,
                            fingerTable, true, 0, faceTable, new DataTable());
                }
                return userTable;
            }
            catch
            {
                _lastError = LastError.GET_USER_INFO;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return null;
            }
        }
        /// <summary>
        /// The parameterless form fetches both fingerprints and faces.
        /// </summary>
        public override DataTable GetAllUserInfo()
        {
            return BuildAllUserInfoTable(true, true);
        }

        /// <summary>
        /// Only the finger and face flags reach BuildAllUserInfoTable; getPalm has no counterpart
        /// on this device path.
        /// </summary>
        public override DataTable GetAllUserInfo(bool getFingerPrints, bool getFaces, bool getPalm)
        {
            return BuildAllUserInfoTable(getFingerPrints, getFaces);
        }

        /// <summary>
        /// Returns -1 both when the call throws and when the SDK leaves info untouched, since the
        /// boolean result of GetDeviceInfo is not checked.
        /// </summary>
        public override int GetDeviceInfo(int dwInfo)
        {
            try
            {
                int info = -1;
                _axCZKEM1.GetDeviceInfo(_machineNumber, dwInfo, ref info);
                return info;
            }
            catch
            {
                _lastError = LastError.GET_DEVICE_INFO;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return -1;
            }
        }

        /// <summary>
        /// Returns an empty string on exception; the SDK's boolean result is not checked, so a
        /// refused call also yields the initial empty string.
        /// </summary>
        public override string FirmwareVersion()
        {
            try
            {
                string firmware = string.Empty;
                _axCZKEM1.GetFirmwareVersion(_machineNumber, ref firmware);
                return firmware;
            }
            catch
            {
                _lastError = LastError.FIRMWARE_VERSION;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return string.Empty;
            }
        }

        /// <summary>
        /// Same pattern as FirmwareVersion, except that the SDK fills the code through an out
        /// parameter.
        /// </summary>
        public override string ProductCode()
        {
            try
            {
                string productCode = string.Empty;
                _axCZKEM1.GetProductCode(_machineNumber, out productCode);
                return productCode;
            }
            catch
            {
                _lastError = LastError.PRODUCT_CODE;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return string.Empty;
            }
        }

        public override bool Beep(int delayMS)
        {
            try
            {
                return _axCZKEM1.Beep(delayMS);
            }
            catch
            {
                _lastError = LastError.BEEP;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        public override bool PlaySound(int index)
        {
            try
            {
                return _axCZKEM1.PlayVoiceByIndex(index);
            }
            catch
            {
                _lastError = LastError.PLAY_SOUND;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        public override bool ClearLCD()
        {
            try
            {
                return _axCZKEM1.ClearLCD();
            }
            catch
            {
                _lastError = LastError.CLEAR_LCD;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        public override bool WriteToLCD(int row, int col, string text)
        {
            try
            {
                return _axCZKEM1.WriteLCD(row, col, text);
            }
            catch
            {
                _lastError = LastError.WRITE_TO_LCD;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// As in GetDeviceInfo, -1 comes back both on an exception and when the SDK does not fill
        /// status.
        /// </summary>
        public override int GetDeviceStatus(int dwInfo)
        {
            int status = -1;
            try
            {
                _axCZKEM1.GetDeviceStatus(_machineNumber, dwInfo, ref status);
                return status;
            }
            catch
            {
                _lastError = LastError.DEVICE_STATUS;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return status;
            }
        }

        /// <summary>
        /// Downloads the attendance log into a table. The device is disabled, ReadGeneralLogData
        /// loads the records into SDK memory, and SSR_GetGeneralLogData hands them back one per
        /// call until it returns false. If the first load fails, the device is re-enabled, the
        /// session is rebuilt with a two-second pause on each side, and the load is tried once
        /// more. On the main path the device is re-enabled and real-time reads restart before
        /// returning.
        /// </summary>
        public override DataTable GetGeneralLogData(bool byPeriod, DateTime startDate, DateTime endDate)
        {
            try
            {
                int idwErrorCode = -1;
                DataTable tableLog = AccessUtils.AccessUtils.GenerateGeneralLogTable();
                _axCZKEM1.EnableDevice(_machineNumber, false);
                bool res = _axCZKEM1.ReadGeneralLogData(_machineNumber);
                if (!res)
                {
                    LogMessage("first try error read log, try reconnect");
                    // Re-enabled before disconnecting, so the terminal is not left disabled if the
                    // reconnect fails and the method returns early with an empty table.
                    _axCZKEM1.EnableDevice(_machineNumber, true);
                    Disconnect();
                    Thread.Sleep(2000);
                    // ConnectEthernet also drains the real-time buffer as part of reconnecting, so
                    // buffered transactions are consumed here too.
                    if (!ConnectEthernet())
                    {
                        LogMessage("error connect to device, ignore");
                        return tableLog;
                    }
                    // The second pause gives the new session time before the device is disabled
                    // and the log is loaded again.
                    Thread.Sleep(2000);
                    _axCZKEM1.EnableDevice(_machineNumber, false);
                    res = _axCZKEM1.ReadGeneralLogData(_machineNumber);
                }

                if (res)
                {
                    LogMessage("GetGeneralLogData iFace: ReadGeneralLogData success ");
                    string dwEnrollNumber = "";
                    int dwVerifyMode = -1;
                    int dwInOutMode = -1;
                    int dwYear = -1;
                    int dwMonth = -1;
                    int dwDay = -1;
                    int dwHour = -1;
                    int dwMinute = -1;
                    int dwWorkCode = -1;
                    int dwSecond = -1;
                    // Each call fills all out parameters for the next record; the work code is
                    // passed by ref, so it keeps its previous value if the SDK does not write it.
                    while (_axCZKEM1.SSR_GetGeneralLogData(_machineNumber, out dwEnrollNumber, out dwVerifyMode,
                            out dwInOutMode, out dwYear, out dwMonth, out dwDay, out dwHour, out dwMinute, out dwSecond, ref dwWorkCode))
                    {
                        // A record whose parts do not form a valid date keeps DateTime.MinValue
                        // instead of aborting the download. With byPeriod set, such a record is
                        // dropped unless startDate is DateTime.MinValue.
                        DateTime recordTime = DateTime.MinValue;
                        try
                        {
                            recordTime = new DateTime(dwYear, dwMonth, dwDay, dwHour, dwMinute, dwSecond);
                        }
                        catch (Exception ex) { }
                        // The daylight-saving correction uses the host's zone rules on the
                        // record's own date. With AddHoursInDaylightSavings = 1, a record stamped
                        // 08:00 on a summer day is stored as 09:00, while a winter record is
                        // unchanged.
                        if (AddHoursInDaylightSavings != 0 && TimeZoneInfo.Local.IsDaylightSavingTime(recordTime))
                        {
                            recordTime = recordTime.AddHours(AddHoursInDaylightSavings);
                        }
                        // Period filtering happens after the DST shift and is inclusive at both
                        // ends: a record exactly at endDate is kept, and one a second later is
                        // skipped.
                        if (byPeriod && (recordTime < startDate || recordTime > endDate))
                            continue;
                        // Row order must match GenerateGeneralLogTable: enroll number text, verify
                        // mode, in/out state, work code, adjusted time, then the fixed "-1" and -1
                        // columns.
                        tableLog.Rows.Add(dwEnrollNumber, dwVerifyMode, dwInOutMode, dwWorkCode, recordTime, "-1", -1);
                    }
                }
                else
                {
                    // An error code of 0 after a failed read is logged as an empty result rather
                    // than as an error: the device returned no records.
                    _axCZKEM1.GetLastError(ref idwErrorCode);

                    if (idwErrorCode != 0)
                    {
                        LogMessage("Reading data from terminal failed,ErrorCode: " + idwErrorCode);
                    }
                    else
                    {
                        LogMessage("No data from terminal returns!");
                    }
                }
                _axCZKEM1.EnableDevice(_machineNumber, true);
                StartRealTimeReads();
                return tableLog;
            }
            catch (Exception ex)
            {
                // The null-conditional keeps this re-enable from throwing again when the SDK
                // object is null in ADMS mode.
                _axCZKEM1?.EnableDevice(_machineNumber, true);
                LogMessage("BuildAllUserInfoTable iFace: exception: " + ex.Message, ex);
                _lastError = LastError.GET_GENERAL_LOG;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return null;
            }
        }

        /// <summary>
        /// On success RefreshData is called so the terminal refreshes its data after the deletion.
        /// A plain false from the SDK is only logged with its error code; only exceptions raise
        /// ErrorConnectingDevice.
        /// </summary>
        public override bool DeleteEnrollData(int dwEnrollnumber, int dwBackupNumber)
        {
            try
            {
                if (_axCZKEM1.SSR_DeleteEnrollData(_machineNumber, dwEnrollnumber.ToString(), dwBackupNumber))
                {
                    RefreshData();
                    LogMessage("User deleted with success: " + dwEnrollnumber);
                    return true;
                }
                else
                {
                    int idwErrorCode = -1;
                    _axCZKEM1.GetLastError(ref idwErrorCode);
                    LogMessage("Error delete number: " + dwEnrollnumber + ", error code: " + idwErrorCode);
                    return false;
                }
            }
            catch
            {
                _lastError = LastError.DELETE_ENROLL_DATA;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Returns one row whenever no exception occurs. The boolean result of GetEnrollDataStr is
        /// not checked, so a missing template shows up as the initial -1, empty string and -1
        /// values. dwEMachineNumber is passed as the second machine number.
        /// </summary>
        public override DataTable GetEnrollDataStr(int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber)
        {
            try
            {
                DataTable fingerTable = AccessUtils.AccessUtils.GenerateFingerStrTable();
                int iValidFlag = -1;
                string sTmpData = string.Empty;
                int iLength = -1;
                _axCZKEM1.GetEnrollDataStr(_machineNumber, dwEnrollNumber, dwEMachineNumber,
                    dwBackupNumber, ref iValidFlag, ref sTmpData, ref iLength);
                fingerTable.Rows.Add(iValidFlag, sTmpData, iLength);
                return fingerTable;
            }
            catch
            {
                _lastError = LastError.GET_ENROLL_DATA;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return null;
            }
        }

        /// <summary>
        /// Inverse of the cast in the HID handlers: 4294967295 becomes -1 bit for bit, so the SDK's
        /// int setter can carry the full unsigned range.
        /// </summary>
        public override void SetCardNumber(int index, uint cardNumber)
        {
            try
            {
                _axCZKEM1.set_CardNumber(index, unchecked((int)cardNumber));
            }
            catch
            {
                _lastError = LastError.SET_CARD_NUMBER;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
            }
        }

        /// <summary>
        /// Failures come back only as false, with no LastError update and no error event, so the
        /// write methods that call it afterwards are not interrupted by refresh errors.
        /// </summary>
        public override bool RefreshData()
        {
            try
            {
                return _axCZKEM1.RefreshData(_machineNumber);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sets _isReleasingMoviments around the drain and clears it on both the success and the
        /// exception path. If the reset were skipped, CtrlBioComm_OnAttTransactionEx would ignore
        /// every later transaction.
        /// </summary>
        public override bool ReleaseMovimentsOnBuffer()
        {
            try
            {
                _isReleasingMoviments = true;
                bool res = CheckConnect();
                _isReleasingMoviments = false;
                return res;
            }
            catch (Exception ex)
            {
                _isReleasingMoviments = false;
                _lastError = LastError.RELEASE_MOVIMENTS;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        public override bool StartRealTimeReads()
        {
            if (!RealTimeMovs)
                return true;
            return true;
        }
        public override bool StopRealTimeReads()
        {
            if (!RealTimeMovs)
                return true;
            return true;
        }

        public override bool RemoveIDFromHashTable(string key)
        {
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.CONNECT_COM_INVALID;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Triggers the terminal's lock output through ACUnlock with the given delay on this
        /// machine.
        /// </summary>
        public override bool UnlockDoor(int delay, int doorNumber)
        {
            try
            {
                return _axCZKEM1.ACUnlock(_machineNumber, delay);
            }
            catch
            {
                _lastError = LastError.UNLOCK_DOOR;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Expands each logical time zone id into the three device slots that hold its schedules,
        /// then sends the whole list as one formatted string. Id n becomes 3n-2, 3n-1 and 3n, so
        /// ids 1 and 2 become 1, 2, 3, 4, 5, 6. SetTZInfo writes the same slots for a zone, so the
        /// numbering must stay in step with it.
        /// </summary>
        public override bool SetUserTZ(int enrollNumber, System.Collections.ArrayList timeZoneIds)
        {
            System.Collections.ArrayList terminalTimeZoneIds = new System.Collections.ArrayList();
            for (int i = 0; i < timeZoneIds.Count; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    // (n*3)-2 is the block base and j adds offsets 0 to 2, so n=4 yields 10, 11
                    // and 12; Convert.ToInt32 accepts ids stored as strings or boxed numbers.
                    terminalTimeZoneIds.Add((Convert.ToInt32(timeZoneIds[i]) * 3) - 2 + j);
                }
            }
            try
            {
                // A plain false from SetUserTZStr returns false without an error event; only
                // exceptions are reported.
                if (!_axCZKEM1.SetUserTZStr(_machineNumber, enrollNumber, GetZKListFormatedString(terminalTimeZoneIds)))
                    return false;
            }
            catch
            {
                _lastError = LastError.SET_USER_TIMEZONE;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
            return true;
        }

        public override bool EnableUser(int enrollNumber, bool enable)
        {
            try
            {
                // The machine number is passed both as the device and as the enroll machine, with
                // 0 as the backup number.
                return _axCZKEM1.EnableUser(_machineNumber, enrollNumber, _machineNumber, 0, enable);
            }
            catch
            {
                _lastError = LastError.SET_USER_TIMEZONE;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        public override bool SetUserGroup(int enrollNumber, string idGroup, int userGroup)
        {
            try
            {
                return _axCZKEM1.SetUserGroup(_machineNumber, enrollNumber, userGroup);
            }
            catch
            {
                _lastError = LastError.SET_USER_TIMEZONE;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Expands the ids exactly like SetUserTZ, but a group holds only three slots, so only the
        /// first three expanded values are used. One id 2 gives tz1 to tz3 = 4, 5, 6; with ids 2
        /// and 3, slots 7, 8 and 9 are dropped; with no ids, the defaults 1, 2, 3 (the slots of
        /// zone 1) are sent.
        /// </summary>
        public override bool SetGroupTZ(int groupId, System.Collections.ArrayList timeZoneIds)
        {
            System.Collections.ArrayList terminalTimeZoneIds = new System.Collections.ArrayList();
            for (int i = 0; i < timeZoneIds.Count; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    terminalTimeZoneIds.Add((Convert.ToInt32(timeZoneIds[i]) * 3) - 2 + j);
                }
            }
            try
            {
                // Verification combination and holiday validity are both sent as 0.
                int verificationCombValid = 0;
                int holidayValid = 0;
                int tz1 = 1;
                int tz2 = 2;
                int tz3 = 3;
                for (int i = 0; i < terminalTimeZoneIds.Count; i++)
                {
                    switch (i)
                    {
                        case 0:
                            tz1 = Convert.ToInt32(terminalTimeZoneIds[i]);
                            break;
                        case 1:
                            tz2 = Convert.ToInt32(terminalTimeZoneIds[i]);
                            break;
                        case 2:
                            tz3 = Convert.ToInt32(terminalTimeZoneIds[i]);
                            break;
                    }
                }
                return _axCZKEM1.SSR_SetGroupTZ(_machineNumber, groupId, tz1, tz2, tz3, verificationCombValid, holidayValid);
            }
            catch
            {
                _lastError = LastError.SET_USER_TIMEZONE;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Writes one logical zone as three consecutive device slots starting at 3n-2: zone 2 fills
        /// slots 4, 5 and 6 with parts 1, 2 and 3 of the weekly schedule built by DayScheduleBlock.
        /// Writing stops at the first slot the SDK rejects, so a false result can leave earlier
        /// slots already updated.
        /// </summary>
        public override bool SetTZInfo(int timeZoneNumber, System.Collections.Hashtable weekTimeZone)
        {
            int timeZoneBaseId = (timeZoneNumber * 3) - 2;
            string[] tzArray = new string[3];
            DayScheduleBlock dsb = new DayScheduleBlock();
            tzArray[0] = dsb.GetTZStringZK(weekTimeZone, 1);
            tzArray[1] = dsb.GetTZStringZK(weekTimeZone, 2);
            tzArray[2] = dsb.GetTZStringZK(weekTimeZone, 3);
            try
            {
                for (int i = 0; i < tzArray.Length; i++)
                {
                    if (!_axCZKEM1.SetTZInfo(_machineNumber, timeZoneBaseId + i, tzArray[i]))
                        return false;
                }
            }
            catch
            {
                _lastError = LastError.SET_USER_TIMEZONE;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
            return true;
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Writes one fingerprint template string for the user at finger slot dwBackupNumber, with
        /// 1 as the flag argument, then calls RefreshData so the change takes effect. A null or
        /// empty template string skips the write, so the method returns false but still refreshes.
        /// </summary>
        private bool PerformSetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege,
            string dwEnrollData, int dwPassword, byte[] templateBytes)
        {
            bool res = false;
            try
            {
                if (dwEnrollData != null && dwEnrollData.Length > 0)
                {
                    res = _axCZKEM1.SetUserTmpExStr(_machineNumber, dwEnrollNumber.ToString(), dwBackupNumber, 1, dwEnrollData);
                }
                // Runs whether or not a template was written; its own result is not part of the
                // return value.
                _axCZKEM1.RefreshData(_machineNumber);
                return res;
            }
            catch
            {
                _lastError = LastError.SET_ENROLL_DATA;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Disables the device, sets the card number on the SDK object, then writes the user with
        /// SSR_SetUserInfo and re-enables the device. The card is set first because SSR_SetUserInfo
        /// stores the card held by the SDK object along with the record.
        /// </summary>
        private bool PerformSetUserInfo(int dwEnrollNumber, string name, string password, int privilege, bool enabled,
                                                                                            string RFIDCardnumber, bool hasAccess)
        {
            try
            {
                _axCZKEM1.EnableDevice(_machineNumber, false);
                _axCZKEM1.SetStrCardNumber(RFIDCardnumber);
                // The password is replaced by **** in the log line; the other fields are logged as
                // given.
                LogMessage("PerformSetUserInfo: " + _machineNumber + "; " + dwEnrollNumber + "; " + name + "; " +
                           "****" + "; " + privilege + "; " + enabled);
                bool result = _axCZKEM1.SSR_SetUserInfo(_machineNumber, dwEnrollNumber.ToString(), name, password, privilege, enabled);
                LogMessage("result: " + result);
                _axCZKEM1.EnableDevice(_machineNumber, true);
                return result;
            }
            catch
            {
                _lastError = LastError.SET_USER_INFO;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Same connect sequence as ConnectEthernet, but it does not drain the buffer, does not set
        /// Connected and raises no error event. A false from Connect_Net is turned into an
        /// exception so both kinds of failure end in the catch and return false.
        /// </summary>
        private bool ConnectEthernetWithoutRelease()
        {
            bool res = false;

            try
            {
                if (_password != 0)
                {
                    _axCZKEM1.SetCommPassword(_password);
                }

                res = _axCZKEM1.Connect_Net(_ip, _port);
                if (!res)
                {
                    throw new Exception();
                }
                _connected = true;

                return res;
            }
            catch (Exception ex)
            {
                _lastError = LastError.NO_ERROR;
                _lastErrorString = GetStringFromLastError();
                return false;
            }
        }

        /// <summary>
        /// Shared worker for both GetAllUserInfo overloads. It disables the device, loads all user
        /// ids into SDK memory with ReadAllUserID (retrying once after a reconnect), optionally
        /// preloads templates, then walks users with SSR_GetAllUserInfo. Each user becomes one row
        /// with nested finger and face tables. On the normal path the device is re-enabled before
        /// returning; an exception returns null rather than a partial table.
        /// </summary>
        private DataTable BuildAllUserInfoTable(bool getFingerPrints, bool getFaces)
        {
            try
            {
                DataTable table = AccessUtils.AccessUtils.GenerateUserInformationTable();
                _axCZKEM1.EnableDevice(_machineNumber, false);
                bool res = _axCZKEM1.ReadAllUserID(_machineNumber);
                if (!res)
                {
                    LogMessage("Error getting user to memory");
                    // Disconnecting and reconnecting rebuilds the SDK session, and ConnectEthernet
                    // also drains the real-time buffer.
                    Disconnect();
                    Thread.Sleep(2000);
                    if (!ConnectEthernet())
                    {
                        LogMessage("Error connect to device");
                        // Returns the still-empty table at once when the reconnect fails.
                        return table;
                    }
                    Thread.Sleep(2000);
                    res = _axCZKEM1.ReadAllUserID(_machineNumber);
                }
                LogMessage("BuildAllUserInfoTable iFace: getFingerPrints: " + getFingerPrints +
                            ", getFingerPrints: " + getFingerPrints + ", _machineNumber: " + _machineNumber);
                // If the retried load also fails, the loop is skipped and an empty table is
                // returned after the device is re-enabled.
                if (res)
                {
                    if (getFingerPrints)
                    {
                        // ReadAllTemplate bulk-loads the templates into the SDK before the
                        // per-finger reads below, and runs only when fingerprints were requested.
                        _axCZKEM1.ReadAllTemplate(_machineNumber);
                    }
                    string dwEnrollNumber = "";
                    string strName = string.Empty;
                    string strPassWord = string.Empty;
                    int privilege = -1;
                    bool enable = false;
                    string str_CardNumber = string.Empty;
                    // Each successful call moves to the next user and fills the out parameters;
                    // the loop ends when the SDK reports no more users.
                    while (_axCZKEM1.SSR_GetAllUserInfo(_machineNumber, out dwEnrollNumber, out strName, out strPassWord, out privilege, out enable))
                    {
                        //Fingers
                        DataTable fingerTable = AccessUtils.AccessUtils.GenerateFingerTable();
                        if (getFingerPrints)
                        {

                            string tmpData = string.Empty; // Contains the returned fingerprint template
                            int tmpLength = -1; // The length of the returned fingerprint
                            // Each of the ten finger slots is read in its own try block, so one
                            // failing slot neither drops the user nor stops the remaining slots;
                            // slots without a template add no row.
                            for (int i = 0; i < 10; i++)
                            {
                                int flag = 0; // The flag returned identifies whether the fingerprint is enabled or not

                                try
                                {
                                    if (_axCZKEM1.GetUserTmpExStr(_machineNumber, dwEnrollNumber,
                                        i, out flag, out tmpData, out tmpLength))
                                    {
                                        // Save to DataTable
                                        fingerTable.Rows.Add(i, tmpData, tmpLength, new byte[0]);
                                    }

                                }
                                catch (Exception ex)
                                {
                                    // Ignore any errors
                                }
                            }
                        }

                        //GetFacesTable
                        DataTable faceTable = AccessUtils.AccessUtils.GenerateFacesTable();
                        if (getFaces)
                        {
                            string faceBuffer = string.Empty;
                            int faceLength = -1;
                            int faceIndex = 50;
                            // Faces are read only at index 50, the single slot SetFace writes.
                            if (_axCZKEM1.GetUserFaceStr(MachineNumber, dwEnrollNumber.ToString(), faceIndex, ref faceBuffer, ref faceLength))
                            {
                                LogMessage("GetUserFaceStr, dwEnrollNumber: " + dwEnrollNumber);
                                faceTable.Rows.Add(faceIndex, faceBuffer, faceLength, new byte[0], 0, 0, new byte[0]);
                            }
                        }

                        LogMessage("GetStrCardNumber, dwEnrollNumber: " + dwEnrollNumber);
                        // The card number is read after the user's other data, for the user just
                        // returned by SSR_GetAllUserInfo; the same variable is reused for every
                        // user.
                        _axCZKEM1.GetStrCardNumber(out str_CardNumber);
                        // Same column layout as the single row built in GetUserInfo.
                        table.Rows.Add(dwEnrollNumber, strName, strPassWord, privilege, enable, str_CardNumber,
                            fingerTable, true, 0, faceTable, new DataTable());
                    }
                }
                LogMessage("finish");
                _axCZKEM1.EnableDevice(_machineNumber, true);
                return table;
            }
            catch (Exception ex)
            {
                // As in GetGeneralLogData, the null-conditional guards the re-enable against a
                // null SDK object.
                _axCZKEM1?.EnableDevice(_machineNumber, true);
                LogMessage("BuildAllUserInfoTable iFace: exception: " + ex.Message, ex);
                _lastError = LastError.GET_ALL_USER_INFO;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return null;
            }
        }

        #endregion


        #region Not Implemented Functions

        public override string ReadFingerPrint()
        {
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.NO_ERROR;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return string.Empty;
            }
        }

        public override DataTable ReadFingerPrintZKUSBv10()
        {
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.NO_ERROR;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return new DataTable();
            }
        }

        public override bool SwitchRelay(string idDevices, int doorNumber, bool activate)
        {
            try
            {
                return true;
            }
            catch
            {
                _lastError = LastError.CONNECT_COM_INVALID;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        public override bool InitSDK()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.CONNECT_COM_INVALID;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        public override bool SetAccessPeriodOfTime(DateTime startTime1, DateTime stopTime1, DateTime startTime2, DateTime stopTime2,
            DateTime startTime3, DateTime stopTime3)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.PARTIAL_CONNECT;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip,
                    DateTime.Now, _lastErrorString));
                return true;
            }
        }

        public override bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege,
            uint RFIDCardnumber, int numberOfFingers, byte[] templates, int rfidCustomID, byte[] faceTemplates)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.CONNECT_COM_INVALID;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        public override bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege,
            uint RFIDCardnumber, int numberOfFingers, byte[] templates, int rfidCustomID, int scheduleGroup, byte[] faceTemplates)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.CONNECT_COM_INVALID;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        public override bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, 
            string RFIDCardnumber, int numberOfFingers, byte[] templates, int cardCustomID, int scheduleGroup, DataTable dtFaces)
        {
            return true;
        }

        public override DataTable GetNewRecords()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.CONNECT_COM_INVALID;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                // Records come from a full log read: byPeriod is false, so the two DateTime.Now
                // arguments have no effect.
                return GetGeneralLogData(false, DateTime.Now, DateTime.Now);
            }
        }

        public override bool Restart(string idDevice)
        {
            try
            {
                throw new Exception();

            }
            catch (Exception ex)
            {
                _lastError = LastError.CONNECT_COM_INVALID;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        public override bool UnlockDoor(string idDevice, int delay, int doorNumber, bool manualClosing)
        {
            try
            {
                throw new Exception();
            }
            catch (Exception ex)
            {
                _lastError = LastError.CONNECT_COM_INVALID;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        public override bool ReadCard()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.CONNECT_COM_INVALID;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        public override bool SetTimeZone(string idTimeZone, int Sun1, int Sun2, int Sun3, int Mon1, int Mon2, int Mon3,
            int Tue1, int Tue2, int Tue3, int Wed1, int Wed2, int Wed3, int Thu1, int Thu2, int Thu3,
            int Fri1, int Fri2, int Fri3, int Sat1, int Sat2, int Sat3, int Hol1Time1, int Hol1Time2,
            int Hol1Time3, int Hol2Time1, int Hol2Time2, int Hol2Time3, int Hol3Time1, int Hol3Time2, int Hol3Time3)
        {
            try
            {
                throw new Exception();
            }
            catch (Exception ex)
            {
                _lastError = LastError.CONNECT_COM_INVALID;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        public override bool SetUserAuthorize(string idEmployee, string idTimeZone, int AuthorizeDoorId)
        {
            try
            {
                throw new Exception();
            }
            catch (Exception ex)
            {
                _lastError = LastError.CONNECT_COM_INVALID;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        public override bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword, byte[] templateBytes, int versionFingerPrint)
        {
            try
            {
                // Shares PerformSetEnrollData with the other overloads; versionFingerPrint does
                // not change the write.
                return PerformSetEnrollData(dwEnrollNumber, dwBackupNumber, dwMachinePrivilege, dwEnrollData, dwPassword, templateBytes);
            }
            catch
            {
                _lastError = LastError.NO_ERROR;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Looks up a work code's name by its numeric id, so the id text must parse as an int. A
        /// FormatException or an SDK exception only updates LastError, without an error event. An
        /// empty string is returned for every failure, including a plain false from
        /// SSR_GetWorkCode.
        /// </summary>
        public override string getWorkCode(string workCodeId)
        {
            try
            {
                string sWorkCodeName = "";
                int idwErrorCode = -1;
                if (_axCZKEM1.SSR_GetWorkCode(Convert.ToInt32(workCodeId), out sWorkCodeName))
                {
                    return sWorkCodeName;
                }
                else
                {
                    _axCZKEM1.GetLastError(ref idwErrorCode);
                }
            }
            catch (Exception ex)
            {
                _lastError = LastError.GET_WORK_CODE;
                _lastErrorString = GetStringFromLastError();
            }
            return "";
        }

        /// <summary>
        /// Stores a work code name under a numeric id and, on success, refreshes device data before
        /// returning "ok". Any failure returns an empty string, so callers test for "ok".
        /// </summary>
        public override string setWorkCode(string workCodeId, string workCodeName)
        {
            try
            {
                int idwErrorCode = -1;
                if (_axCZKEM1.SSR_SetWorkCode(Convert.ToInt32(workCodeId), workCodeName))
                {
                    _axCZKEM1.RefreshData(MachineNumber);
                    return "ok";
                }
                else
                {
                    _axCZKEM1.GetLastError(ref idwErrorCode);
                }
            }
            catch (Exception ex)
            {
                _lastError = LastError.SET_WORK_CODE;
                _lastErrorString = GetStringFromLastError();
            }
            return "";
        }

        public override string deleteWorkCode(string workCodeId)
        {
            try
            {
                int idwErrorCode = -1;
                // The id "-1" clears every work code with SSR_ClearWorkCode, and any other id
                // deletes just that code. Success returns "ok" without the data refresh
                // setWorkCode performs; failure returns an empty string.
                if (workCodeId == "-1")
                {
                    if (_axCZKEM1.SSR_ClearWorkCode())
                    {
                        return "ok";
                    }
                    else
                    {
                        _axCZKEM1.GetLastError(ref idwErrorCode);
                    }
                }
                else
                {
                    if (_axCZKEM1.SSR_DeleteWorkCode(Convert.ToInt32(workCodeId)))
                    {
                        return "ok";
                    }
                    else
                    {
                        _axCZKEM1.GetLastError(ref idwErrorCode);
                    }
                }
            }
            catch (Exception ex)
            {
                _lastError = LastError.REMOVE_WORK_CODE;
                _lastErrorString = GetStringFromLastError();
            }
            return "";
        }

        public override string ReadTag()
        {
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.CONNECT_COM_INVALID;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return "";
            }
        }

        public override bool WriteTag(string tagNumber)
        {
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.CONNECT_COM_INVALID;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        public override byte[] StartEnrollWithReturn(int userId, int fingerID)
        {
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.CONNECT_COM_INVALID;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return null;
            }
        }

        public override string ReadCardWithReturn()
        {
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.CONNECT_COM_INVALID;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return "";
            }
        }


        public override string ReadSystemInfo()
        {
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.CONNECT_COM_INVALID;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return "";
            }
        }

        public override string ReadConfig()
        {
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.CONNECT_COM_INVALID;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return "";
            }
        }

        public override bool SetConfigurations(bool dhcp, bool useServer, bool syncTime, string ipAddress, string gateway,
            string subnetMask, string serverIP, string port)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.CONNECT_COM_INVALID;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        public override bool setInbioMultiCard(string index, string doorId, string group1, string group2, string group3, string group4, string group5)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.CONNECT_COM_INVALID;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        public override bool deleteInbioMultiCard(string index, string group)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.CONNECT_COM_INVALID;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        public override bool SetPalm(int machineNumber, int dwEnrollNumber, int index, string template)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.CONNECT_COM_INVALID;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        public override bool InbioData(int type, string tableName, string data, string filter, string options, out string strResult)
        {
            // An out parameter must be assigned on every path, so it is set before the try.
            strResult = "";
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.CONNECT_COM_INVALID;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnections.DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        public override bool SendInbioInformation()
        {
            return true;
        }

        public override string ScreenShot(string path)
        {
            return "";
        }

        public override bool SendTextLedPanel(int window, string text, string color, int font)
        {
            return true;
        }

        public override bool SendStaticTextLedPanel(int window, string text, string color, int font, int width, int height)
        {
            return true;
        }

        public override bool SendPictureLedPanel(int window, int width, int height, string picture)
        {
            return true;
        }

        public override bool SupremaRemoveDoor()
        {
            return true;
        }

        public override bool SupremaAddDoor(string doorName, int timeout, int relay, int doorPort, int doorSwitchType)
        {
            return true;
        }

        public override bool SupremaAuthConfig(string authMode, bool useServerMatching, bool useFullAccess, int authTimeout)
        {
            return true;
        }

        public override bool SupremSystemConfig(int timezone, bool syncTime, bool useInterphone, bool keyEncrypted, bool useJobCode, bool useAlphanumericID, int cameraFrequency, bool secureTamper)
        {
            return true;
        }

        public override bool ClearCountPeople()
        {
            return true;
        }
        #endregion
    }
}
