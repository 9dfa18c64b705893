/// <summary>
/// Game request kinds: gift is 1 and wish is 2.
/// </summary>
public enum GPGameRequestType  {
	TYPE_GIFT = 1,
	TYPE_WISH = 2
}
