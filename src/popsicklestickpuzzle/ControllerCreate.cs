/*
 * Builds each new set of three draggable pieces. The prefab for each piece is chosen from the free
 * room in a randomly chosen wrapper. Every stick is then coloured by a weighted random pick that
 * favours the newest unlocked colours and avoids colours already spread across many wrappers.
 * colorMaxRange, the number of colours in play, starts at 3 and rises by one every third set, up
 * to the size of Holder.ColorList; ResetCustom puts both counters back to their start values. The
 * finished pieces are handed to OnCreateCompleteEvent.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace popsicklestickpuzzle
{
    public class ControllerCreate : MonoBehaviour
    {
        [NonSerialized]
        public CreateCompleteEvent OnCreateCompleteEvent;

        public List<GameObject> DraggablePrefabList;
        public List<GameObject> SpawnPointList;

        ControllerMain ctrlMain;
        Holder holder; 
        List<float> colorNewnessFactorList;

        int setCreateCounter = 0;
        public int SetCreateCounter
        {
            get { return setCreateCounter; }
            set { setCreateCounter = value; }
        }

        int colorMaxRange = 3;
        public int ColorMaxRange
        {
            get { return colorMaxRange; }
            set { colorMaxRange = value; }
        }

        #region Awake and Reset

        private void Awake()
        {
            if (OnCreateCompleteEvent == null)
            {
                OnCreateCompleteEvent = new CreateCompleteEvent();
            }

            holder = GetComponent<Holder>();
            ctrlMain = GetComponent<ControllerMain>();

            // Holder must already be fetched, since UpdateNewnessFactor reads its ColorList.
            UpdateNewnessFactor();
        }

        public void ResetCustom()
        {
            setCreateCounter = 0;
            colorMaxRange = 3;
            UpdateNewnessFactor();
        }

        #endregion

        /// <summary>
        /// Produces one weight per entry in ColorList. While more than one colour is still locked,
        /// the three newest unlocked colours get 1, older ones get 0.5 and locked ones get 0. For
        /// example, with 8 colours and colorMaxRange 5, indices 0–1 get 0.5, 2–4 get 1 and 5–7 get
        /// 0. Otherwise every colour gets 1.
        /// </summary>
        private void UpdateNewnessFactor()
        {
            colorNewnessFactorList = new List<float>();
            if (colorMaxRange < holder.ColorList.Count - 1)
            {
                for (int i = 0; i < colorMaxRange - 3; i++)
                {
                    colorNewnessFactorList.Add(0.5f);
                }

                for (int i = colorMaxRange - 3; i < colorMaxRange; i++)
                {
                    colorNewnessFactorList.Add(1f);
                }

                for (int i = colorMaxRange; i < holder.ColorList.Count; i++)
                {
                    colorNewnessFactorList.Add(0f);
                }
            }
            else
            {
                for (int i = 0; i < holder.ColorList.Count; i++)
                {
                    colorNewnessFactorList.Add(1f);
                }
            }
        }

        /// <summary>
        /// Maps a wrapper's empty-slot count to a prefab index. 0 gives any of 0–3 (the integer
        /// Range excludes its maximum), 1 gives 0, 2 gives 1 or 2, and any other count gives 3.
        /// </summary>
        private int GetItemId(int i)
        {
            if (i == 0)
            {
                return UnityEngine.Random.Range(0, 4);
            }
            else if (i == 1)
            {
                return 0;
            }
            else if (i == 2)
            {
                return UnityEngine.Random.Range(1, 3);
            }
            else
            {
                return 3;
            }
        }

        public void CreateNewSet(List<List<int>> fullnessList)
        {
            setCreateCounter++;
            // Every third set unlocks one more colour. The check lets colorMaxRange reach
            // ColorList.Count itself.
            if (setCreateCounter == 3)
            {
                setCreateCounter = 0;
                if (colorMaxRange < holder.ColorList.Count)
                {
                    colorMaxRange++;
                }
            }

            int n = fullnessList.Count;
            List<int> emptinessCountList = new List<int>();
            for (int i = 0; i < n; i++)
            {
                // Free room is counted against four slots. fullnessList needs at least three
                // entries, because the first three entries after the shuffle drive the three
                // pieces.
                int emptiness = 4 - fullnessList[i].Count;
                emptinessCountList.Add(emptiness);
            }
            Utility.ShuffleList(emptinessCountList);

            List<GameObject> list = new List<GameObject>();
            for (int i = 0; i < 3; i++)
            {
                int id = GetItemId(emptinessCountList[i]);
                // Range(0, 5) yields 0–4, so each piece starts turned by 0, 45, 90, 135 or 180
                // degrees.
                Quaternion rotation = Quaternion.Euler(0, 0, 45 * UnityEngine.Random.Range(0, 5));
                GameObject go = GameObject.Instantiate(DraggablePrefabList[id], SpawnPointList[i].transform.position, rotation);
                go.GetComponent<Scalable>().Expand();
                int colorID;
                for (int j = 0; j < go.transform.childCount; j++)
                {
                    // GetColor is called once per stick and rescans the board each time, so the
                    // sticks of one piece are independent draws.
                    go.transform.GetChild(j).GetComponent<Stick>().StickColor = GetColor(out colorID);
                    go.transform.GetChild(j).GetComponent<Stick>().ID = colorID;
                }
                Rotatable.RotationCorrection(go.transform);
                list.Add(go);
            }

            if (OnCreateCompleteEvent != null)
            {
                OnCreateCompleteEvent.Invoke(list);
            }
        }

        /// <summary>
        /// Counts how many wrappers contain each unlocked colour; several sticks of one colour in
        /// the same wrapper count once. The weight is (10 − count) / 10 times the newness factor,
        /// and it drops to 0 at 7 or more wrappers. For example, a colour in 2 wrappers with factor
        /// 1 weighs 0.8, or 0.4 with factor 0.5. A draw in [0, total) then selects the first colour
        /// whose running sum exceeds it. If every weight is 0, colorID stays 0.
        /// </summary>
        private Color GetColor(out int colorID)
        {
            List<List<int>> colorIDswrapperList = new List<List<int>>();
            for (int i = 0; i < holder.WrapperSticksList.Count; i++)
            {
                colorIDswrapperList.Add(new List<int>());
                for (int j = 0; j < holder.WrapperSticksList[i].transform.childCount; j++)
                {
                    colorIDswrapperList[colorIDswrapperList.Count - 1].Add(holder.WrapperSticksList[i].transform.GetChild(j).GetComponent<Stick>().ID);
                }
            }

            List<int> repeatList = new List<int>();
            for (int i = 0; i < colorMaxRange; i++)
            {
                repeatList.Add(0);
                for (int j = 0; j < colorIDswrapperList.Count; j++)
                {
                    if (colorIDswrapperList[j].Contains(i))
                    {
                        repeatList[repeatList.Count - 1]++;
                    }
                }
            }

            List<float> basketList = new List<float>();
            // The weights are refreshed here because CreateNewSet may have just raised
            // colorMaxRange.
            UpdateNewnessFactor();
            for (int i = 0; i < repeatList.Count; i++)
            {
                if (repeatList[i] >= 7)
                {
                    basketList.Add(0);
                }
                else
                {
                    float probability = (10 - repeatList[i]) / 10f;
                    probability = probability * colorNewnessFactorList[i];
                    basketList.Add(probability);
                }
            }

            float totalAmount = 0;
            for (int i = 0; i < basketList.Count; i++)
            {
                totalAmount += basketList[i];
            }
            float rndValue = UnityEngine.Random.Range(0.0f, totalAmount);
            float tempValue = 0f;
            colorID = 0;
            for (int i = 0; i < basketList.Count; i++)
            {
                tempValue += basketList[i];
                if (rndValue < tempValue)
                {
                    colorID = i;
                    break;
                }
            }

            // Only the colour depends on the mode; the ID stays the palette index so SwitchColor
            // can repaint the stick later.
            if (ctrlMain.IsColorBlindModeOn)
            {
                return holder.ColorBlindList[colorID];
            }
            else
            {
                return holder.ColorList[colorID];
            }
        }
    }
}
