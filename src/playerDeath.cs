/*
 * Records the spawn pose in Start and returns the object there after falls and hazards. Falling to
 * y -1 or below resets the position while dead is false; once a Bae Trigger sets dead, the next
 * such fall removes this component instead. Kill triggers leave a clone where the object was and
 * restore the spawn position and rotation; Water only leaves a clone.
 */
using UnityEngine;

public class playerDeath : MonoBehaviour
{
    public GameObject clone;
    public Vector3 SpawnPosition;
    public Vector3 DeathPosition;
    private Quaternion SpawnRotation;
    bool dead;

    // Start is called before the first frame update
    void Start()
    {
        //set spawn position
        SpawnPosition = transform.position;
        SpawnRotation = transform.rotation;
    }

    // Update is called once per frame
    //float fall death
    void Update()
    {
        if (transform.position.y <= -1)
        {
            if (dead == false)
            {
                // Rotation and velocity are left unchanged.
                transform.position = SpawnPosition;
            }
            else
            {
                Destroy(this);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        //water kill death
        if (other.gameObject.CompareTag("Kill"))
        {
            Instantiate(clone, transform.position, transform.rotation);
            transform.rotation = SpawnRotation;
            transform.position = SpawnPosition;
        }
        //Wall __ reset
        if (other.gameObject.CompareTag("Bae Trigger"))
        {
            transform.position = new Vector3(-5.15f , 0.508f , -3.62f);
            dead = true;
        }

        if (other.gameObject.CompareTag("Water"))
        {
            Instantiate(clone, transform.position, transform.rotation);
        }
    }
}
