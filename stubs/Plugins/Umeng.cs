// Stand-in for the Umeng analytics SDK (Umeng.Analytics, Umeng.GA): sends nothing, only writes a Debug.Log line per call.
using System.Collections.Generic;
using UnityEngine;

namespace Umeng
{
    /// <summary>
    /// Each call formats its arguments into one log line; an event's attributes appear as key=value
    /// pairs joined by commas inside braces.
    /// </summary>
    public class Analytics
    {
        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            List<string> parts = new List<string>();
            foreach (KeyValuePair<string, string> kv in attributes)
                parts.Add(kv.Key + "=" + kv.Value);
            Debug.Log("Umeng event " + eventId + " {" + string.Join(", ", parts) + "}");
        }

        public static void Event(string eventId, string label)
        {
            Debug.Log("Umeng event " + eventId + " " + label);
        }
    }

    public class GA : Analytics
    {
        public enum Gender
        {
            Unknown,
        }

        public static void SetUserInfo(string userId, Gender gender, int age, string platform)
        {
            Debug.Log("Umeng user " + userId + " " + gender + " " + age + " " + platform);
        }

        public static void SetUserLevel(string level)
        {
            Debug.Log("Umeng user level " + level);
        }
    }
}
