/*
 * OpenUp does nothing unless started as a coroutine; it then moves this object toward OpenPosition
 * by up to 0.25 units per frame and sets open on arrival, so later runs skip the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class doorOpen : MonoBehaviour
{
    public Vector3 OpenPosition;
    bool open;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public IEnumerator OpenUp()
    {
        if (open == false)
        {
            while (transform.position != OpenPosition)
            {
                transform.position = Vector3.MoveTowards(transform.position, OpenPosition, 0.25f);

                // Once within one step, the position is set exactly, so the equality test ends the
                // loop.
                if (Vector3.Distance(transform.position, OpenPosition) <= 0.25f)
                {
                    transform.position = OpenPosition;
                    open = true;
                }

            yield return null;
            }
        }
    }
}
