// Normal activities: the item types of NormalActivityItemProto.type (0 = a stage to fight, as ActiveUI lists them).
public class NormalActivityManager
{
    public enum ActType
    {
        /// <summary>
        /// This matches NormalActivityItemProto.type, so the value must stay 0.
        /// </summary>
        ActType_Stage = 0,
    }
}
