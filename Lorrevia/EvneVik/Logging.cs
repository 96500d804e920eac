using System;
using System.Diagnostics;

/// <summary>
/// The log the EvneVik and SelbeVel files call (global namespace, as they call it without a using);
/// the same levels as DalnoVio's own Logging, written to the trace listeners.
/// </summary>
public class Logging
{
    public static void Exception(string Info, int iSatck = 3)
    {
        Write("Exception", Info, iSatck);
    }
    public static void Error(string Info, int iSatck = 3)
    {
        Write("Error", Info, iSatck);
    }
    public static void Info(string Info, int iSatck = 3)
    {
        Write("Info", Info, iSatck);
    }
    public static void Fatal(string Info, int iSatck = 3)
    {
        Write("Fatal", Info, iSatck);
    }
    public static void Warning(string Info, int iSatck = 3)
    {
        Write("Warning", Info, iSatck);
    }
    public static void Debug(string Info, int iSatck = 3)
    {
        Write("Debug", Info, iSatck);
    }

    private static void Write(string level, string info, int iSatck)
    {
        // Frame iSatck - 1 from here is the caller of the public method (0 is Write, 1 the level method).
        var method = new StackFrame(iSatck - 1).GetMethod();
        Trace.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss-fff}  [{level}]  {method?.DeclaringType?.FullName}::{method?.Name}  {info}");
    }
}
