/*
 * Makes the title pop in: it starts at zero scale and, 0.1 seconds after Start, grows to full size
 * over 0.3 seconds with a slight overshoot.
 */
using UnityEngine;

namespace popsicklestickpuzzle
{
    public class ImageGameTitle : MonoBehaviour
    {
        #region Unity Life Cycle Functions

        private void Awake(){
            transform.localScale = Vector3.zero;
        }

        private void Start(){
            iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f,
                "delay", 0.1f, "easetype", iTween.EaseType.easeOutBack));
        }

        #endregion
    }

}
