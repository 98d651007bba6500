using UnityEngine;

public class HideMouse : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Hides the pointer only; it is not locked, so it can still leave the window.
        Cursor.visible = false;
    }
}
