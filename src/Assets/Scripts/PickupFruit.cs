/*
 * Fruit pickup: collect removes the fruit model once and bursts pickupCount particles; after
 * hangTime seconds, LateUpdate pulls the particles toward the player each frame by rewriting their
 * positions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class pickup : MonoBehaviour
{
    public int pickupCount;
    public ParticleSystem pickups;
    public int hangTime;
    public GameObject fruit;

    private Transform playerTrans;
    private ParticleSystem.Particle[] particles;
    private bool canMove;
    private bool collected;
    // Start is called before the first frame update
    public void Start()
    {
        canMove = false;
        playerTrans= FindObjectOfType<PlayerController>().GetComponent<Transform>();
        
        var emission = pickups.emission;
        
        // The burst emits pickupCount particles at time zero, and the buffer is sized to match the
        // burst.
        emission.SetBurst(0, new ParticleSystem.Burst(0f, pickupCount));
        particles = new ParticleSystem.Particle[pickupCount];
    }

    public void collect(){
        // The collected flag makes repeat calls do nothing after the first.
        if (!collected) {
            pickups.Play();
            Destroy(fruit);
            StartCoroutine(absorb());
            collected = true;
        }
    }

    public IEnumerator absorb() {
        yield return new WaitForSeconds(hangTime);
        canMove = true;
    }

    public void LateUpdate() {
        if (canMove) {
            int particleCount = pickups.GetParticles(particles);

            for (int i = 0; i < particleCount; i++) {
                ParticleSystem.Particle p = particles[i];
                // Only particles with under 16 seconds of life left are pulled.
                if (p.remainingLifetime < 16f) {
                    Vector2 pPos = pickups.transform.TransformPoint(p.position);
                    Vector2 bPos = playerTrans.position;
                    // Places each particle a shrinking fraction of its gap from the player: with
                    // startLifetime 4 and 1.1 left it sits 0.9*4/4 = 0.9 of the gap away, and at 0
                    // left 0.9*2.9/4 ≈ 0.65, so particles close in as they age.
                    Vector2 curV = (bPos - pPos) * 0.9f * (p.remainingLifetime+2.9f) / p.startLifetime;
                    p.position = pickups.transform.InverseTransformPoint(bPos - curV);
                }
                particles[i] = p;
            }
            pickups.SetParticles(particles, particleCount);
        }
    }
}
