/*
 * Writes messages to System.Diagnostics.Trace, each prefixed with the local short date and the
 * time to the millisecond, so they reach whatever trace listeners are configured. Overloads add an
 * indent level, a flag that decides whether anything is written, or both.
 */
using System;
using System.Diagnostics;


namespace CyviVo.Web
{
    public class TimeTrace1
    {
        public static void WriteLine(string message)
        {
            DateTime now = DateTime.Now;
            // Time parts are not zero-padded: 9:05:03.007 appears as 9:5:3:7 after the date.
            Trace.WriteLine(now.ToShortDateString() + " " + now.Hour +
                            ":" + now.Minute + ":" + now.Second + ":" + now.Millisecond + " " +
                            message);
        }


        public static void WriteLine(int indentLevel, string message)
        {
            // The indent level is global to Trace and is not restored, so later trace output keeps
            // it.
            Trace.IndentLevel = indentLevel;
            DateTime now = DateTime.Now;
            Trace.WriteLine(now.ToShortDateString() + " " + now.Hour +
                            ":" + now.Minute + ":" + now.Second + ":" + now.Millisecond + " " +
                            message);
        }

        
        public static void WriteLine(bool isWrite, string message)
        {
          
            DateTime now = DateTime.Now;
            Trace.WriteLineIf(isWrite, now.ToShortDateString() + " " + now.Hour +
                            ":" + now.Minute + ":" + now.Second + ":" + now.Millisecond + " " +
                            message);
        }

        public static void WriteLine(int indentLevel, bool isWrite, string message)
        {
            Trace.IndentLevel = indentLevel;
            DateTime now = DateTime.Now;
            Trace.WriteLineIf(isWrite, now.ToShortDateString() + " " + now.Hour +
                            ":" + now.Minute + ":" + now.Second + ":" + now.Millisecond + " " +
                            message);
        }



    }
}
