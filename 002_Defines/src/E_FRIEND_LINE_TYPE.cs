/// <summary>
/// Has no members; any value it holds comes from a cast, default 0.
/// </summary>
public enum E_FRIEND_LINE_TYPE
{
}
