// Stand-in for the device library (ImobiePodLib): its error type.
using System;

namespace ImobiePodLib.Exceptions
{
    /// <summary>
    /// The library's error. MessageId is a text key; MsgParas fill its format fields.
    /// </summary>
    public class BaseImobieTransLibException : Exception
    {
        public BaseImobieTransLibException(string messageId, params object[] msgParas)
            : base(messageId)
        {
            MessageId = messageId;
            MsgParas = msgParas;
        }

        public string MessageId { get; private set; }

        public object[] MsgParas { get; private set; }
    }
}
