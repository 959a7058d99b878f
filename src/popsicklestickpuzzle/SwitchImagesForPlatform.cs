using UnityEngine;

namespace popsicklestickpuzzle
{
    public class SwitchImagesForPlatform : MonoBehaviour
    {
        public Sprite imageIOS;

        /// <summary>
        /// On iOS the object's image shows imageIOS; elsewhere it stays as it is.
        /// </summary>
        void Start()
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                GetComponent<UnityEngine.UI.Image>().sprite = imageIOS;
            }
        }
    }
}
