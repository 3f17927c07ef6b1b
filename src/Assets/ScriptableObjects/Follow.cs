/*
 * Keeps a rigidbody at a set distance from the player each physics step. It chases inside the
 * detection radius but beyond the offset, brakes in the one-unit band just inside the offset,
 * backs away when closer, and otherwise drifts randomly while damping. Speed is capped at
 * maxSpeed.
 */
using UnityEngine;

public class Follow : MonoBehaviour
{
    public float acceleration;
    public float maxSpeed;
    public float detectDistance;
    public float offsetDistance;
    public GameObject target;
    public Rigidbody2D rb;
    public Animator anim;
    private bool hasAgro;


    public void Awake()
    {
        target = GameObject.FindGameObjectWithTag("Player");
    }

    private void FixedUpdate()
    {
        if (anim != null)
        {
            // agro is cleared every step and set again only on the step hasAgro turns on, so the
            // animator sees it true for one step per chase start.
            anim.SetBool("agro", false);

        }
        if (target.activeSelf)
        {
            // With offsetDistance 3 and detectDistance 8, a distance of 5 chases, 2.5 brakes and 1
            // retreats, while 10, or exactly 3 or 2, falls to the wander case.
            if (Vector2.Distance(transform.position, target.transform.position) < detectDistance
                && Vector2.Distance(transform.position, target.transform.position) > offsetDistance)
            {
                if (!hasAgro && anim != null)
                {
                    hasAgro = true;
                    anim.SetBool("agro", true);
                }

                // The offset vector is not normalized, so the pull grows with distance.
                rb.AddForce(((target.transform.position - transform.position) * acceleration));
            }
            else if (Vector2.Distance(transform.position, target.transform.position) > offsetDistance - 1
                     && Vector2.Distance(transform.position, target.transform.position) < offsetDistance)
            {
                rb.AddForce(-rb.velocity);
            }
            else if (Vector2.Distance(transform.position, target.transform.position) < offsetDistance - 1)
            {
                rb.AddForce(((transform.position - target.transform.position) * acceleration));
            }
            else
            {
                hasAgro = false;
                rb.AddForce(-rb.velocity / 1.25f);
                // The unit sphere's z is dropped in 2D, so the random local push is at most 3.
                rb.AddRelativeForce(Random.onUnitSphere * 3f);
            }

            rb.velocity = Vector2.ClampMagnitude(rb.velocity, maxSpeed);
        }
        else
        {
            rb.AddForce(-rb.velocity / 1.25f);
            rb.AddRelativeForce(Random.onUnitSphere * 3f);
        }

        rb.velocity = Vector2.ClampMagnitude(rb.velocity, maxSpeed);
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, detectDistance);
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, offsetDistance);
    }
}
