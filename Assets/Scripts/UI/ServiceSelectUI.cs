/*
 * Builds the server picker: a scrolling list of every server from the login UI and shortcut slots
 * for recently chosen servers. Start loads the recent list from PlayerPrefs as a JSON array,
 * spawns the full list two items per row, then fills the shortcut slots. Picking a server goes
 * through an item's callback to onServiceSelected, which records it as recent, passes id and name
 * to the login UI and destroys the ServiceChoiceUI object. Closing destroys that object without a
 * choice.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class ServiceSelectUI : MonoBehaviour
{
    public GameObject PanelScrollList;
    public GameObject serviceItemPerfab;
    public GameObject[] reacentServiceSlots;
    /// <summary>
    /// Recent server ids stored as strings; loaded in Start and written back to PlayerPrefs on each
    /// addition.
    /// </summary>
    ArrayList reacentServiceArray;
    
	void Awake () {
    }
    
    void Start () {
        //读取服务器
        initReacentServiceArray();
        //显示服务器
        StartCoroutine(DoCreateServiceItem());
        //设置最近访问的服务器
        setReacentServiceItem();
	}

    
	void Update () {
	}

    void initReacentServiceArray()
    {
        string str = PlayerPrefs.GetString("ReacentServiceArray");
        Utility.DebugLog("init ReacentServiceArray:" + str, this);

        // An unset key returns an empty string, which starts a fresh list.
        if (str != string.Empty)
        {
            reacentServiceArray = (ArrayList)(MiniJSON.JsonDecode(str));
            Utility.DebugLog("read ReacentServiceArray:", this);
        }
        else
        {
            reacentServiceArray = new ArrayList();
            Utility.DebugLog("new ReacentServiceArray:", this);
        }
    }

    void addReacentService(int serviceID)
    {
        if(reacentServiceArray == null)
        {
            return;
        }

        // Ids are compared as strings, the form they are stored in, so picking a listed server
        // again changes nothing.
        if(reacentServiceArray.Contains(serviceID.ToString()))
        {
            return;
        }

        // With four or more entries the last is dropped and the new id goes to the front; below
        // four it is appended. ["3","5"] plus 7 gives ["3","5","7"], while ["1","2","3","4"] plus
        // 7 gives ["7","1","2","3"].
        if (reacentServiceArray.Count >= 4)
        {
            reacentServiceArray.RemoveAt(reacentServiceArray.Count - 1);
            reacentServiceArray.Insert(0, serviceID.ToString());
        }
        else
        {
            reacentServiceArray.Add(serviceID.ToString());
        }
        // Saved at once, so the list survives the next launch.
        string jsonString = MiniJSON.JsonEncode(reacentServiceArray);
        PlayerPrefs.SetString("ReacentServiceArray", jsonString);
    }

    IEnumerator DoCreateServiceItem()
    {
        Utility.DebugLog("createServiceItem", this);
        Hashtable ht = Globals.Instance.GUIListener.loginUI.getServices();
        ArrayList services = (ArrayList)ht["services"];
        // The index advances inside the body: each pass builds one row with up to two items, at x
        // -130 and +130. Five servers give three rows, the last holding one item.
        for (int i = 0; i < services.Count; )
        {
            GameObject rowGO = new GameObject();
            rowGO.transform.parent = PanelScrollList.transform;
            rowGO.transform.localPosition = new Vector3(0f, 0f, 0f); ;
            rowGO.transform.localScale = new Vector3(1f, 1f, 1f);
            Hashtable item = (Hashtable)services[i];
            int id = int.Parse(item["id"].ToString());
            string name = item["name"].ToString();
            string status = item["status"].ToString();
            int flag = int.Parse(item["stateflag"].ToString());
            GameObject go = (GameObject)Instantiate(serviceItemPerfab);
            go.transform.parent = rowGO.transform;
            go.transform.localPosition =new Vector3(-130f, 0f, 0f); ;
            go.transform.localScale = new Vector3(1f, 1f, 1f);
            // Items are named by their index in the services list.
            go.name = "" + i;
            ItemServiceInfo itemInfo = go.GetComponent<ItemServiceInfo>();
            itemInfo.setData(id, name, status,flag);
            itemInfo.serviceSelectUI = this;

            i = i + 1;
            if (i < services.Count)
            {
                Hashtable item2 = (Hashtable)services[i];
                int id2 = int.Parse(item2["id"].ToString());
                string name2 = item2["name"].ToString();
                string status2 = item2["status"].ToString();
                int flag2 = int.Parse(item2["stateflag"].ToString());
                GameObject go2 = (GameObject)Instantiate(serviceItemPerfab);
                go2.transform.parent = rowGO.transform;
                go2.transform.localPosition = new Vector3(130f, 0f, 0f);
                go2.transform.localScale = new Vector3(1f, 1f, 1f);
                go2.name = "" + i;
                ItemServiceInfo itemInfo2 = go2.GetComponent<ItemServiceInfo>();
                itemInfo2.setData(id2, name2, status2,flag2);
                itemInfo2.serviceSelectUI = this;
                i++;
            }
        }

        // Waits briefly before asking the grid to lay out the new rows.
        yield return new WaitForSeconds(0.01f);
        
        //获取grid
        UIGrid grid = PanelScrollList.GetComponent<UIGrid>();
        if (grid)
        {
            grid.repositionNow = true;
        }
    }

    //点击
    public void onServiceSelected(ItemServiceInfo itemService, string name, int id)
    {
        //添加本次记忆
        addReacentService(id);
        //关掉ui
        Globals.Instance.GUIListener.loginUI.setService(id, name);
        GameObject serviceChoiceUI = GameObject.Find("ServiceChoiceUI");
        Destroy(serviceChoiceUI);
    }

    //close 按钮
    public void onCloseBtnClick()
    {
        GameObject serviceChoiceUI = GameObject.Find("ServiceChoiceUI");
        Destroy(serviceChoiceUI);
    }

    //构建快捷服务器
    void setReacentServiceItem()
    {
        Utility.DebugLog("reacentServiceArray.Count:" + reacentServiceArray.Count, this);
        for (int i = 0; i < reacentServiceArray.Count; i++)
        {
            int id = int.Parse(reacentServiceArray[i].ToString());
            string name = Globals.Instance.GUIListener.loginUI.getServiceNameWithID(id);
            if (name == string.Empty)
            {
                // Stops at the first id the login UI has no name for, so no later recent entry is
                // shown either.
                break;
            }
            string status = Globals.Instance.GUIListener.loginUI.getServiceStatusWithID(id);
            int flag = Globals.Instance.GUIListener.loginUI.getServicesStateFlagWithID(id);
            GameObject go = (GameObject)Instantiate(serviceItemPerfab);
            // Recent entry i goes into slot i, so there must be a slot for each entry, up to four.
            go.transform.parent = reacentServiceSlots[i].transform;
            go.transform.localPosition = new Vector3(0f, 0f, 0f);
            go.transform.localScale = new Vector3(1f, 1f, 1f);
            ItemServiceInfo itemInfo = go.GetComponent<ItemServiceInfo>();
            itemInfo.setData(id, name, status,flag);
            itemInfo.serviceSelectUI = this;
        }
    }

}
