using UnityEngine;

public class Test : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Sets z to 45° once, overriding the rotation set in the scene.
        transform.rotation = Quaternion.Euler(0, 0, 45);
    }
}
