/*
 * Exception whose message is passed through ClientMsg.Format, which adds a trailing period, so
 * callers supply unpunctuated ClientMsg text; the parameterless form keeps the default message.
 */
using System;
using System.Runtime.Serialization;

namespace DrariVan.Lic
{
    public class AccuClientException : Exception
    {
        public AccuClientException()
            : base()
        { }

        public AccuClientException(string message)
            : base(ClientMsg.Format(message))
        { }

        public AccuClientException(string message, Exception innerException)
            : base(ClientMsg.Format(message), innerException)
        { }

        protected AccuClientException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        public string Text { get { return Message; } }
    }
}
