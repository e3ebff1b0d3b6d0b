/*
 * Defines the argument types for device events: a base carrying the device's id, name and IP, and
 * subclasses that each add their own payload through the constructor. All properties are get-only,
 * so the values are fixed once the object is built.
 */
using System;

namespace DeviceConnections
{
    /// <summary>
    /// What every event of a device carries: the device that raised it.
    /// </summary>
    public class DeviceConnEventArgs : EventArgs
    {
        public DeviceConnEventArgs(string idDevice, string name, string ip)
        {
            IdDevice = idDevice;
            Name = name;
            Ip = ip;
        }

        public string IdDevice { get; }
        public string Name { get; }
        public string Ip { get; }
    }

    /// <summary>
    /// Date and Error describe one failure; Program prints Error when ErrorConnectingDevice fires.
    /// </summary>
    public class DeviceConnErrorEventArgs : DeviceConnEventArgs
    {
        public DeviceConnErrorEventArgs(string idDevice, string name, string ip, DateTime date, string error)
            : base(idDevice, name, ip)
        {
            Date = date;
            Error = error;
        }

        public DateTime Date { get; }
        public string Error { get; }
    }

    /// <summary>
    /// WorkCode and CardNumber are strings here, while RFIDCardVerifyEventArgs carries the card as
    /// uint. UserId is an int, though the log table's EnrollNumber column is a string, so a caller
    /// comparing them must convert.
    /// </summary>
    public class DeviceConnVerifyEventArgs : DeviceConnEventArgs
    {
        public DeviceConnVerifyEventArgs(string idDevice, string name, string ip, int userId, int verifyMethod,
            DateTime date, int attState, string workCode, string cardNumber, int doorNumber, int eventType)
            : base(idDevice, name, ip)
        {
            UserId = userId;
            VerifyMethod = verifyMethod;
            Date = date;
            AttState = attState;
            WorkCode = workCode;
            CardNumber = cardNumber;
            DoorNumber = doorNumber;
            EventType = eventType;
        }

        public int UserId { get; }
        public int VerifyMethod { get; }
        public DateTime Date { get; }
        public int AttState { get; }
        public string WorkCode { get; }
        public string CardNumber { get; }
        public int DoorNumber { get; }
        public int EventType { get; }
    }

    /// <summary>
    /// Adds only a Date to the device fields, with no user, method or card.
    /// </summary>
    public class DeviceConnNotVerifyEventArgs : DeviceConnEventArgs
    {
        public DeviceConnNotVerifyEventArgs(string idDevice, string name, string ip, DateTime date)
            : base(idDevice, name, ip)
        {
            Date = date;
        }

        public DateTime Date { get; }
    }

    /// <summary>
    /// Score is stored as given; this type places no range on it.
    /// </summary>
    public class FingerEventArgs : DeviceConnEventArgs
    {
        public FingerEventArgs(string idDevice, string name, string ip, int score)
            : base(idDevice, name, ip)
        {
            Score = score;
        }

        public int Score { get; }
    }

    /// <summary>
    /// Result is text and ActionResult a number, stored side by side with the Template string and
    /// its TemplateLength.
    /// </summary>
    public class EnrollFingerEventArgs : DeviceConnEventArgs
    {
        public EnrollFingerEventArgs(string idDevice, string name, string ip, int enrollNumber, int fingerIndex,
            int templateLength, string result, DateTime date, int actionResult, string template)
            : base(idDevice, name, ip)
        {
            EnrollNumber = enrollNumber;
            FingerIndex = fingerIndex;
            TemplateLength = templateLength;
            Result = result;
            Date = date;
            ActionResult = actionResult;
            Template = template;
        }

        public int EnrollNumber { get; }
        public int FingerIndex { get; }
        public int TemplateLength { get; }
        public string Result { get; }
        public DateTime Date { get; }
        public int ActionResult { get; }
        public string Template { get; }
    }

    /// <summary>
    /// As a uint, the card number can reach 4294967295, unlike the string card numbers of the
    /// verify arguments and the user table.
    /// </summary>
    public class RFIDCardVerifyEventArgs : DeviceConnEventArgs
    {
        public RFIDCardVerifyEventArgs(string idDevice, string name, string ip, uint cardNumber)
            : base(idDevice, name, ip)
        {
            CardNumber = cardNumber;
        }

        public uint CardNumber { get; }
    }
}
