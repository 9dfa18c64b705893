/*
 * Turn-based participant status, from Unknown at 0 through Done at 5.
 */
using UnityEngine;

public enum GK_TurnBasedParticipantStatus  {
	Unknown,
	Invited,
	Declined,
	Matching,
	Active,
	Done
}
