// The game's own PlayerManager (missing from the first commit): holds the main player's Actor.
using UnityEngine;

public class PlayerManager
{
    private Actor m_MainPlayer;

    // The "MainPlayer" object is made on first use (and again if it was destroyed): the player state components
    // first, so that PropertyManager.Awake and Actor.Awake find them; Actor brings SkillSystem and PropertyManager.
    public Actor GetMainPlayer()
    {
        // Unity's bool test is false for a destroyed Actor as well, so a lost MainPlayer is
        // rebuilt instead of returned.
        if (!m_MainPlayer)
        {
            GameObject go = new GameObject("MainPlayer");
            // Kept across scene loads so the player's state outlives each scene.
            Object.DontDestroyOnLoad(go);
            go.AddComponent<PlayerPropertyMain>();
            go.AddComponent<PlayerPropertyCard>();
            go.AddComponent<PlayerPropertyFriend>();
            go.AddComponent<PlayerPropertyQuest>();
            go.AddComponent<PlayerPropertyMail>();
            go.AddComponent<PlayerPropertyPvp>();
            go.AddComponent<PlayerPropertyBeachHead>();
            go.AddComponent<EffectSystem>();
            go.AddComponent<MyAnimController>();
            m_MainPlayer = go.AddComponent<Actor>();
        }
        return m_MainPlayer;
    }
}
