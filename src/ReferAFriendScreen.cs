/// <summary>
/// Declares the place keyed "refer_a_friend" and its single shared PLACE instance.
/// </summary>
public class ReferAFriendScreen : Place
{
    protected ReferAFriendScreen() : base("refer_a_friend") { }

    public static readonly ReferAFriendScreen PLACE = new ReferAFriendScreen();
}
