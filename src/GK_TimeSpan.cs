/*
 * Time window for scores: today 0, week 1, all time 2.
 */
using UnityEngine;

public enum GK_TimeSpan  {
	TODAY = 0,
	WEEK = 1,
	ALL_TIME = 2
}
