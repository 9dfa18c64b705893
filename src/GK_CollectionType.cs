/*
 * Collection scope for rankings: FRIENDS is 0 and GLOBAL is 1.
 */
using UnityEngine;

public enum GK_CollectionType  {
	FRIENDS  = 0,
	GLOBAL = 1
}
