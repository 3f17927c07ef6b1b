/*
 * Uses the same range-gated countdown as the shooter, keeping its value out of range. Each time it
 * elapses, it raises the animator's spawn flag, then after 0.4 seconds creates the enemy at
 * position and lowers the flag.
 */
using System.Collections;
using UnityEngine;

public class spawn : MonoBehaviour
{
    public GameObject enemy;
    public float spawnSpeed;
    public Transform position;
    public float spawnRange;
    public Animator anim; 
    private float spawnTimer;
    private GameObject target;

    void Awake()
    {
        target = GameObject.FindGameObjectWithTag("Player");
        spawnTimer = spawnSpeed;
    }

    void Update()
    {
        if (target.activeSelf)
        {
            if (Vector2.Distance(transform.position, target.transform.position) < spawnRange)
            {
                spawnTimer -= Time.deltaTime;
                if (spawnTimer <= 0)
                {
                    // The timer restarts at once, so with spawnSpeed under 0.4 the coroutines
                    // overlap and one may lower the flag while another spawn is still pending.
                    spawnTimer = spawnSpeed;
                    anim.SetBool("spawn", true);
                    StartCoroutine(Spawn());
                }
            }
        }
    }

    public IEnumerator Spawn()
    {
        yield return new WaitForSeconds(0.4f);
        Instantiate(enemy, position.position, Quaternion.identity);
        
        anim.SetBool("spawn", false);
    }
}
