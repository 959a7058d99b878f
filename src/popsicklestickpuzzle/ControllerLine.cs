/*
 * Flashes a line: StartEffect tints the LineRenderer material, then iTween shrinks its start width
 * from 1 to 0 over 0.4 s; Awake zeroes the width so nothing shows before.
 */
using UnityEngine;

namespace popsicklestickpuzzle
{
    public class ControllerLine : MonoBehaviour
    {
        LineRenderer lineRenderer;

        private void Awake()
        {
            lineRenderer = GetComponent<LineRenderer>();
            lineRenderer.startWidth = 0f;
        }

        public void StartEffect(Color c)
        {
            lineRenderer.startWidth = 2f;
            lineRenderer.material.color = c;
            iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 0.4f, "onupdate", "UpdateTween"));
        }

        private void UpdateTween(float f)
        {
            lineRenderer.startWidth = f;
        }
    }
}
