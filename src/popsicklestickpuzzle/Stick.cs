/*
 * Wraps a stick's sprite color and a numeric ID.
 */
using UnityEngine;

namespace popsicklestickpuzzle
{
    public class Stick : MonoBehaviour
    {
        #region Private Variables

        private int id;
        private SpriteRenderer spriteRenderer;

        #endregion

        #region Public Variables

        public Color StickColor
        {
            // The SpriteRenderer is fetched in Awake, so reading or setting the color before Awake
            // runs fails on a null reference.
            get { return spriteRenderer.color; }
            set { spriteRenderer.color = value; }
        }

        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        #endregion

        #region Unity Life Cycle Fucntions

        // Use this for initialization
        void Awake()
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
        }

        #endregion

    }
}
