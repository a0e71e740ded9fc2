// Stand-in for ExternAPIProxy, the platform analytics bridge (namespace RENNOTIA, as DataAnalysisManager imports): sends nothing, only writes a Debug.Log line per call.
using UnityEngine;

namespace RENNOTIA
{
    public static class ExternAPIProxy
    {
        public static void LogEvent_ID4(string count, string cost)
        {
            Debug.Log("ExternAPIProxy event 4 " + count + " " + cost);
        }

        public static void LogEvent_ID12()
        {
            Debug.Log("ExternAPIProxy event 12");
        }

        public static void LogEvent_ID19()
        {
            Debug.Log("ExternAPIProxy event 19");
        }

        public static void LogEvent_ID20()
        {
            Debug.Log("ExternAPIProxy event 20");
        }

        public static void LogEvent_ID21()
        {
            Debug.Log("ExternAPIProxy event 21");
        }
    }
}
