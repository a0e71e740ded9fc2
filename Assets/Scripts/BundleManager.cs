// The game's own BundleManager (missing from the first commit): its asset bundles are folders of the Resources folder
// (nothing is downloaded): bundle "ClientProto", asset "X.protodata" is Resources/ClientProto/X.protodata.
using UnityEngine;

public class BundleManager
{
    // A TextAsset or a prefab; null when the bundle has no such asset.
    public Object LoadResource(string bundle, string name)
    {
        // Resources.Load takes paths without an extension, so only the last one is cut:
        // "a.b.protodata" loads "a.b". A name that starts with a dot is kept whole.
        int dot = name.LastIndexOf('.');
        return Resources.Load(bundle + "/" + (dot > 0 ? name.Substring(0, dot) : name));
    }

    // A card art bundle, named after the card's icon.
    public Object LoadBundle(string name)
    {
        return LoadResource("Bundle", name);
    }

    public bool CheckBundleExist(string name)
    {
        // Loads the asset just to test whether it exists.
        return LoadBundle(name) != null;
    }

    // The battle card prototype the battle screens copy into each team slot.
    public Object LoadActorProto()
    {
        return LoadResource("Common", "ActorProto");
    }
}
