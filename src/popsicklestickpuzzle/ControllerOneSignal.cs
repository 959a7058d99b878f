/*
 * On start, initializes OneSignal push notifications and shows those arriving while the app is
 * open as regular notifications.
 */
using UnityEngine;
using UnityEngine.UI;

namespace popsicklestickpuzzle
{
    /// <summary>
    /// Initializes push notifications.
    /// </summary>
    public class ControllerOneSignal : MonoBehaviour
    {
        private void Start()
        {
            OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID", null).EndInit();
            OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
        }
    }
}
