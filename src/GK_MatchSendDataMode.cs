/// <summary>
/// Delivery mode for match data: RELIABLE is 0, UNRELIABLE is 1.
/// </summary>
public enum GK_MatchSendDataMode {
	RELIABLE,
	UNRELIABLE
}
