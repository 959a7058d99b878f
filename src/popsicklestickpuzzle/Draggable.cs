/*
 * Lets a sprite group be dragged with the pointer and sent back to its start. OnBeginDrag raises
 * every child sprite's sorting order by 5, and Update then makes the object follow the pointer.
 * OnEndDrag stops following and passes this object to OnEndDragEvent listeners. Return tweens it
 * back, and ReturnComplete lowers the sorting order by 5 again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

namespace popsicklestickpuzzle
{
    public class Draggable : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler
    {
        #region Public Variables

        public EndDragEvent OnEndDragEvent;

        #endregion

        #region Private Variables

        private SpriteRenderer[] childSpriteRenderers;
        private bool isDrag;
        private Hashtable hastableReturn;

        #endregion

        #region Unity Life Cycle Functions

        // Use this for initialization
        void Awake()
        {
            childSpriteRenderers = GetComponentsInChildren<SpriteRenderer>();
            if (OnEndDragEvent == null)
            {
                OnEndDragEvent = new EndDragEvent();
            }
        }

        private void Start()
        {
            // The position is captured once here, so Return always goes back to where the object
            // stood at Start, not to where the drag began.
            hastableReturn = iTween.Hash("position", transform.position, "time", 0.1f,
                "easetype", iTween.EaseType.easeOutCirc, "oncomplete", "ReturnComplete");
        }

        // Update is called once per frame
        void Update()
        {
            if (isDrag)
            {
                // The mouse position has z 0, so the converted point lies on the camera plane;
                // adding the vector shifts it 10 units along world z.
                transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition) + Vector3.forward * 10;
            }
        }

        #endregion

        #region Override Functions

        public void OnBeginDrag(PointerEventData eventData)
        {
            ChangeSortingOrder(true);
            isDrag = true;
        }


        public void OnEndDrag(PointerEventData eventData)
        {
            isDrag = false;
            if(OnEndDragEvent != null){
                OnEndDragEvent.Invoke(this);
            }
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// The parameter hides the isDrag field and only selects raising or lowering; each raise by
        /// 5 needs exactly one lower to restore the original order.
        /// </summary>
        public void ChangeSortingOrder(bool isDrag)
        {
            if (isDrag)
            {
                for (int i = 0; i < childSpriteRenderers.Length; i++)
                {
                    SpriteRenderer spriteRenderer = childSpriteRenderers[i];
                    spriteRenderer.sortingOrder = spriteRenderer.sortingOrder + 5;
                }
            }
            else
            {
                for (int i = 0; i < childSpriteRenderers.Length; i++)
                {
                    SpriteRenderer spriteRenderer = childSpriteRenderers[i];
                    spriteRenderer.sortingOrder = spriteRenderer.sortingOrder - 5;
                }
            }
        }

        public void Return(){
            iTween.MoveTo(gameObject, hastableReturn);
        }

        #endregion

        #region iTween Custom Functions

        void ReturnComplete()
        {
            ChangeSortingOrder(false);
        }

        #endregion

        #region Unused Functions

        /// <summary>
        /// The EventSystem sends begin and end drag events only to objects that handle drag events,
        /// so this empty handler is needed for dragging to start.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
        }

        public void OnDrop(PointerEventData eventData)
        {
        }

        #endregion

    }
}
