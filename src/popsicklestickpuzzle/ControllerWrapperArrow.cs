/*
 * Starts three arrows pulsing three seconds after Start, by fading the alpha of each one's _Tint
 * color in a ping-pong loop.
 */
using System.Collections.Generic;
using UnityEngine;

namespace popsicklestickpuzzle {
    public class ControllerWrapperArrow : MonoBehaviour {

        #region Public Variables

        public List<GameObject> ArrowList;

        #endregion

        #region Unity Life Cycle Functions

        private void Start(){
            // Invoke finds the method by its name, so renaming StartAnimation means the arrows
            // never animate.
            Invoke("StartAnimation", 3f);
        }

        #endregion

        #region Public Functions

        public void StartAnimation(){

            // ArrowList needs at least three entries, because indexes 0 to 2 are read directly.
            iTween.FadeTo(ArrowList[0], iTween.Hash("alpha", 1f, "time", 1f,
                "delay", 1, "NamedValueColor", "_Tint", "looptype", iTween.LoopType.pingPong));
            
            iTween.FadeTo(ArrowList[1], iTween.Hash("alpha", 1f, "time", 1f,
                "delay", 1f, "NamedValueColor", "_Tint", "looptype", iTween.LoopType.pingPong));
            
            iTween.FadeTo(ArrowList[2], iTween.Hash("alpha", 1f, "time", 1f,
                "delay", 1f, "NamedValueColor", "_Tint", "looptype", iTween.LoopType.pingPong));
        }

        #endregion

    }
}
