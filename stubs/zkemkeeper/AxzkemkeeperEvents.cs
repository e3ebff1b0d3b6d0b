// STAND-IN, not ZKTeco's code: the event classes of zkemkeeper's ActiveX control (Axzkemkeeper), which the
// product's window hosts and whose events it hands to ZKiFaceConnector's CtrlBioComm_On* handlers. Each has
// the fields those handlers read, set by its constructor; those whose handler reads nothing have no members.
namespace Axzkemkeeper
{
    /// <summary>
    /// The generated wrapper class also has an isInValid field, the event's second argument, which
    /// this stub leaves out.
    /// </summary>
    public class _IZKEMEvents_OnAttTransactionExEvent
    {
        public string enrollNumber;
        public int attState;
        public int verifyMethod;
        public int year;
        public int month;
        public int day;
        public int hour;
        public int minute;
        public int second;
        public int workCode;

        public _IZKEMEvents_OnAttTransactionExEvent(string enrollNumber, int attState, int verifyMethod, int year,
            int month, int day, int hour, int minute, int second, int workCode)
        {
            this.enrollNumber = enrollNumber;
            this.attState = attState;
            this.verifyMethod = verifyMethod;
            this.year = year;
            this.month = month;
            this.day = day;
            this.hour = hour;
            this.minute = minute;
            this.second = second;
            this.workCode = workCode;
        }
    }

    public class _IZKEMEvents_OnEnrollFingerEvent
    {
        public int enrollNumber;
        public int fingerIndex;
        public int actionResult;
        public int templateLength;

        public _IZKEMEvents_OnEnrollFingerEvent(int enrollNumber, int fingerIndex, int actionResult, int templateLength)
        {
            this.enrollNumber = enrollNumber;
            this.fingerIndex = fingerIndex;
            this.actionResult = actionResult;
            this.templateLength = templateLength;
        }
    }

    public class _IZKEMEvents_OnFingerFeatureEvent
    {
        public int score;

        public _IZKEMEvents_OnFingerFeatureEvent(int score)
        {
            this.score = score;
        }
    }

    public class _IZKEMEvents_OnHIDNumEvent
    {
        public int cardNumber;

        public _IZKEMEvents_OnHIDNumEvent(int cardNumber)
        {
            this.cardNumber = cardNumber;
        }
    }

    public class _IZKEMEvents_OnVerifyEvent
    {
        public int userID;

        public _IZKEMEvents_OnVerifyEvent(int userID)
        {
            this.userID = userID;
        }
    }

    /// <summary>
    /// Empty here and below, while the generated wrappers carry each event's arguments as fields.
    /// </summary>
    public class _IZKEMEvents_OnAlarmEvent
    {
    }

    public class _IZKEMEvents_OnDeleteTemplateEvent
    {
    }

    public class _IZKEMEvents_OnDoorEvent
    {
    }

    public class _IZKEMEvents_OnEMDataEvent
    {
    }

    public class _IZKEMEvents_OnEmptyCardEvent
    {
    }

    public class _IZKEMEvents_OnKeyPressEvent
    {
    }

    public class _IZKEMEvents_OnNewUserEvent
    {
    }

    public class _IZKEMEvents_OnWriteCardEvent
    {
    }
}
