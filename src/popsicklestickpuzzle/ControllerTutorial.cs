/*
 * Runs a scripted tutorial as a seven-step state machine. Each write to the private TutorialStep
 * property runs that step's setup: it changes the direction text, unlocks board slots on the
 * Holder by enabling their colliders and expanding their backgrounds, and spawns draggable pieces
 * with fixed stick IDs and colours. Activate starts at Step0, and DropSuccessHandler and
 * MatchComplete move forward by assigning tutorialStep + 1. Spawned pieces leave through
 * OnCreateCompleteEvent. Step6 opens the gameplay panel and raises OnCreateNewSetEvent. Awake must
 * run before Activate, because it fetches the Holder that every step indexes into.
 */
using System.Collections.Generic;
using UnityEngine;

namespace popsicklestickpuzzle
{
    public class ControllerTutorial : MonoBehaviour
    {
        /// <summary>
        /// NonSerialized keeps both events out of the inspector and scene data, so they start null
        /// and Awake creates them.
        /// </summary>
        [System.NonSerialized]
        public CreateCompleteEvent OnCreateCompleteEvent;
        [System.NonSerialized]
        public CreateNewSetEvent OnCreateNewSetEvent;

        /// <summary>
        /// The steps use indices 0 to 2 of this list and of SpawnPointList, so each list needs at
        /// least three entries. Prefabs 1 and 2 need at least two child Stick objects each, and
        /// prefab 0 needs at least one.
        /// </summary>
        public List<GameObject> DraggablePrefabList;
        public List<GameObject> SpawnPointList;

        public FadeFromTop panelGamePlay;
        public FadeFromTop textGameTitle;
        public DirectionInfo textDirectionInfo;
        public ImageDirectionInfo imageDirectionInfo;
        /// <summary>
        /// Finger is the hint hand that loops during Step0; Circle is shown only during Step1.
        /// </summary>
        public GameObject Finger;
        public GameObject Circle;

        /// <summary>
        /// Both arrows are shown when Step2 starts and hidden on the first successful drop in
        /// Step2, or when Step3 starts.
        /// </summary>
        public GameObject WrapperArrow0;
        public GameObject WrapperArrow1;

        /// <summary>
        /// Fetched in Awake from this GameObject. Its DroppableList, BackgroundList and
        /// WrapperSticksList are indexed 0 to 8, and its ColorList 0 to 2.
        /// </summary>
        Holder holder;

        /// <summary>
        /// Backing field that the handlers read directly; the property has no getter, and comparing
        /// through the field does not re-run any step setup.
        /// </summary>
        TutorialStepEnum tutorialStep;

        /// <summary>
        /// In Step2, only the first successful drop takes the arrow-hiding branch; every later drop
        /// there shows the line-making hint instead.
        /// </summary>
        bool isFirst = true;

        /// <summary>
        /// TapTweenComplete and PlaceTweenComplete call each other in a loop through iTween's
        /// oncomplete message sent to this GameObject. This one moves the finger to y 0 over one
        /// second.
        /// </summary>
        private void TapTweenComplete()
        {
            iTween.MoveTo(Finger, iTween.Hash(
                "y", 0,
                "time", 1f,
                "oncomplete", "PlaceTweenComplete",
                "oncompletetarget", gameObject
                ));
        }

        /// <summary>
        /// Resets the circle to scale 2 and the finger to (0, -15, 0), then shrinks the circle to
        /// zero over two seconds before handing back to TapTweenComplete.
        /// </summary>
        private void PlaceTweenComplete()
        {
            Circle.transform.localScale = 2 * Vector3.one;
            Finger.transform.position = new Vector3(0, -15, 0);

            iTween.ScaleTo(Circle, iTween.Hash(
                 "scale", Vector3.zero,
                 "time", 2f,
                 "oncomplete", "TapTweenComplete",
                 "oncompletetarget", gameObject
             ));
        }

        /// <summary>
        /// The handlers advance with tutorialStep + 1, so the order of these members is the order
        /// of the tutorial; inserting or reordering one changes which setup runs next.
        /// </summary>
        enum TutorialStepEnum
        {
            Step0,
            Step1,
            Step2,
            Step3,
            Step4,
            Step5,
            Step6
        }

