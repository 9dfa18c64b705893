/*
 * Banner size codes with explicit values 1 through 5, starting at BANNER.
 */
using UnityEngine;

public enum GADBannerSize {
	BANNER = 1,
	SMART_BANNER = 2,
	FULL_BANNER = 3,
	LEADERBOARD = 4,
	MEDIUM_RECTANGLE = 5
}
