/*
 * While the player is active and within shootRange, counts down shootSpeed seconds and spawns a
 * bullet at shootPoint each time the countdown runs out. The countdown pauses, rather than resets,
 * while the player is out of range.
 */
using UnityEngine;

public class shoot : MonoBehaviour
{
    public GameObject bullet;
    public float shootSpeed;
    public Transform shootPoint;
    public float shootRange;
    private float shootTimer;
    private GameObject target;

    void Awake()
    {
        target = GameObject.FindGameObjectWithTag("Player");
        shootTimer = shootSpeed;
    }

    void Update()
    {
        if (target.activeSelf)
        {
            if (Vector2.Distance(transform.position, target.transform.position) < shootRange)
            {
                shootTimer -= Time.deltaTime;
                if (shootTimer <= 0)
                {
                    shootTimer = shootSpeed;
                    Shoot();
                }
            }
        }
    }

    public void Shoot()
    {
        // Identity rotation is fine here, since the bullet aims and turns itself when it wakes.
        Instantiate(bullet, shootPoint.position, Quaternion.identity);
    }
}
