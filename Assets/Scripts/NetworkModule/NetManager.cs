/*
 * A Unity component that survives scene loads, pumps the protocol message queue every frame and
 * closes the server connection on quit. It also offers static helpers that check an account over
 * HTTP and read the page URL prefix. Update forwards to ToServer.handleProtoMessages, so incoming
 * messages are handled on the main thread only while this object is alive. Ping results arrive
 * through the m_OnPingFinish callback, which callers set before PingNetwork to receive the time.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using myth;
using UnityEngine;
using ProjectM.NetworkAPI;


public class NetManager : MonoBehaviour
{
    public delegate void OnPingFinish(int time);
    public OnPingFinish m_OnPingFinish;

	void Awake ()
	{	
        gameObject.isStatic = true;
        // DontDestroyOnLoad keeps this object across scene loads, so message handling and the
        // quit-time close keep running.
        DontDestroyOnLoad(gameObject);
    }
	
	void Start ()
	{ 
	}
	
	void Update ()
	{
        handleProtoMessages();
    }

    /*处理接收到的协议消息*/
    public void handleProtoMessages()
    {
        ToServer.handleProtoMessages();
    }

    public static string GetUnityUrlPrefix()
    {
        if (Application.absoluteURL != null)
        {
            int index = Application.absoluteURL.LastIndexOf('/');
            if (index >= 0)
            {
                return Application.absoluteURL.Substring(0, index + 1);
            }
            return null;
        }
        else
            return null;
    }

    public bool ProcessSeesionFromWeb()
    {
        return false;
    }


    /// <summary>
    /// Makes a blocking POST of a JSON object holding uid and password, then parses only the first
    /// line of the reply. Failures become result codes: -1000 when parsing or field reading throws,
    /// and -1001 on a WebException.
    /// </summary>
    public static UsrPasswordJsonRet CheckAccount(string url, string name, string pwd)
    {
        Encoding en = Encoding.Default;
        UsrPasswordJsonRet response = new UsrPasswordJsonRet();

        Hashtable req = new Hashtable();
        req["uid"] = name;
        req["password"] = pwd;
        byte[] buffer = en.GetBytes(MiniJSON.JsonEncode(req));
        HttpWebRequest myHttpWebRequest = (HttpWebRequest)WebRequest.Create(url);
        myHttpWebRequest.KeepAlive = false;
        myHttpWebRequest.Method = "POST";
        myHttpWebRequest.ServicePoint.Expect100Continue = false;
        myHttpWebRequest.ContentType = "application/x-www-form-urlencoded";
        // ContentLength takes the encoded byte count rather than the string length, because
        // Encoding.Default may use more than one byte per character.
        myHttpWebRequest.ContentLength = buffer.Length;
        try
        {
            Stream newStream = myHttpWebRequest.GetRequestStream();
            // Send the data.
            newStream.Write(buffer, 0, buffer.Length);
            newStream.Close();
            HttpWebResponse HttpWResp = (HttpWebResponse)myHttpWebRequest.GetResponse();
            Stream respStream = HttpWResp.GetResponseStream();
            StreamReader respStreamReader = new StreamReader(respStream, en);
            string line = respStreamReader.ReadLine();

            try
            {
                req = (Hashtable)MiniJSON.JsonDecode(line);
                //0——密码正确，可以登录，sessionId有效
                //1——密码错误
                //2——其他错误
                response.result = int.Parse(req["result"].ToString());
                // The server fields are read only for result 0; any other code fills in just the
                // error text.
                if (response.result == 0)
                {
                    response.sessionid = (string)req["sessionId"];
                    response.serverip = (string)req["serverIp"];
                    response.serverport = int.Parse(req["serverPort"].ToString());
                    response.serverstatus = (string)req["serverStatus"];
                    Utility.DebugLog("password right >>> " + response, null);
                }
                else
                {
                    response.error = (string)req["error"];
                }
            }
            catch (Exception e)
            {
                response.result = -1000;
                response.error = "json exception" + e.ToString();
                Utility.DebugLog("UsrPasswordJsonRet failed! 111", null);
            }
            respStream.Close();
        }
        catch (WebException e)
        {
            response.result = -1001;
            response.error = "web exception" + e.ToString();
            Utility.DebugLog("UsrPasswordJsonRet failed! 222", null);
        }
        return response;
    }

    public void OnApplicationQuit()
    {
        ToServer.close();
    }

    public bool IsOffline
    {
        get
        {
            return Application.internetReachability == NetworkReachability.NotReachable;
        }
    }

    public void PingNetwork()
    {
        StartCoroutine(DoPingNetwork());
    }

    IEnumerator DoPingNetwork()
    {
        Ping ping = new Ping("202.108.22.5");
        // Ping runs asynchronously, so the coroutine checks isDone once per frame instead of
        // blocking.
        while (!ping.isDone)
        {
            yield return 0; // wait until the next frame
        }
        if (m_OnPingFinish != null)
        {
            m_OnPingFinish(ping.time);
        }
    }
}
