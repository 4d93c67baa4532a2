using System;
using System.Runtime.CompilerServices;
using System.Threading;
using Nokia_DeviceHub_ServiceWinPRT;

namespace Nokia.DeviceHub.Common
{
  public enum TRACE_ZONE { ALL, BT_DISCOVER, UPNP_DISCOVER, NAC, EXCEPTION, RPC, ERROR, INFORMATION, VERBOSE, SERVICE, UTIL, SERVER, UI, DEVICE_DETECT, DEVICE_ERROR, CONTENTPROVIDERS_ZONE }

  public class Tracer
  {
    /// <summary>
    /// Writes one trace line unless the zone is BT_DISCOVER, NAC or UPNP_DISCOVER. The class name
    /// is the caller's file name between the last backslash and the last dot, so "C:\src\Foo.cs"
    /// gives "Foo". The line reads time-TID:n [ZONE] Class::Method::message. The zone tag is
    /// replaced by a single space for ALL, and a newline is appended before the line is passed to
    /// TracerS.Trace.
    /// </summary>
    public static void Trace(string str = "", TRACE_ZONE zone = TRACE_ZONE.ALL, [CallerFilePath]string file = "", [CallerMemberName]string methodName = "")
    {
      if (zone == TRACE_ZONE.BT_DISCOVER)
        return;

      if (zone == TRACE_ZONE.NAC)
        return;

      if (zone == TRACE_ZONE.UPNP_DISCOVER)
        return;
      
      var time = DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss:fff");
      int myTid = Thread.CurrentThread.ManagedThreadId;
      string className = file.Substring(file.LastIndexOf("\\") + 1, ((file.LastIndexOf(".")) - file.LastIndexOf("\\") - 1));
      string zoneStr = " ";
      if (zone != TRACE_ZONE.ALL)
        zoneStr = " [" + zone + "] ";

      string traceString = time + "-TID:" + myTid + zoneStr + className +
          "::" + methodName + "::" + str;

      TracerS.Trace(traceString + "\n");
    }
  }
}
