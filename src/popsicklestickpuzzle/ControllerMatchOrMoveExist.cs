/*
 * Decides whether the current board still holds any three-in-a-line ID match, ignoring stick
 * angles. It snapshots the stick IDs of each slot into fullnessList, then checks rows, columns and
 * both diagonals in that order. Whenever an ID in a line's first slot also appears in the other
 * two slots, one copy is struck from each, so a stick used by one line is not counted again by a
 * later one. GetRealFullnessList runs the same check and returns the IDs left over after those
 * removals.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace popsicklestickpuzzle
{
    public class ControllerMatchOrMoveExist : MonoBehaviour
    {
        bool isColorMatchingExist;
        Holder holder;
        /// <summary>
        /// One list of stick IDs per slot, in child order; it is rebuilt on every ColorMatchExist
        /// call and is left holding only unmatched IDs.
        /// </summary>
        List<List<int>> fullnessList;

        private bool IsColorMatchingExist
        {
            get { return isColorMatchingExist; }
            set { isColorMatchingExist = value; }
        }
        void Awake()
        {
            holder = GetComponent<Holder>();

        }
        public List<List<int>> GetRealFullnessList()
        {
            ColorMatchExist();

            return fullnessList;
        }
        /// <summary>
        /// Checks if there is any color matching possible for the current stick placement
        /// </summary>
        public bool ColorMatchExist()
        {
            // Reset first, because the field still holds the result of the previous call.
            isColorMatchingExist = false;
            fullnessList = new List<List<int>>();
            // The line checks below index slots 0–8 directly, so the holder needs at least nine
            // slots.
            for (int i = 0; i < holder.WrapperSticksList.Count; i++)
            {
                fullnessList.Add(new List<int>());
                for (int j = 0; j < holder.WrapperSticksList[i].transform.childCount; j++)
                {
                    fullnessList[fullnessList.Count - 1].Add(holder.WrapperSticksList[i].transform.GetChild(j).GetComponent<Stick>().ID);
                }
            }

            // Horizontal
            for (int i = 0; i < 9; i += 3)
            {
                List<int> removeList = new List<int>();
                for (int j = 0; j < fullnessList[i].Count; j++)
                {
                    int r = fullnessList[i][j];

                    // Example: row 0 holds [2,5], slot 1 holds [5] and slot 2 holds [5,7]; ID 5 is
                    // found in both, recorded, and removed from slots 1 and 2, leaving [2,5], []
                    // and [7] until the first slot is trimmed below.
                    if (fullnessList[i + 1].Contains(r) && fullnessList[i + 2].Contains(r))
                    {
                        removeList.Add(r);
                        fullnessList[i + 1].Remove(r);
                        fullnessList[i + 2].Remove(r);

                        IsColorMatchingExist = true;
                    }
                }

                // Removals from the first slot wait for this loop, because removing items while
                // the loop above walks that same list would shift later items past j.
                for (int j = 0; j < removeList.Count; j++)
                {
                    fullnessList[i].Remove(removeList[j]);
                }
            }

            // Vertical
            for (int i = 0; i < 3; i++)
            {

                List<int> removeList = new List<int>();
                for (int j = 0; j < fullnessList[i].Count; j++)
                {
                    int r = fullnessList[i][j];

                    // Column i pairs slot i with slots i+3 and i+6.
                    if (fullnessList[i + 3].Contains(r) && fullnessList[i + 6].Contains(r))
                    {
                        removeList.Add(r);
                        fullnessList[i + 3].Remove(r);
                        fullnessList[i + 6].Remove(r);

                        IsColorMatchingExist = true;
                    }
                }

                for (int j = 0; j < removeList.Count; j++)
                {
                    fullnessList[i].Remove(removeList[j]);
                }
            }

            // Diagonal
            List<int> removeList1 = new List<int>();
            for (int j = 0; j < fullnessList[0].Count; j++)
            {
                int r = fullnessList[0][j];

                // The 0-4-8 diagonal; centre slot 4 is shared with the 2-4-6 check below, which
                // sees only what this check left.
                if (fullnessList[4].Contains(r) && fullnessList[8].Contains(r))
                {
                    removeList1.Add(r);
                    fullnessList[4].Remove(r);
                    fullnessList[8].Remove(r);

                    IsColorMatchingExist = true;
                }
            }

            for (int j = 0; j < removeList1.Count; j++)
            {
                fullnessList[0].Remove(removeList1[j]);
            }

            List<int> removeList2 = new List<int>();
            for (int j = 0; j < fullnessList[2].Count; j++)
            {
                int r = fullnessList[2][j];

                if (fullnessList[4].Contains(r) && fullnessList[6].Contains(r))
                {
                    removeList2.Add(r);
                    fullnessList[4].Remove(r);
                    fullnessList[6].Remove(r);

                    IsColorMatchingExist = true;
                }
            }

            for (int j = 0; j < removeList2.Count; j++)
            {
                fullnessList[2].Remove(removeList2[j]);
            }

            return isColorMatchingExist;
        }

    }
}
