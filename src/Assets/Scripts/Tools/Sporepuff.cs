using UnityEngine;

public class Sporepuff : MonoBehaviour
{
    public ParticleSystem fog;

    public float radius;

    public bool startActive;

    private bool active;
    private CircleCollider2D bounds;

    // Start is called before the first frame update
    void Start()
    {
        // Turn off boundaries
        bounds = gameObject.GetComponent<CircleCollider2D>();
        // The collider starts off whatever startActive says, and only the active state turns it
        // on.
        bounds.enabled = false;

        var shape = fog.shape;
        var emission = fog.emission;

        shape.radius = radius;

        // The rate follows circle area, so radius 2 gives about 12.6 particles per second.
        emission.rateOverTime =  3.14f * (radius * radius);

        bounds.radius = radius * 3.657f;

        if(startActive)
        {
            // Turn on boundaries
            bounds.enabled = true;

            // Resume particles
            fog.Play();

            // Update the action
            active = true;
        }
    }

    /// <summary>
    /// Toggles fog and collider together. Relies on bounds cached in Start.
    /// </summary>
    public void Switch()
    {
        if(active)
        {
            // Turn off boundaries
            bounds.enabled = false;

            // Pause particles
            fog.Stop();

            // Update the action
            active = false;
        }
        else
        {
            // Turn on boundaries
            bounds.enabled = true;

            // Resume particles
            fog.Play();

            // Update the action
            active = true;
        }
    }

    // Draw the bound
    public void OnDrawGizmos()
    {
        Gizmos.color = Color.magenta;
        // Draws the fog radius, not the collider radius, which is 3.657 times larger.
        Gizmos.DrawWireSphere(gameObject.transform.position, radius);
    }
}
