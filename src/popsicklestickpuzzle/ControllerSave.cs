/*
 * Writes the current game to PlayerPrefs and erases it. DataCreate encodes the board as text: the
 * indexes of non-empty slots joined by '|'; the sticks of those slots as ID-angle items joined by
 * '|', with slots separated by '#'; and the palette as hex RGB colors joined by '|'. It stores
 * these with the score, ControllerCreate's counter and color range, and a saved-data flag set to
 * 1. DataClear deletes those keys and sets the flag to 0.
 */
using UnityEngine;

namespace popsicklestickpuzzle
{
    /// <summary>
    /// Save system.
    /// </summary>
    public class ControllerSave : MonoBehaviour
    {
        Holder holder;
        ControllerCreate ctrlCreate;
        ControllerScore ctrlScore;
        private void Awake()
        {
            holder = GetComponent<Holder>();
            ctrlCreate = GetComponent<ControllerCreate>();
            ctrlScore = GetComponent<ControllerScore>();
        }

        /// <summary>
        /// Saves the current game state on exit.
        /// </summary>
        public void DataCreate()
        {
            string wrapperStickString = string.Empty;

            int wrapperStickCount = holder.WrapperSticksList.Count;
            for (int i = 0; i < wrapperStickCount; i++)
            {
                if(holder.WrapperSticksList[i].transform.childCount>0)
                wrapperStickString += "|" + i;
            }

            // Drops the leading '|': slots 0 and 4 filled give "|0|4" and then "0|4"; with no
            // filled slot the string stays empty.
            if (!string.IsNullOrEmpty(wrapperStickString))
                wrapperStickString = wrapperStickString.Substring(1);

            string stickString = string.Empty;

            for (int i = 0; i < wrapperStickCount; i++)
            {
                if (holder.WrapperSticksList[i].transform.childCount > 0)
                {
                    // Example: slot 0 with ID 3 at 90° and ID 5 at 0°, then slot 4 with ID 3 at
                    // 45°, builds "#3-90|5-0#3-45", which is trimmed below to "3-90|5-0#3-45".
                    stickString += "#";

                    for (int ii = 0; ii < holder.WrapperSticksList[i].transform.childCount; ii++)
                    {
                        stickString += holder.WrapperSticksList[i].transform.GetChild(ii).GetComponent<Stick>().ID;
                        stickString = stickString + "-" + Mathf.Round(holder.WrapperSticksList[i].transform.GetChild(ii).rotation.eulerAngles.z);
                        if (ii < holder.WrapperSticksList[i].transform.childCount - 1)
                            stickString += "|";
                    }
                }
            }

            if (!string.IsNullOrEmpty(stickString))
                stickString = stickString.Substring(1);

            string colorString = string.Empty;

            for (int i = 0; i < holder.ColorList.Count; i++)
            {
                // ToHtmlStringRGB writes six hex digits with no '#' and drops alpha.
                colorString += ColorUtility.ToHtmlStringRGB(holder.ColorList[i]);
                if (i < holder.ColorList.Count - 1)
                    colorString += "|";
            }


           PlayerPrefs.SetInt(GameProperties.PlayerPrefsKeyDataScore, ctrlScore.CurrentScore);
            PlayerPrefs.SetString(GameProperties.PlayerPrefKeyDataWrapperStick, wrapperStickString);
            PlayerPrefs.SetString(GameProperties.PlayerPrefKeyDataStick, stickString);
            PlayerPrefs.SetInt(GameProperties.PlayerPrefKeyDataSetCreateCounter, ctrlCreate.SetCreateCounter);
            PlayerPrefs.SetInt(GameProperties.PlayerPrefKeyDataColorMaxRange, ctrlCreate.ColorMaxRange);
            PlayerPrefs.SetString(GameProperties.PlayerPrefKeyDataColorList, colorString);
            PlayerPrefs.SetInt(GameProperties.PlayerPrefsKeyIsSavedDataExist, 1);

        }

        /// <summary>
        /// Erase game state data
        /// </summary>
        public void DataClear()
        {
            PlayerPrefs.DeleteKey(GameProperties.PlayerPrefsKeyDataScore);
            PlayerPrefs.DeleteKey(GameProperties.PlayerPrefKeyDataWrapperStick);
            PlayerPrefs.DeleteKey(GameProperties.PlayerPrefKeyDataStick);
            PlayerPrefs.DeleteKey(GameProperties.PlayerPrefKeyDataSetCreateCounter);
            PlayerPrefs.DeleteKey(GameProperties.PlayerPrefKeyDataColorMaxRange);
            PlayerPrefs.DeleteKey(GameProperties.PlayerPrefKeyDataColorList);
            // The flag is set to 0 rather than deleted, so a reader finds an explicit value that
            // no saved game exists.
            PlayerPrefs.SetInt(GameProperties.PlayerPrefsKeyIsSavedDataExist, 0);
        }

        private void OnApplicationFocus(bool focus)
        {
        }
    }
}
