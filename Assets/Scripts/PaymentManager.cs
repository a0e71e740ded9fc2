// Stand-in for the game's billing (PaymentManager): billing is not rebuilt, so no purchase is ever paid.
public class PaymentManager
{
    // Starts the purchase of price id; true when it was paid: never.
    public bool Paying(int id)
    {
        Utility.DebugLogWarning("purchase " + id + ": billing is not available, unpaid");
        // Always false, so callers must never grant the purchased item.
        return false;
    }
}
