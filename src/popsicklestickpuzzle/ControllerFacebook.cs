/*
 * Reports an app activation to the Facebook SDK at start-up and each time the app resumes. When
 * the SDK is not yet initialised, it calls FB.Init first and activates in the init callback.
 */
using UnityEngine;
using Facebook.Unity;

namespace popsicklestickpuzzle
{
    public class ControllerFacebook : MonoBehaviour
    {
        private void Awake()
        {
            FacebookActivate();
        }

        private void OnApplicationPause(bool pause)
        {
            // Unity calls this with pause set to false when the app resumes.
            if (!pause)
            {
                FacebookActivate();
            }
        }

        private void FacebookActivate()
        {
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
            }
            else
            {
                //Handle FB.Init
                FB.Init(() =>
                {
                    FB.ActivateApp();
                });
            }
        }
    }
}
