/*
 * Pops a panel in from zero scale each time it is enabled: after one second it grows to full size
 * over half a second. Disabling it snaps it back to zero, so the next enable starts from there.
 */
using UnityEngine;

namespace popsicklestickpuzzle
{
    public class PanelGameOverAnimation : MonoBehaviour
    {

        #region Unity Life Cycle Functions

        private void Start()
        {
            transform.localScale = Vector3.zero;
        }

        private void OnEnable()
        {
            Open();
        }

        private void OnDisable()
        {
            Close();
        }

        #endregion

        #region Public Functions

        public void Open()
        {
            iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "delay", 1f,
                "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        }

        public void Close()
        {
            transform.localScale = Vector3.zero;
        }

        #endregion

    }
}
