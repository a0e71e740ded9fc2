// The game's own observer types (missing from the first commit): what Actor notifies and the screens implement.
global using IObservable = PMProtocol.IObservable;

// The screen kinds a notification goes to (Actor.SetNotifyInfo -> Actor.LateUpdate -> IObserver.Refresh).
public enum ObserverType
{
    OT_None,
    OT_MainInfo,
    OT_MainPage,
    OT_CardBagUI,
    OT_CardTransform,
    OT_ItemUI,
    OT_QuestUI,
    OT_ActiveUI,
    OT_AddValueServiceUI,
    OT_SocialUI,
    OT_SocialMessageUI,
    OT_PVPUI,
    OT_BeachHeadMine,
    OT_BeachHeadOccupy,
    OT_BeachHeadConquer,
}

public interface IObserver
{
    /// <summary>
    /// A class implementing this hides object.GetType and returns its screen kind.
    /// </summary>
    ObserverType GetType();
    /// <summary>
    /// id is the refresh event given to Notify, and each screen casts it to its own enum, as PVPUI
    /// casts it to RefreshType.
    /// </summary>
    void Refresh(IObservable obs, int id);
}

namespace PMProtocol
{
    public interface IObservable
    {
        void Register(IObserver obj);
        void Unregister(IObserver obj);
        void Notify(int refreshEvent, ObserverType type);
    }
}
