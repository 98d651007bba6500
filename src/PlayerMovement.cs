using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float moveSpeed;
    public float jumpSpeed;
    public float turnSpeed;
    public GameObject baeText;
    private Rigidbody rb;
    bool canJump;
    public bool grounded = true;

    private Quaternion SpawnRotation;
    bool bae;
    bool falling;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        rb.freezeRotation = true;

        SpawnRotation = transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        float jumpForce = 0;

        //grounded
        if (grounded == false)
        {
            // Exact zero vertical speed counts as landed only after falling, so not at the top of a jump.
            if (rb.velocity.y == 0 && falling)
            {
                grounded = true;
            }
        }
        else if (rb.velocity.y < 0)
        {
            // Falling without a jump, as off a ledge.
            grounded = false;
        }
        falling = rb.velocity.y < 0;

        //jump
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (grounded == true)
            {
                // Force applied once in a single frame, so the scale of 100 gives the impulse; a
                // jumpSpeed of 3 adds 300.
                jumpForce = jumpSpeed * 100;
                grounded = false;
            }
        }

        // Called every frame, but with zero force unless a jump started this frame.
        rb.AddForce(0, jumpForce, 0);

        //escape to quit
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        float xTurn = Input.GetAxis("Mouse X") * turnSpeed;
        // Turning is not scaled by time, as the mouse delta is already per frame.
        transform.Rotate(0, xTurn, 0);
    }

    private void FixedUpdate()
    {
        //x and z movement
        float xmove = Input.GetAxis("Horizontal") * Time.deltaTime * moveSpeed * -1;
        // Both axes are negated, so positive input moves toward local minus X and minus Z.
        float zmove = Input.GetAxis("Vertical") * Time.deltaTime * moveSpeed * -1;

        transform.Translate(xmove, 0, zmove);
    }

    void OnTriggerEnter(Collider other)
    {

        //baeText objects
        if (other.gameObject.CompareTag("Bae Trigger"))
        {
            baeText.SetActive(true);
            // Removes only this script, so the player stops taking input but the body stays.
            Destroy(this);
        }
    }
}
