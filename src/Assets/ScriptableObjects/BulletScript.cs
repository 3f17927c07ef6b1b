/*
 * Launches a bullet at a fixed speed toward where the player was when it spawned, with no homing
 * afterwards, and destroys it on touching the player or level, or after four seconds.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour
{
    Transform target;
    private float liveTime = 4f;
    private Rigidbody2D rb;
    private Vector2 direction;
    public float speed;

    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        target = GameObject.FindGameObjectWithTag("Player").transform;
        direction = target.position - transform.position;
        rb.velocity = new Vector2(direction.x, direction.y).normalized * speed;
        // Negating the direction adds 180 degrees and the +90 brings the angle to the travel
        // direction minus 90, which points the sprite's local up axis along its flight.
        var rot = Mathf.Atan2(-direction.y, -direction.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0, 0, rot + 90);
    }

    public void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") || collision.gameObject.CompareTag("Level"))
        {
            Destroy(gameObject);
        }
    }

    public void Update()
    {
        liveTime -= Time.deltaTime;
        if (liveTime <= 0)
        {
            Destroy(gameObject);
        }
    }
}
