using UnityEngine;

/// <summary>
/// Log severity levels in increasing order: VERBOSE 0 to ERROR 3.
/// </summary>
public enum GPLogLevel  {
	VERBOSE,
	INFO,
	WARNING,
	ERROR
}
