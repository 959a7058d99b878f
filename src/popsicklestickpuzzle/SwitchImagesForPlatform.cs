using UnityEngine;

namespace popsicklestickpuzzle
{
    public class SwitchImagesForPlatform : MonoBehaviour
    {
        public Sprite imageIOS;

        // Start is called before the first frame update
        void Start()
        {
        }
    }
}
