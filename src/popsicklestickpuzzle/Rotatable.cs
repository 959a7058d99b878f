/*
 * Turns a stick holder by -45 degrees when it is tapped, then snaps its own angle and normalizes
 * each child's angle. A tap is a press and release less than 0.2 seconds apart while no turn is
 * running. Rotate starts the tween and raises OnRotateStartEvent, and RotationComplete snaps the
 * result and raises OnRotateCompleteEvent.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

namespace popsicklestickpuzzle
{
    public class Rotatable : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        #region Public Variables

        /// <summary>
        /// Because this event is not serialized, it is never set in the Inspector and Awake always
        /// creates it; the start event below may come from the Inspector.
        /// </summary>
        [System.NonSerialized]
        public RotateCompleteEvent OnRotateCompleteEvent;
        public RotateStartEvent OnRotateStartEvent;

        #endregion

        #region Private Variables

        private float timePointerDown;
        private float timePointerUp;
        private Hashtable hastableRotate;

        private float startZRotation;
        private float rotateAmount = -45f;
        private bool isRotating;

        #endregion

        #region Unity Life Cycle Functions

        private void Awake()
        {
            if (OnRotateCompleteEvent == null)
            {
                OnRotateCompleteEvent = new RotateCompleteEvent();
            }
            if (OnRotateStartEvent == null)
            {
                OnRotateStartEvent = new RotateStartEvent();
            }
        }

        private void Start()
        {
            hastableRotate = iTween.Hash("z", rotateAmount, "time", 0.1f, "easetype", iTween.EaseType.easeOutCirc, "oncomplete", "RotationComplete");
        }


        #endregion

        #region Override Functions

        public void OnPointerDown(PointerEventData eventData)
        {
            timePointerDown = Time.time;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (Time.time - timePointerDown < 0.2f && !isRotating)
            {
                Rotate();
            }
        }

        #endregion

        #region Private Functions

        private void Rotate()
        {
            // A holder with no children does not turn and raises no event.
            if (transform.childCount > 0)
            {
                isRotating = true;
                startZRotation = transform.rotation.eulerAngles.z;
                iTween.RotateAdd(gameObject, hastableRotate);
                if (OnRotateStartEvent != null)
                {
                    OnRotateStartEvent.Invoke();
                }
            }
        }

        #endregion

        #region iTween CustomFunctions

        void RotationComplete()
        {
            isRotating = false;
            // Setting the exact rounded angle removes any drift the tween leaves; for example, a
            // start of 90 ends at exactly 45.
            transform.rotation = Quaternion.Euler(0, 0, Mathf.Round(startZRotation + rotateAmount));
            RotationCorrection(transform);
            if (OnRotateCompleteEvent != null)
            { 
                OnRotateCompleteEvent.Invoke();
            }
        }

        #endregion

        #region Public Functions

        public static void RotationCorrection(Transform t){
            for(int i = 0; i < t.childCount; i++){
                float angle = t.GetChild(i).rotation.eulerAngles.z;
                // Angles are folded into the range 0 to 180 and rounded: 315 becomes 135 and 90
                // stays 90, so two children 180 degrees apart end with the same angle.
                if (angle >= 180){
                    t.GetChild(i).rotation = Quaternion.Euler(0, 0, Mathf.Round(angle - 180f));
                }
                else{
                    t.GetChild(i).rotation = Quaternion.Euler(0, 0, Mathf.Round(angle));
                }
            }
        }

        #endregion
    }

}
