/*
 * Holds the player's current score in memory; ControllerSave reads it through CurrentScore when
 * writing the save.
 */
using UnityEngine;

namespace popsicklestickpuzzle
{
    public class ControllerScore : MonoBehaviour
    {
        int currentScore;

        public int CurrentScore
        {
            get
            {
                return currentScore;
            }

            set
            {
                currentScore = value;
            }
        }
    }

}
