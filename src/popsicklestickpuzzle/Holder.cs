using System.Collections.Generic;
using UnityEngine;

namespace popsicklestickpuzzle
{
    /// <summary>
    /// Holds the scene's color palettes and object lists, and on Awake shuffles both palettes in
    /// place, so the color order changes from run to run.
    /// </summary>
    public class Holder : MonoBehaviour
    {
        #region Public Variables

        public List<Color> ColorList;
        public List<Color> ColorBlindList;
        public List<GameObject> DroppableList;
        public List<GameObject> WrapperSticksList;
        public List<GameObject> BackgroundList;
        public List<GameObject> BubbleEffectList;

        #endregion

        #region Unity Life Cycle Functions

        private void Awake()
        {
            Utility.ShuffleList(ColorList);
            // The two lists are shuffled independently, so the same index in each no longer pairs
            // up.
            Utility.ShuffleList(ColorBlindList);
        }

        #endregion
    }
}
