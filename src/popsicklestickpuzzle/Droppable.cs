/*
 * Decides whether a dragged group of sticks may join this slot and, if so, moves the sticks under
 * the slot's first child. A drop is accepted when the combined stick count stays under 5 and no
 * incoming stick has the same world rotation as a stick already there.
 */
using System.Collections.Generic;
using UnityEngine;

namespace popsicklestickpuzzle
{
    public class Droppable : MonoBehaviour
    {
        #region Private Variables

        private Transform wrapperSticksTransform;

        #endregion

        #region Unity Life Cycle Functions

        private void Awake()
        {
            wrapperSticksTransform = transform.GetChild(0);
        }

        #endregion

        #region Public Functions

        public bool AcceptanceCheck(Draggable draggable)
        {
            int draggableChildCount = draggable.transform.childCount;
            int wrapperSticksChildCount = wrapperSticksTransform.childCount;
            int totalCount = wrapperSticksChildCount + draggableChildCount;
            // Example: 3 sticks already held plus 2 dragged gives 5, which is rejected; 2 plus 2
            // gives 4 and goes on to the rotation check.
            if (totalCount < 5)
            {
                bool isAlright = true;
                for (int draggableIndex = 0; draggableIndex < draggableChildCount; draggableIndex++)
                {
                    for (int droppablieIndex = 0; droppablieIndex < wrapperSticksChildCount; droppablieIndex++)
                    {
                        // One matching pair is enough to reject the drop; the loops keep scanning,
                        // but the result cannot change back.
                        if (draggable.transform.GetChild(draggableIndex).rotation == wrapperSticksTransform.GetChild(droppablieIndex).rotation)
                        {
                            isAlright = false;
                        }
                    }
                }
                if (isAlright)
                {
                    InsertDroppable(draggable);
                    return true;
                }
                return false;
            }
            return false;
        }

        #endregion

        #region Private Functions

        private void InsertDroppable(Draggable draggable)
        {
            int draggableChildCount = draggable.transform.childCount;
            // The children are collected first because reparenting removes each one from the
            // dragged object, which would shift the indexes of a loop over GetChild.
            List<Transform> children = new List<Transform>();
            for (int i = 0; i < draggableChildCount; i++)
            {
                children.Add(draggable.transform.GetChild(i));
            }
            for (int i = 0; i < children.Count; i++)
            {
                children[i].parent = wrapperSticksTransform;
                children[i].localPosition = Vector3.zero;

            }
        }

        #endregion
    }
}
