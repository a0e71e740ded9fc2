// The game's own ItemManager (missing from the first commit): the items, ClientProto/ItemConfig.protodata
// (shards from broken-up cards, and the seals composed of them: needItem "id:count").
using System.Collections.Generic;
using UnityEngine;
using m = m_client;

public class ItemData
{
    public int m_itemId;
    public string m_itemName;
    public string m_itemDesc;
    public string m_ItemIcon;
    public Dictionary<int, int> m_needItems = new Dictionary<int, int>();  // item id -> count, to compose this one
}

public class ItemManager
{
    private List<ItemData> m_Items = new List<ItemData>();

    public ItemManager()
    {
        TextAsset data = (TextAsset)Globals.Instance.BundleManager.LoadResource("ClientProto", "ItemConfig.protodata");
        ProtoData<m.ItemConfig> rows = new ProtoData<m.ItemConfig>(data.bytes);
        for (int i = 0; i < rows.Count; ++i)
        {
            m.ItemConfig r = rows[i];
            ItemData item = new ItemData { m_itemId = r.id, m_itemName = r.name, m_itemDesc = r.desc, m_ItemIcon = r.icon };
            // An empty needItem leaves m_needItems empty, and that is what keeps an item out of
            // GetComposedItemData.
            if (r.needItem.Length > 0)
            {
                string[] need = r.needItem.Split(':');
                // Each row holds a single "id:count" pair, so "12:3" means three of item 12.
                // int.Parse throws on a pair that is not two integers.
                item.m_needItems.Add(int.Parse(need[0]), int.Parse(need[1]));
            }
            m_Items.Add(item);
        }
    }

    public ItemData GetItemData(int id)
    {
        // This is a linear search, and it returns null when no item has that id.
        return m_Items.Find(x => x.m_itemId == id);
    }

    // The items made of others (the item screen's list).
    public List<ItemData> GetComposedItemData()
    {
        return m_Items.FindAll(x => x.m_needItems.Count > 0);
    }
}
