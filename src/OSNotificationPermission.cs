/*
 * Notification permission status with explicit integer codes from zero to two.
 */
using UnityEngine;

public enum OSNotificationPermission{
	NotDetermined =		0,
	Denied =			1,
	Authorized =		2
}
