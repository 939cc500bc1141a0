/*
 * Exception that carries an AccuResult. The code-based constructors take the code's constant name
 * as the message and walk the call stack to record the method and source line that raised it,
 * while the AccuResult-based ones take a prepared result. The result survives serialization under
 * the "AccuRes" key, and ToString prints it with the stack trace and every nested inner exception.
 */
using System;
using System.Runtime.Serialization;
using System.Reflection;
using System.Diagnostics;
using System.Text;

namespace DrariVan.Lic
{
    [Serializable]
    public class AccuResException : Exception
    {
        private struct ExceptionStackPoint
        {
            public string method;
            public int line;

            public override string ToString()
            {
                return String.Format("{0}({1})", method, line);
            }
        }

        /// <summary>
        /// Frame 0 is this method, and frames are skipped while their method is declared by the
        /// exception's runtime type, so the first remaining frame is the code that called the
        /// constructor. The line comes from debug symbols and is 0 when none are available.
        /// </summary>
        private ExceptionStackPoint GetExceptionStackPoint()
        {
            StackTrace st = new StackTrace(true);

            int iFrame = 0;
            StackFrame stackFrame = st.GetFrame(iFrame);
            MethodBase mb = stackFrame.GetMethod();

            // Go up the stack to get to a level that didn't start inside
            // this class. This returns the true location of where the
            // exception occurred.
            while (mb.DeclaringType == this.GetType() && iFrame < st.FrameCount)
            {
                ++iFrame;
                stackFrame = st.GetFrame(iFrame);
                mb = stackFrame.GetMethod();
            }

            ExceptionStackPoint point = new ExceptionStackPoint();
            point.method = string.Format("{0}.{1}.{2}", mb.DeclaringType.Namespace, mb.DeclaringType.Name, mb.Name);
            point.line = stackFrame.GetFileLineNumber();

            return point;
        }

        public AccuResException() : base()
        {
            ExceptionStackPoint point = GetExceptionStackPoint();
            // The located method path goes into ClassName and the line number into ExtraCode; -1
            // is the value of ERR_GEN_ERROR.
            this.AccuRes = new AccuResult(point.method, -1, point.line);
        }

        protected AccuResException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads the value that GetObjectData stores under the same key, so renaming the key on
            // one side breaks deserialization.
            this.AccuRes = (AccuResult)info.GetValue("AccuRes", typeof(AccuResult));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("AccuRes", this.AccuRes);
        }

        public AccuResException(int accResExcCode) : base(AccuResult.StringFromCode(accResExcCode))
        {
            ExceptionStackPoint point = GetExceptionStackPoint();
            this.AccuRes = new AccuResult(point.method, accResExcCode, point.line);
        }

        public AccuResException(int accResExcCode, Exception e) : base(AccuResult.StringFromCode(accResExcCode), e)
        {
            ExceptionStackPoint point = GetExceptionStackPoint();
            this.AccuRes = new AccuResult(point.method, accResExcCode, point.line);
        }

        public AccuResException(AccuResult accuRes) : base(accuRes.Message)
        {
            this.AccuRes = accuRes;
        }

        public AccuResException(AccuResult accuRes, Exception inner) : base(accuRes.Message, inner)
        {
            this.AccuRes = accuRes;
        }

        public AccuResult AccuRes { get; private set; }

        public override String ToString()
        {
            StringBuilder result = new StringBuilder();
            result.AppendFormat("{0}\n", AccuRes.ToString());
            result.AppendFormat("{0}\n", StackTrace);

            Exception inner = this.InnerException;
            // Each deeper inner exception gets one more tab, and its stack-trace newlines are
            // rewritten so every line carries that indentation.
            string tabs = "\t";
            while (inner != null)
            {
                result.AppendFormat("{0}Inner: {1}\n", tabs, inner.Message);
                if (inner.StackTrace != null)
                    result.AppendFormat("{0}{1}\n", tabs, inner.StackTrace.Replace("\n", String.Format("\n{0}", tabs)));
                tabs += "\t";
                inner = inner.InnerException;
            }

            return result.ToString();
        }
    }
}
