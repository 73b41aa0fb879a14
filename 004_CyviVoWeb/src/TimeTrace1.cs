using System;
using System.Diagnostics;


namespace CyviVo.Web
{
    public class TimeTrace1
    {
        public static void WriteLine(string message)
        {
            Trace.WriteLine(DateTime.Now.ToShortDateString() + " " + DateTime.Now.Hour +
                            ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second + ":" + DateTime.Now.Millisecond + " " +
                            message);
        }


        public static void WriteLine(int indentLevel, string message)
        {
            Trace.IndentLevel = indentLevel;
            Trace.WriteLine(DateTime.Now.ToShortDateString() + " " + DateTime.Now.Hour +
                            ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second + ":" + DateTime.Now.Millisecond + " " +
                            message);
        }

        
        public static void WriteLine(bool isWrite, string message)
        {
          
            Trace.WriteLineIf(isWrite, DateTime.Now.ToShortDateString() + " " + DateTime.Now.Hour +
                            ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second + ":" + DateTime.Now.Millisecond + " " +
                            message);
        }

        public static void WriteLine(int indentLevel, bool isWrite, string message)
        {
            Trace.IndentLevel = indentLevel;
            Trace.WriteLineIf(isWrite, DateTime.Now.ToShortDateString() + " " + DateTime.Now.Hour +
                            ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second + ":" + DateTime.Now.Millisecond + " " +
                            message);
        }



    }
}
