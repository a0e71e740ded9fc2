// The game's own IconManager (missing from the first commit): icons of the game's atlases. Each is a new object with a UISprite
// named after the icon (the atlas art is not in the repository: the sprite's name is the icon).
using UnityEngine;

public class IconManager
{
    // A card's or reward's head icon ("H1001", "Item2001", "Silver"); a card's star (1..5, -1 for none) adds its frame.
    public GameObject GetHeadIcon(string icon, int star)
    {
        GameObject go = Icon(icon, icon);
        if (star > 0)
        {
            // Star 3 adds a child named "Frame" with sprite "HeadFrame3". Zero or -1 adds nothing.
            Icon("Frame", "HeadFrame" + star).transform.parent = go.transform;
        }
        return go;
    }

    public GameObject GetItemIcon(string icon)
    {
        return Icon(icon, icon);
    }

    public GameObject GetCardBagIcon(string icon)
    {
        return Icon(icon, icon);
    }

    // Digits 0..9 of the VIP level and of the battle's damage (red) and healing (green) numbers.
    public GameObject GetVipNumberIcon(int digit)
    {
        // The digit is not bounded here. The object is named by the number, and the sprite name is
        // the prefix plus the number as written.
        return Icon(digit.ToString(), "VipNum" + digit);
    }

    public GameObject GetBattleNumberIcon(int digit)
    {
        return Icon(digit.ToString(), "RedNum" + digit);
    }

    public GameObject GetBattleGreenNumberIcon(int digit)
    {
        return Icon(digit.ToString(), "GreenNum" + digit);
    }

    internal static GameObject Icon(string name, string sprite)
    {
        // Never null. The object sits at the scene root until the caller reparents it.
        GameObject go = new GameObject(name);
        go.AddComponent<UISprite>().spriteName = sprite;
        return go;
    }
}
