/*
 * Handles the end of each drag. A raycast under the pointer looks for a Droppable slot, and the
 * slot decides whether the piece fits. An accepted piece is unhooked and destroyed,
 * OnDropSuccessEvent fires, and every third placement raises OnCreateNewSetEvent. Assigning
 * DraggableList hooks each piece's end-drag and rotate-start events; ResetCustom unhooks and
 * destroys all pieces. MoveExist tells whether any remaining piece could still fit some wrapper.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using System;

namespace popsicklestickpuzzle
{
    public class ControllerDrop : MonoBehaviour
    {
        [NonSerialized]
        public CreateNewSetEvent OnCreateNewSetEvent;

        [NonSerialized]
        public DropSuccessEvent OnDropSuccessEvent;
        public RotateStartEvent OnRotateStartEvent;

        public bool TutorialMode;

        List<GameObject> draggableList = new List<GameObject>();
        public List<GameObject> DraggableList
        {
            get { return draggableList; }
            // Each assignment adds the two listeners to every piece in the new list. ResetCustom
            // and DropCheck are the places that remove them.
            set
            {
                draggableList = value;
                for (int i = 0; i < draggableList.Count; i++)
                {
                    draggableList[i].GetComponent<Draggable>().OnEndDragEvent.AddListener(DropCheck);
                    draggableList[i].GetComponent<Rotatable>().OnRotateStartEvent.AddListener(RotateStartHandler);
                }
            }
        }

        void RotateStartHandler()
        {
            if (OnRotateStartEvent != null)
            {
                OnRotateStartEvent.Invoke();
            }
        }

        int count = 0;
        public int Count
        {
            get { return count; }
            // Three accepted drops use up a set. The counter goes back to 0 before the event
            // fires, so a handler that raises Count again starts from 0. DropCheck goes through
            // this setter, while ResetCustom writes the field directly, so a reset raises no
            // event.
            set
            {
                count = value;
                Debug.Log("-----------------count : " + count);

                if (count == 3)
                {
                    count = 0;
                    if (OnCreateNewSetEvent != null)
                    {
                        OnCreateNewSetEvent.Invoke();
                    }
                }
            }
        }

        bool isMoveExist;
        bool IsMoveExist
        {
            get { return isMoveExist; }
            set
            {
                isMoveExist = value;
            }
        }

        Holder holder;

        /// <summary>
        /// Listeners are removed before each piece is destroyed, and the list is replaced rather
        /// than cleared.
        /// </summary>
        public void ResetCustom()
        {
            count = 0;
            isMoveExist = false;
            for (int i = 0; i < draggableList.Count; i++)
            {
                draggableList[i].GetComponent<Draggable>().OnEndDragEvent.RemoveListener(DropCheck);
                draggableList[i].GetComponent<Rotatable>().OnRotateStartEvent.RemoveListener(RotateStartHandler);
                Destroy(draggableList[i].gameObject);

            }
            draggableList = new List<GameObject>();
        }

        private void Awake()
        {
            if (OnCreateNewSetEvent == null)
            {
                OnCreateNewSetEvent = new CreateNewSetEvent();
            }
            if (OnDropSuccessEvent == null)
            {
                OnDropSuccessEvent = new DropSuccessEvent();
            }
            if (OnRotateStartEvent == null)
            {
                OnRotateStartEvent = new RotateStartEvent();
            }
            holder = GetComponent<Holder>();
        }

        internal void DropCheck(Draggable draggable)
        {
            // The target is whatever lies under the pointer at release, not under the piece.
            // Physics.Raycast is 3D, so slots need 3D colliders on the "Droppable" layer.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            // We use a layer mask to make sure we are only looking for the Droppable object.
            bool isCollider = Physics.Raycast(ray, out hit, Mathf.Infinity, LayerMask.GetMask("Droppable"));
            if (isCollider)
            {
                // True when the slot took the piece in.
                bool isAccepted = hit.transform.GetComponent<Droppable>().AcceptanceCheck(draggable);

                if (isAccepted)
                {
                    // The piece is taken out of draggableList before it is destroyed, so MoveExist
                    // no longer counts it. OnDropSuccessEvent fires before Count++, so success
                    // handlers run before any new set is requested.
                    draggable.ChangeSortingOrder(false);
                    draggableList.Remove(draggable.gameObject);
                    draggable.OnEndDragEvent.RemoveListener(DropCheck);
                    draggable.GetComponent<Rotatable>().OnRotateStartEvent.RemoveListener(RotateStartHandler);
                    Destroy(draggable.gameObject);
                    if (OnDropSuccessEvent != null)
                    {
                        OnDropSuccessEvent.Invoke();
                    }
                    Count++;
                }
                else
                {
                    // A rejected drop and a drop that misses every slot both send the piece back
                    // through Return.
                    draggable.Return();
                }
            }
            else
            {
                draggable.Return();
            }
        }

        /// <summary>
        /// Checks if any move exists to manage the end game.
        /// </summary>
        /// <returns>The move exist.</returns>
        public bool MoveExist()
        {
            isMoveExist = false;
            for (int i = 0; i < draggableList.Count; i++)
            {
                for (int j = 0; j < holder.WrapperSticksList.Count; j++)
                {
                    
                    // A piece can go to a wrapper only if their stick counts together fit in four
                    // slots. For example, 3 + 1 fits, but 3 + 2 does not.
                    if (draggableList[i].transform.childCount + holder.WrapperSticksList[j].transform.childCount <= 4)
                    {
                        if (draggableList[i].transform.childCount == 2 && holder.WrapperSticksList[j].transform.childCount == 2)
                        {
                            // With two sticks on each side the gap angles must agree; a gap is taken
                            // modulo 180 (a stick past zero, as in a turn, reads 315 for 45), and
                            // 135 degrees is treated the same as 45.
                            float angle1 = Mathf.Round(Mathf.Abs(draggableList[i].transform.GetChild(0).rotation.eulerAngles.z - draggableList[i].transform.GetChild(1).rotation.eulerAngles.z)) % 180;
                            // For example, sticks at 45 and 180 degrees give 135, which is treated
                            // as 45, while sticks at 90 and 0 give 90.
                            if (angle1 == 135)
                            {
                                angle1 = 45;
                            }

                            float angle2 = Mathf.Round(Mathf.Abs(holder.WrapperSticksList[j].transform.GetChild(0).rotation.eulerAngles.z - holder.WrapperSticksList[j].transform.GetChild(1).rotation.eulerAngles.z)) % 180;
                            if (angle2 == 135)
                            {
                                angle2 = 45;
                            }

                            if (angle1 == angle2)
                            {
                                IsMoveExist = true;
                            }
                        }
                        else
                        {
                            // Any fitting pair other than two sticks against two counts as a move
                            // without comparing angles.
                            IsMoveExist = true;
                        }
                    }
                }
            }
            // With no pieces left, the method returns true. The loops never stop early: the result
            // is true as soon as any pair qualified.
            if (draggableList.Count == 0)
            {
                IsMoveExist = true;
            }

            return isMoveExist;
        }
    }
}