        /// <summary>
        /// Write-only: every assignment runs the matching setup, even when the value is unchanged,
        /// so assigning the same step twice spawns its pieces twice.
        /// </summary>
        TutorialStepEnum TutorialStep
        {
            set
            {
                tutorialStep = value;
                switch (tutorialStep)
                {
                    case TutorialStepEnum.Step0:
                        textDirectionInfo.Content = "Place";
                        Finger.SetActive(true);
                        // The name lets Step1 stop this looping move with StopByName. It repeats a
                        // one-second move to y 0 after a one-second delay.
                        iTween.MoveTo(Finger, iTween.Hash(
                            "name", "PlaceTween",
                            "y", 0,
                            "time", 1f,
                            "delay", 1f,
                            "looptype", iTween.LoopType.loop));
                        // Unlocking a slot takes three parts: the droppable's SphereCollider, the
                        // background's Expand, and the wrapper's CircleCollider2D. Step0 opens
                        // slot 4, Step2 opens 3 and 5, Step3 opens 1 and 7, and Step6 opens 0, 2,
                        // 6 and 8, which together cover all nine slots.
                        holder.DroppableList[4].GetComponent<SphereCollider>().enabled = true;
                        holder.BackgroundList[4].GetComponent<Scalable>().Expand();
                        holder.WrapperSticksList[4].GetComponent<CircleCollider2D>().enabled = true;

                        var draggableCreatedList1 = new List<GameObject>();

                        // Every child stick of this piece gets ID 0 and colour 0, so the first
                        // piece is one colour throughout.
                        var newInstance0 = Instantiate(DraggablePrefabList[2], SpawnPointList[0].transform.position, Quaternion.identity);
                        newInstance0.GetComponent<Scalable>().Expand();
                        for (int i = 0; i < newInstance0.transform.childCount; i++)
                        {
                            newInstance0.transform.GetChild(i).GetComponent<Stick>().ID = 0;
                            newInstance0.transform.GetChild(i).GetComponent<Stick>().StickColor = holder.ColorList[0];
                        }
                        draggableCreatedList1.Add(newInstance0);

                        if (OnCreateCompleteEvent != null)
                        {
                            OnCreateCompleteEvent.Invoke(draggableCreatedList1);
                        }
                        break;
                    case TutorialStepEnum.Step1:
                        // The looping tween has to be stopped by name before the finger is hidden;
                        // hiding alone does not end it.
                        iTween.StopByName("PlaceTween");
                        Finger.SetActive(false);
                        Circle.SetActive(true);
                        textDirectionInfo.Content = "Rotate & Place";

                        var draggableCreatedList2 = new List<GameObject>();

                        // Same prefab and spawn point as Step0, but with ID and colour 1.
                        var newInstance1 = Instantiate(DraggablePrefabList[2], SpawnPointList[0].transform.position, Quaternion.identity);
                        newInstance1.GetComponent<Scalable>().Expand();
                        for (int i = 0; i < newInstance1.transform.childCount; i++)
                        {
                            newInstance1.transform.GetChild(i).GetComponent<Stick>().ID = 1;
                            newInstance1.transform.GetChild(i).GetComponent<Stick>().StickColor = holder.ColorList[1];
                        }
                        draggableCreatedList2.Add(newInstance1);

                        if (OnCreateCompleteEvent != null)
                        {
                            OnCreateCompleteEvent.Invoke(draggableCreatedList2);
                        }

                        break;
                    case TutorialStepEnum.Step2:

                        WrapperArrow0.SetActive(true);
                        WrapperArrow1.SetActive(true);

                        Circle.SetActive(false);
                        textDirectionInfo.Content = "Place, Rotate & Align";
                        holder.DroppableList[3].GetComponent<SphereCollider>().enabled = true;
                        holder.BackgroundList[3].GetComponent<Scalable>().Expand();
                        holder.WrapperSticksList[3].GetComponent<CircleCollider2D>().enabled = true;
                        holder.DroppableList[5].GetComponent<SphereCollider>().enabled = true;
                        holder.BackgroundList[5].GetComponent<Scalable>().Expand();
                        holder.WrapperSticksList[5].GetComponent<CircleCollider2D>().enabled = true;

                        var draggableCreatedList3 = new List<GameObject>();

                        // Child order sets the colour pattern: this piece is ID 1 then 2, and the
                        // next one is 2 then 1. Together with the sticks already placed, they let
                        // the player build a line only after rotating and aligning.
                        var newInstance2 = Instantiate(DraggablePrefabList[1], SpawnPointList[1].transform.position, Quaternion.identity);
                        newInstance2.GetComponent<Scalable>().Expand();
                        newInstance2.transform.GetChild(0).GetComponent<Stick>().ID = 1;
                        newInstance2.transform.GetChild(0).GetComponent<Stick>().StickColor = holder.ColorList[1];
                        newInstance2.transform.GetChild(1).GetComponent<Stick>().ID = 2;
                        newInstance2.transform.GetChild(1).GetComponent<Stick>().StickColor = holder.ColorList[2];
                        draggableCreatedList3.Add(newInstance2);

                        var newInstance3 = Instantiate(DraggablePrefabList[2], SpawnPointList[2].transform.position, Quaternion.identity);
                        newInstance3.GetComponent<Scalable>().Expand();
                        newInstance3.transform.GetChild(0).GetComponent<Stick>().ID = 2;
                        newInstance3.transform.GetChild(0).GetComponent<Stick>().StickColor = holder.ColorList[2];
                        newInstance3.transform.GetChild(1).GetComponent<Stick>().ID = 1;
                        newInstance3.transform.GetChild(1).GetComponent<Stick>().StickColor = holder.ColorList[1];
                        draggableCreatedList3.Add(newInstance3);

                        if (OnCreateCompleteEvent != null)
                        {
                            OnCreateCompleteEvent.Invoke(draggableCreatedList3);
                        }
                        break;
                    case TutorialStepEnum.Step3:
                        // Closes the image hint that DropSuccessHandler may have opened during
                        // Step2.
                        imageDirectionInfo.Close();

                        WrapperArrow0.SetActive(false);
                        WrapperArrow1.SetActive(false);
                        textDirectionInfo.Content = "Continue";

                        holder.DroppableList[1].GetComponent<SphereCollider>().enabled = true;
                        holder.BackgroundList[1].GetComponent<Scalable>().Expand();
                        holder.WrapperSticksList[1].GetComponent<CircleCollider2D>().enabled = true;
                        holder.DroppableList[7].GetComponent<SphereCollider>().enabled = true;
                        holder.BackgroundList[7].GetComponent<Scalable>().Expand();
                        holder.WrapperSticksList[7].GetComponent<CircleCollider2D>().enabled = true;

                        var draggableCreatedList4 = new List<GameObject>();

                        // Prefab 0 gets only child 0 set, so this is a one-stick piece with ID 1.
                        // The two pieces after it carry IDs 0 and 1.
                        var newInstance4 = Instantiate(DraggablePrefabList[0], SpawnPointList[0].transform.position, Quaternion.identity);
                        newInstance4.GetComponent<Scalable>().Expand();
                        newInstance4.transform.GetChild(0).GetComponent<Stick>().ID = 1;
                        newInstance4.transform.GetChild(0).GetComponent<Stick>().StickColor = holder.ColorList[1];
                        draggableCreatedList4.Add(newInstance4);

                        var newInstance5 = Instantiate(DraggablePrefabList[2], SpawnPointList[1].transform.position, Quaternion.identity);
                        newInstance5.GetComponent<Scalable>().Expand();
                        newInstance5.transform.GetChild(0).GetComponent<Stick>().ID = 0;
                        newInstance5.transform.GetChild(0).GetComponent<Stick>().StickColor = holder.ColorList[0];
                        newInstance5.transform.GetChild(1).GetComponent<Stick>().ID = 1;
                        newInstance5.transform.GetChild(1).GetComponent<Stick>().StickColor = holder.ColorList[1];
                        draggableCreatedList4.Add(newInstance5);

                        var newInstance6 = Instantiate(DraggablePrefabList[2], SpawnPointList[2].transform.position, Quaternion.identity);
                        newInstance6.GetComponent<Scalable>().Expand();
                        newInstance6.transform.GetChild(0).GetComponent<Stick>().ID = 0;
                        newInstance6.transform.GetChild(0).GetComponent<Stick>().StickColor = holder.ColorList[0];
                        newInstance6.transform.GetChild(1).GetComponent<Stick>().ID = 1;
                        newInstance6.transform.GetChild(1).GetComponent<Stick>().StickColor = holder.ColorList[1];
                        draggableCreatedList4.Add(newInstance6);

                        if (OnCreateCompleteEvent != null)
                        {
                            OnCreateCompleteEvent.Invoke(draggableCreatedList4);
                        }
                        break;
                    // Steps 4 and 5 only change the text; the next successful drop advances each
                    // of them.
                    case TutorialStepEnum.Step4:
                        textDirectionInfo.Content = "You lose when there are no possible moves.";
                        break;
                    case TutorialStepEnum.Step5:
                        textDirectionInfo.Content = "Good luck.";
                        break;
                    // Opens the four remaining slots, swaps the direction text for the gameplay
                    // panel and logs tutorial completion. OnCreateNewSetEvent then lets its
                    // listeners take over.
                    case TutorialStepEnum.Step6:

                        holder.DroppableList[0].GetComponent<SphereCollider>().enabled = true;
                        holder.BackgroundList[0].GetComponent<Scalable>().Expand();
                        holder.WrapperSticksList[0].GetComponent<CircleCollider2D>().enabled = true;

                        holder.DroppableList[2].GetComponent<SphereCollider>().enabled = true;
                        holder.BackgroundList[2].GetComponent<Scalable>().Expand();
                        holder.WrapperSticksList[2].GetComponent<CircleCollider2D>().enabled = true;

                        holder.DroppableList[6].GetComponent<SphereCollider>().enabled = true;
                        holder.BackgroundList[6].GetComponent<Scalable>().Expand();
                        holder.WrapperSticksList[6].GetComponent<CircleCollider2D>().enabled = true;

                        holder.DroppableList[8].GetComponent<SphereCollider>().enabled = true;
                        holder.BackgroundList[8].GetComponent<Scalable>().Expand();
                        holder.WrapperSticksList[8].GetComponent<CircleCollider2D>().enabled = true;

                        textDirectionInfo.Close();
                        panelGamePlay.Open();
                        
                        GameAnalyticsSDK.GameAnalytics.NewDesignEvent(GameProperties.GA_Tutorial_Complete);

                        if (OnCreateNewSetEvent != null)
                        {
                            OnCreateNewSetEvent.Invoke();
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Creates any event still null, so listeners can subscribe after Awake and the invokes
        /// below always find an instance.
        /// </summary>
        void Awake()
        {
            if (OnCreateCompleteEvent == null)
            {
                OnCreateCompleteEvent = new CreateCompleteEvent();
            }

            if (OnCreateNewSetEvent == null)
            {
                OnCreateNewSetEvent = new CreateNewSetEvent();
            }

            holder = GetComponent<Holder>();
        }

        /// <summary>
        /// Must be called after Awake, since Step0 uses holder.
        /// </summary>
        internal void Activate()
        {
            textGameTitle.Open();
            TutorialStep = TutorialStepEnum.Step0;
        }

        /// <summary>
        /// Only a match made during Step2 advances, to Step3; matches in any other step are
        /// ignored. InstantClose hides the hint at once, before Step3 calls Close on it again.
        /// </summary>
        internal void MatchComplete()
        {
            if (tutorialStep == TutorialStepEnum.Step2)
            {
                imageDirectionInfo.InstantClose();
                TutorialStep = tutorialStep + 1;
            }
        }

        /// <summary>
        /// Any successful drop advances Steps 0, 1, 3, 4 and 5. Step2 needs a match through
        /// MatchComplete, and Step6 and later ignore drops. For example, a drop in Step5 assigns
        /// Step6, which starts normal play.
        /// </summary>
        internal void DropSuccessHandler()
        {
            switch (tutorialStep)
            {
                case TutorialStepEnum.Step0:
                case TutorialStepEnum.Step1:
                case TutorialStepEnum.Step3:
                case TutorialStepEnum.Step4:
                case TutorialStepEnum.Step5:
                    TutorialStep = tutorialStep + 1;
                    break;
                case TutorialStepEnum.Step2:
                    // A drop in Step2 that has not produced a match gets here. The first one only
                    // clears the arrows; any later one adds the instruction text and image.
                    if (isFirst)
                    {
                        isFirst = false;
                        WrapperArrow0.SetActive(false);
                        WrapperArrow1.SetActive(false);
                    }
                    else
                    {
                        textDirectionInfo.Content = "Try making a line with 3 sticks of the same color.";
                        imageDirectionInfo.Open();
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
