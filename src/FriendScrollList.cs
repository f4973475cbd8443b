/// <summary>
/// List of FriendButton rows over FriendData, with all behaviour inherited from the base class.
/// </summary>
public class FriendScrollList : GUI3DScrollListData<FriendButton, FriendData>
{
}
