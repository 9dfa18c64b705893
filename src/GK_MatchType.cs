/*
 * Match kind: turn-based is 0 and real-time is 1.
 */
using UnityEngine;

public enum GK_MatchType  {
	TurnBased,
	RealTime
}
