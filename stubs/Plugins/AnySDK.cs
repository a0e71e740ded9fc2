// Stand-in for the AnySDK sign-in service (namespace anysdk): login() answers at once with a success built from the device id; no channel server is contacted.
using System.Collections;
using UnityEngine;

namespace anysdk
{
    // Implemented by LoginUI.
    public interface ILoginCallbackInterface
    {
        string getPassportPrefix4Channel(string channel);
        void onUserLoginSuccess(string msg);
        void onUserLoginNetworkError(string msg);
        void onUserLoginNoNeed(string msg);
        void onUserLoginFailed(string msg);
    }

    public static class AnySDKCallbackHolder
    {
        internal static ILoginCallbackInterface LoginCallback;

        public static void setLoginCallback(ILoginCallbackInterface callback)
        {
            LoginCallback = callback;
        }
    }

    public static class AnySDKUser
    {
        const string Channel = "000000";

        public static void login()
        {
            Hashtable info = new Hashtable();
            info["uid"] = SystemInfo.deviceUniqueIdentifier;
            info["channel"] = Channel;
            Debug.Log("AnySDK login " + info["uid"]);
            if (AnySDKCallbackHolder.LoginCallback != null)
                AnySDKCallbackHolder.LoginCallback.onUserLoginSuccess(MiniJSON.JsonEncode(info));
        }

        public static bool isSupportFunction(string functionName)
        {
            return functionName == "logout";
        }

        public static void callFunction(string functionName)
        {
            Debug.Log("AnySDK " + functionName);
        }
    }
}
