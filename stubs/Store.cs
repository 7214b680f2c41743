// A plain stand-in for the app store's billing, which can't be reached here: every purchase answers
// unpaid. Only a test's own call may set paid.
public static class Store
{
    public static bool paid;

    public static bool Purchase(string productId)
    {
        return paid;
    }
}
