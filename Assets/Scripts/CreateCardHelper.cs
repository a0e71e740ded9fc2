// The game's own CreateCardHelper (missing from the first commit): card pictures. A card is an object named after its icon
// with the frame of its troop type and star ("Sprite"), the card's art, star frame and troop icon on it ("Sprite/card",
// "Sprite/frame", "Sprite/typeIcon"), as the screens look them up.
using UnityEngine;

public class CreateCardHelper
{
    /// <summary>
    /// The card art, star frame and type icon are parented to the frame rather than the root, so
    /// they move and hide with it. The root only carries the icon name.
    /// </summary>
    public GameObject CreateCardIcon(string icon, int star, string cardType)
    {
        GameObject go = new GameObject(icon);
        GameObject frame = IconManager.Icon("Sprite", "CardFrame" + cardType + star);
        frame.transform.parent = go.transform;
        IconManager.Icon("card", icon).transform.parent = frame.transform;
        IconManager.Icon("frame", "CardStar" + star).transform.parent = frame.transform;
        IconManager.Icon("typeIcon", "CardType" + cardType).transform.parent = frame.transform;
        return go;
    }

    public GameObject CreateCardHeadIcon(string icon, int star)
    {
        return new IconManager().GetHeadIcon(icon, star);
    }
}
