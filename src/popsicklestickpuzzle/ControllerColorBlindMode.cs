/*
 * Toggles ControllerMain's colour-blind flag from a button and swaps the button's sprite.
 * SwitchColor repaints every stick already placed in a wrapper and every stick of the current
 * draggables. It takes the colour from either the colour-blind or the normal palette, using each
 * stick's ID as the index. Holder, ControllerDrop and ControllerMain are fetched from this same
 * GameObject in Awake, so all three must be attached there.
 */
using UnityEngine;
using UnityEngine.UI;

namespace popsicklestickpuzzle
{
    public class ControllerColorBlindMode : MonoBehaviour
    {
        public Button ButtonColorBlind;
        public Sprite ButtonModeOnSprite;
        public Sprite ButtonModeOffSprite;
        Holder holder;
        ControllerDrop ctrlDrop;
        ControllerMain ctrlMain;

        private void Awake()
        {
            holder = GetComponent<Holder>();
            ctrlDrop = GetComponent<ControllerDrop>();
            ctrlMain = GetComponent<ControllerMain>();
        }

        private void Start()
        {
            ButtonColorBlind.onClick.AddListener(ButtonColorBlindHandler);
        }

        private void ButtonColorBlindHandler()
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent(GameProperties.GA_Click_ColorBlind);
            // The handler only flips the flag and the sprite; it does not call SwitchColor.
            // Turning the mode on shows ButtonModeOffSprite, and turning it off shows
            // ButtonModeOnSprite.
            ctrlMain.IsColorBlindModeOn = !ctrlMain.IsColorBlindModeOn;
            if (ctrlMain.IsColorBlindModeOn)
            {
                ButtonColorBlind.GetComponent<Image>().sprite = ButtonModeOffSprite;
            }
            else
            {
                ButtonColorBlind.GetComponent<Image>().sprite = ButtonModeOnSprite;
            }
        }

        /// <summary>
        /// A stick's ID indexes both ColorBlindList and ColorList, so the two lists must line up
        /// entry for entry and cover every ID that ControllerCreate can hand out.
        /// </summary>
        public void SwitchColor(bool isModeOn)
        {
            int stickID;

            // Wrappers are simple. Just childs of them.
            for (int i = 0; i < holder.WrapperSticksList.Count; i++)
            {
                if (holder.WrapperSticksList[i].transform.childCount > 0)
                {
                    for (int j = 0; j < holder.WrapperSticksList[i].transform.childCount; j++)
                    {
                        // Every direct child of a wrapper is expected to carry a Stick component.
                        Stick stick = holder.WrapperSticksList[i].transform.GetChild(j).GetComponent<Stick>();
                        stickID = stick.ID;
                        if (isModeOn)
                        {
                            stick.StickColor = holder.ColorBlindList[stickID];
                        }
                        else
                        {
                            stick.StickColor = holder.ColorList[stickID];
                        }
                    }
                }
            }

            // Dragables are inside of a square sprite. 
            for (int i = 0; i < ctrlDrop.DraggableList.Count; i++)
            {
                // Draggables have no childCount guard; a piece without children simply runs the
                // loop zero times.
                for (int j = 0; j < ctrlDrop.DraggableList[i].transform.childCount; j++)
                {
                    Stick stick = ctrlDrop.DraggableList[i].transform.GetChild(j).GetComponent<Stick>();
                    stickID = stick.ID;
                    if (isModeOn)
                    {
                        stick.StickColor = holder.ColorBlindList[stickID];
                    }
                    else
                    {
                        stick.StickColor = holder.ColorList[stickID];
                    }
                }
            }
        }
    }
}
