/*
 * Scans the 3×3 board of stick slots after a move and clears each group of same-ID sticks it
 * finds. A group is a slot holding four sticks, or three sticks sharing one angle across a row
 * (90°), a column (0°), the 0-4-8 diagonal (45°) or the 2-4-6 diagonal (135°). Slots come from the
 * Holder on the same GameObject, where slot index = row * 3 + column. Each pass collects candidate
 * Stick components and hands them to ColorCheck, which destroys them, raises OnScoreAddEvent with
 * the award and reports their color. On a match, the pass tints and starts the bubble effects of
 * the slots involved and, for lines, the matching line effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace popsicklestickpuzzle
{
    /// <summary>
    /// Scoring System
    /// </summary>
    public class ControllerMatch : MonoBehaviour
    {
        /// <summary>
        /// Raised from ColorCheck with the points of each cleared group; Awake creates it if none
        /// was assigned in the scene, so Invoke always has a target.
        /// </summary>
        public ScoreAddEvent OnScoreAddEvent;

        /// <summary>
        /// Indexed by row (0–2) for horizontal matches; LineVEffect below is indexed by column
        /// (0–2).
        /// </summary>
        public List<ControllerLine> LineHEffect;
        public List<ControllerLine> LineVEffect;
        /// <summary>
        /// Effects for the 0-4-8 diagonal and the 2-4-6 diagonal respectively.
        /// </summary>
        public ControllerLine LineLREffect;
        public ControllerLine LineRLEffect;

        Holder holder;
        private void Awake()
        {
            if (OnScoreAddEvent == null)
                OnScoreAddEvent = new ScoreAddEvent();
            // The Holder must sit on the same GameObject; every pass in Check reads its
            // WrapperSticksList and BubbleEffectList by slot index, so Check needs Awake to have
            // run first.
            holder = GetComponent<Holder>();
        }

        /// <summary>
        /// Check color matching after shifting a stick.
        /// </summary>
        public void Check()
        {
            int stickCount;
            List<Stick> flawlessList;

            // First, check Letter
            for (int i = 0; i < 9; i++)
            {
                flawlessList = new List<Stick>();
                stickCount = holder.WrapperSticksList[i].transform.childCount;

                // Only a full slot of four sticks forms a letter, and its award is 2 * 4 = 8
                // points, against 3 for a line.
                if (stickCount == 4)
                {
                    for (int ii = 0; ii < stickCount; ii++)
                    {
                        flawlessList.Add(holder.WrapperSticksList[i].transform.GetChild(ii).GetComponent<Stick>());
                    }

                    Color colorLtr;
                    if (ColorCheck(flawlessList, 2 * stickCount, out colorLtr))
                    {
                        // ParticleSystem.main returns a struct that writes through to the particle
                        // system, so setting startColor on this local copy recolors the effect.
                        var main = holder.BubbleEffectList[i].GetComponent<ParticleSystem>().main;
                        main.startColor = colorLtr;

                        holder.BubbleEffectList[i].GetComponent<ControllerBubbleEffect>().StartEffect();

                    }
                }
            }

            

            //Horizontal
            for (int i = 0; i < 9; i += 3)
            {
                // i is the first slot of a row (0, 3 or 6); bubbleEffects records the row's slots
                // scanned so far, so their effects can be started on a match.
                List<int> bubbleEffects = new List<int>();
                flawlessList = new List<Stick>();
                int lineIndex = i / 3;

                for (int ii = i; ii < i + 3; ii++)
                {
                    stickCount = holder.WrapperSticksList[ii].transform.childCount;
                    bubbleEffects.Add(ii);

                    for (int iii = 0; iii < stickCount; iii++)
                    {
                        float stickRotation = holder.WrapperSticksList[ii].transform.GetChild(iii).rotation.eulerAngles.z;

                        // Rounding absorbs float drift, so an angle read as 89.9999 still counts
                        // as 90; only sticks at that angle take part in a row.
                        if (Mathf.Round(stickRotation) == 90)
                        {

                            flawlessList.Add(holder.WrapperSticksList[ii].transform.GetChild(iii).GetComponent<Stick>());
                        }
                    }

                    Color colorHrz;
                    // The test runs after each slot is scanned, so the group is checked as soon as
                    // three qualifying sticks have been gathered; a match awards 3 points, one per
                    // stick.
                    if (flawlessList.Count == 3)
                    {
                        if (ColorCheck(flawlessList, flawlessList.Count, out colorHrz))
                        {
                            for (int iv = 0; iv < bubbleEffects.Count; iv++)
                            {
                                var main = holder.BubbleEffectList[bubbleEffects[iv]].GetComponent<ParticleSystem>().main;
                                main.startColor = colorHrz;

                                holder.BubbleEffectList[bubbleEffects[iv]].GetComponent<ControllerBubbleEffect>().StartEffect();

                                LineHEffect[lineIndex].StartEffect(colorHrz);
                            }

                        }
                    }
                }
            }

            //Vertical
            for (int i = 0; i < 3; i++)
            {
                List<int> bubbleEffects = new List<int>();
                flawlessList = new List<Stick>();
                int lineIndex = i;

                // Column i covers slots i, i+3 and i+6; for example, column 1 is slots 1, 4 and 7,
                // and only upright sticks (0°) qualify.
                for (int ii = 0; ii < 9; ii += 3)
                {
                    stickCount = holder.WrapperSticksList[i + ii].transform.childCount;
                    bubbleEffects.Add(i + ii);

                    for (int iii = 0; iii < stickCount; iii++)
                    {
                        float stickRotation = holder.WrapperSticksList[i + ii].transform.GetChild(iii).rotation.eulerAngles.z;

                        if (Mathf.Round(stickRotation) == 0)
                        {

                            flawlessList.Add(holder.WrapperSticksList[i + ii].transform.GetChild(iii).GetComponent<Stick>());
                        }
                    }

                    Color colorVrt;
                    if (flawlessList.Count == 3)
                    {
                        if (ColorCheck(flawlessList, flawlessList.Count, out colorVrt))
                        {
                            for (int iv = 0; iv < bubbleEffects.Count; iv++)
                            {
                                var main = holder.BubbleEffectList[bubbleEffects[iv]].GetComponent<ParticleSystem>().main;
                                main.startColor = colorVrt;

                                holder.BubbleEffectList[bubbleEffects[iv]].GetComponent<ControllerBubbleEffect>().StartEffect();

                                LineVEffect[lineIndex].StartEffect(colorVrt);
                            }
                        }
                    }
                }
            }

            // Sloped
            List<int> bubbleEffectsLR = new List<int>();
            flawlessList = new List<Stick>();
            // Stepping by 4 from 0 visits slots 0, 4 and 8, the diagonal from the top-left corner,
            // where only sticks at 45° qualify.
            for (int ii = 0; ii < 9; ii += 4)
            {
                stickCount = holder.WrapperSticksList[ii].transform.childCount;
                bubbleEffectsLR.Add(ii);

                for (int iii = 0; iii < stickCount; iii++)
                {
                    float stickRotation = holder.WrapperSticksList[ii].transform.GetChild(iii).rotation.eulerAngles.z;

                    if (Mathf.Round(stickRotation) == 45)
                    {

                        flawlessList.Add(holder.WrapperSticksList[ii].transform.GetChild(iii).GetComponent<Stick>());
                    }
                }

                Color colorLR;
                if (flawlessList.Count == 3)
                {
                    if (ColorCheck(flawlessList, flawlessList.Count, out colorLR))
                    {
                        for (int iv = 0; iv < bubbleEffectsLR.Count; iv++)
                        {
                            var main = holder.BubbleEffectList[bubbleEffectsLR[iv]].GetComponent<ParticleSystem>().main;
                            main.startColor = colorLR;

                            holder.BubbleEffectList[bubbleEffectsLR[iv]].GetComponent<ControllerBubbleEffect>().StartEffect();

                            LineLREffect.StartEffect(colorLR);
                        }
                    }
                }
            }

            List<int> bubbleEffectsRL = new List<int>();
            flawlessList = new List<Stick>();
            // Stepping by 2 from 2 while below 7 visits slots 2, 4 and 6, the other diagonal,
            // where only sticks at 135° qualify.
            for (int ii = 2; ii < 7; ii += 2)
            {
                stickCount = holder.WrapperSticksList[ii].transform.childCount;
                bubbleEffectsRL.Add(ii);

                for (int iii = 0; iii < stickCount; iii++)
                {
                    float stickRotation = holder.WrapperSticksList[ii].transform.GetChild(iii).rotation.eulerAngles.z;

                    if (Mathf.Round(stickRotation) == 135)
                    {

                        flawlessList.Add(holder.WrapperSticksList[ii].transform.GetChild(iii).GetComponent<Stick>());
                    }
                }

                Color colorRL;
                if (flawlessList.Count == 3)
                {
                    if (ColorCheck(flawlessList, flawlessList.Count, out colorRL))
                    {
                        for (int iv = 0; iv < bubbleEffectsRL.Count; iv++)
                        {
                            var main = holder.BubbleEffectList[bubbleEffectsRL[iv]].GetComponent<ParticleSystem>().main;
                            main.startColor = colorRL;

                            holder.BubbleEffectList[bubbleEffectsRL[iv]].GetComponent<ControllerBubbleEffect>().StartEffect();

                            LineRLEffect.StartEffect(colorRL);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Treats the list as a match when every stick shares the first stick's ID; callers pass
        /// three or four sticks, so stickList[0] exists. On a match it outputs the first stick's
        /// color, destroys every stick, raises OnScoreAddEvent with award and returns true;
        /// otherwise nothing changes.
        /// </summary>
        private bool ColorCheck(List<Stick> stickList, int award, out Color c)
        {            
            if (stickList.All(o => o.ID == stickList.First().ID))
            {

                c = stickList[0].StickColor;

                for (int i = 0; i < stickList.Count; i++)
                {
                    // Destroy takes effect at the end of the frame, so later passes of the same
                    // Check call still find these sticks among the slot's children.
                    Destroy(stickList[i].gameObject);
                }

                if (OnScoreAddEvent != null)
                    OnScoreAddEvent.Invoke(award);

                return true;
            }
            else
            {
                // The out parameter must be assigned on every path; callers ignore it when false
                // is returned.
                c = Color.black;
                return false;
            }
        }
    }
}
