/*
 * Declares the error codes a driver can record and the device kinds, each kind enum holding only
 * ZKiFaceConnector.
 */
namespace AccessUtils
{
    /// <summary>
    /// The error a device driver met last; DeviceConnection.GetStringFromLastError gives its text.
    /// </summary>
    public enum LastError
    {
        /// <summary>
        /// As the first member it has value 0, the default of an unset LastError. Every member
        /// needs an entry in DeviceConnection.ErrorTexts, or GetStringFromLastError throws
        /// KeyNotFoundException for it.
        /// </summary>
        NO_ERROR,
        CONNECT_COM_INVALID,
        PARTIAL_CONNECT,
        DISCONNECT_INVALID,
        ENABLE_DEVICE_INVALID,
        RESTART,
        CLEAR_ADMIN,
        CLEAR_LOG,
        CLEAR_DATA,
        SYNC_TIME,
        CANCEL_OP,
        START_IDENTIFY,
        ENROLL,
        SET_ENROLL_DATA,
        GET_ENROLL_DATA,
        DELETE_ENROLL_DATA,
        SET_USER_INFO,
        GET_USER_INFO,
        GET_ALL_USER_INFO,
        SET_CARD_NUMBER,
        SET_USER_TIMEZONE,
        GET_DEVICE_INFO,
        DEVICE_STATUS,
        FIRMWARE_VERSION,
        PRODUCT_CODE,
        BEEP,
        PLAY_SOUND,
        CLEAR_LCD,
        WRITE_TO_LCD,
        UNLOCK_DOOR,
        GET_GENERAL_LOG,
        RELEASE_MOVIMENTS,
        GET_WORK_CODE,
        SET_WORK_CODE,
        REMOVE_WORK_CODE
    }

    public enum DevicesType
    {
        ZKiFaceConnector
    }

    public enum TimeTrackDevicesType
    {
        ZKiFaceConnector
    }
}
