/*
 * When a collider tagged Player or Yoga Ball enters the trigger, sets move and snaps the button to
 * y 0 at its starting x and z; after that, every frame lowers Door toward y -10.
 */
using UnityEngine;

public class PushButton : MonoBehaviour
{
    public GameObject Door;
    public bool move;
    private Vector3 OpenPosition;
    // Start is called before the first frame update
    void Start()
    {
        OpenPosition = new Vector3(transform.position.x, 0, transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {
        if (move == true)
        {
            // The step is 0.1 units per frame, not scaled by time, so the door sinks faster at
            // higher frame rates.
            Door.gameObject.transform.position = Vector3.MoveTowards(Door.gameObject.transform.position, new Vector3(Door.gameObject.transform.position.x, -10, Door.gameObject.transform.position.z) , 0.1f);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Yoga Ball"))
        {
            move = true;
            transform.position = OpenPosition;
        }
    }
}
