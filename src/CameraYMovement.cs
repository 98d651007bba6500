using UnityEngine;

public class CameraYMovement : MonoBehaviour
{
    public float turnSpeed;

    // Update is called once per frame
    void Update()
    {
        //y movement
        float ymove = Input.GetAxis("Mouse Y") * turnSpeed * -1;
        // Inverted so moving the mouse up tilts the camera up.
        transform.Rotate(ymove, 0, 0);
    }
}
