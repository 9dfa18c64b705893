/// <summary>
/// Responses an invited recipient can give, implicitly valued 0 to 5.
/// </summary>
public enum GK_InviteRecipientResponse {
	Accepted,
	Declined,
	Failed,
	Incompatible,
	UnableToConnect,
	NoAnswer
}
