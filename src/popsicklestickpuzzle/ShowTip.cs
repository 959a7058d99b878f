/*
 * Shows one randomly chosen child each time the object is enabled and hides all of them when it is
 * disabled; it needs at least one child.
 */
using UnityEngine;

namespace popsicklestickpuzzle
{
    public class ShowTip : MonoBehaviour
    {

        #region Unity Life Cycle Functions

        private void OnEnable()
        {
            transform.GetChild(Random.Range(0, transform.childCount)).gameObject.SetActive(true);
        }

        private void OnDisable()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        #endregion
    } 
}
