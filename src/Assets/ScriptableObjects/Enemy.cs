/*
 * Tracks an enemy's health, starting from maxHealth. Each Damage call plays the hit sound and
 * flashes the sprite for 0.15 seconds through a material float. Once health reaches zero or below,
 * it starts Die, which turns off physics, plays whichever of the death animation, particles and
 * sound are set, then destroys the object after deathLength.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public int maxHealth;
    public float deathLength;
    private float currHealth;
    private float flashTime = 0.15f;
    public Animator anim;
    public ParticleSystem bodyParticle;

    public string deathNoise;

    void Start()
    {
        currHealth = maxHealth;
    }

    public void Damage(float amount)
    {
        gameObject.PlayAudio("enemy hit");
        currHealth -= amount;
        StartCoroutine(Flash(flashTime));
        if (currHealth <= 0)
        {
            StartCoroutine(Die());
        }
    }

    public IEnumerator Flash(float duration)
    {
        GetComponent<SpriteRenderer>().material.SetFloat("FlashTime", 2);
        yield return new WaitForSeconds(duration);
        GetComponent<SpriteRenderer>().material.SetFloat("FlashTime", 0);
    }

    public IEnumerator Die()
    {
        gameObject.GetComponent<Rigidbody2D>().simulated = false;
        // For animated deaths
        if (anim != null)
        {
            anim.SetBool("death", true);
        }

        if (bodyParticle != null)
        {
            GetComponent<SpriteRenderer>().enabled = false;
            bodyParticle.Play();
        }

        if (deathNoise != null)
        {
            gameObject.PlayAudio(deathNoise);
        }
        // A realtime wait, so the delay before removal ignores Time.timeScale.
        yield return new WaitForSecondsRealtime(deathLength);
        Destroy(gameObject);
    }
}
