// Stand-in for the OneSignal push SDK: starting it prints.
using System;

public class OneSignal
{
    public enum OSInFocusDisplayOption
    {
        Notification
    }

    public delegate void NotificationOpened(string result);

    public class UnityBuilder
    {
        internal string appId;

        public void EndInit()
        {
            Console.WriteLine("[OneSignal] started: " + appId);
        }
    }

    public static OSInFocusDisplayOption inFocusDisplayType;

    /// <summary>
    /// The handler is ignored; no notification ever opens here.
    /// </summary>
    public static UnityBuilder StartInit(string appId, NotificationOpened handler)
    {
        return new UnityBuilder { appId = appId };
    }
}
