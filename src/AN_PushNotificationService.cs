/*
 * Push notification service choice among three providers, implicitly valued 0 to 2.
 */
using UnityEngine;

public enum AN_PushNotificationService  {
	Google,
	OneSignal,
	Parse
}
