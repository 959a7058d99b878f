/// <summary>
/// Lists the three notification permission states: not determined, denied and authorized.
/// </summary>
public enum OSNotificationPermission
{
    NotDetermined = 0,
    Denied = 1,
    Authorized = 2,
}
