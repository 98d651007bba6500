using UnityEngine;

public class ThrowDeadCorpse : MonoBehaviour
{
    private Rigidbody rb;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();

        // Launches the body upward and back along minus Z as soon as it spawns.
        rb.velocity = new Vector3 (0, 5, -2);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
