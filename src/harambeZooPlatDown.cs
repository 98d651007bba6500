using UnityEngine;

public class harambeZooPlatDown : MonoBehaviour
{
    public GameObject plank;
    private Vector3 OpenPosition;
    // Start is called before the first frame update
    void Start()
    {
        // The plate sinks 0.1 units once pressed, as visual feedback.
        OpenPosition = new Vector3(transform.position.x, transform.position.y - 0.1f, transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.CompareTag("Player"))
        {
            // The plank only starts falling when gravity is turned on here.
            plank.GetComponent<Rigidbody>().useGravity = true;
            transform.position = OpenPosition;
        }
    }
}
