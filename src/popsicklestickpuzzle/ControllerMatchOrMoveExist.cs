using System;
using System.Collections.Generic;
using UnityEngine;

namespace popsicklestickpuzzle
{
    public class ControllerMatchOrMoveExist : MonoBehaviour
    {
        bool isColorMatchingExist;
        Holder holder;
        List<List<int>> emptyCountList;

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

            return emptyCountList;
        }
        /// <summary>
        /// Checks if there is any color matching possible for the current stick placement
        /// </summary>
        public bool ColorMatchExist()
        {
            isColorMatchingExist = false;
            emptyCountList = new List<List<int>>();
            for (int i = 0; i < holder.WrapperSticksList.Count; i++)
            {
                emptyCountList.Add(new List<int>());
                for (int j = 0; j < holder.WrapperSticksList[i].transform.childCount; j++)
                {
                    emptyCountList[emptyCountList.Count - 1].Add(holder.WrapperSticksList[i].transform.GetChild(j).GetComponent<Stick>().ID);
                }
            }

            // Horizontal
            for (int i = 0; i < 9; i += 3)
            {
                List<int> removeList = new List<int>();
                for (int j = 0; j < emptyCountList[i].Count; j++)
                {
                    int r = emptyCountList[i][j];

                    if (emptyCountList[i + 1].Contains(r) && emptyCountList[i + 2].Contains(r))
                    {
                        removeList.Add(r);
                        emptyCountList[i + 1].Remove(r);
                        emptyCountList[i + 2].Remove(r);

                        IsColorMatchingExist = true;
                    }
                }

                for (int j = 0; j < removeList.Count; j++)
                {
                    emptyCountList[i].Remove(removeList[j]);
                }
            }

            // Vertical
            for (int i = 0; i < 3; i++)
            {

                List<int> removeList = new List<int>();
                for (int j = 0; j < emptyCountList[i].Count; j++)
                {
                    int r = emptyCountList[i][j];

                    if (emptyCountList[i + 3].Contains(r) && emptyCountList[i + 6].Contains(r))
                    {
                        removeList.Add(r);
                        emptyCountList[i + 3].Remove(r);
                        emptyCountList[i + 6].Remove(r);

                        IsColorMatchingExist = true;
                    }
                }

                for (int j = 0; j < removeList.Count; j++)
                {
                    emptyCountList[i].Remove(removeList[j]);
                }
            }

            // Diagonal
            List<int> removeList1 = new List<int>();
            for (int j = 0; j < emptyCountList[0].Count; j++)
            {
                int r = emptyCountList[0][j];

                if (emptyCountList[4].Contains(r) && emptyCountList[8].Contains(r))
                {
                    removeList1.Add(r);
                    emptyCountList[4].Remove(r);
                    emptyCountList[8].Remove(r);

                    IsColorMatchingExist = true;
                }
            }

            for (int j = 0; j < removeList1.Count; j++)
            {
                emptyCountList[0].Remove(removeList1[j]);
            }

            List<int> removeList2 = new List<int>();
            for (int j = 0; j < emptyCountList[2].Count; j++)
            {
                int r = emptyCountList[2][j];

                if (emptyCountList[4].Contains(r) && emptyCountList[6].Contains(r))
                {
                    removeList2.Add(r);
                    emptyCountList[4].Remove(r);
                    emptyCountList[6].Remove(r);

                    IsColorMatchingExist = true;
                }
            }

            for (int j = 0; j < removeList2.Count; j++)
            {
                emptyCountList[2].Remove(removeList2[j]);
            }

            return isColorMatchingExist;
        }

    }
}
