/*
 * Counts hits on a block: each hit plays the particles and the "break" sound, then destroys the
 * art once the count reaches hitsToBreak, or else shakes it and swaps in the cracked sprite.
 */
using UnityEngine;

public class BreakableBlock : MonoBehaviour
{
    public int hitsToBreak;
    private int timesHit;
    public ParticleSystem breakParticles;
    public GameObject art;
    public Animator anim;
    public Sprite crackedSprite;

    public void getHit()
    {
        timesHit++;
        breakParticles.Play();
        gameObject.PlayAudio("break");
        if (timesHit >= hitsToBreak)
        {
            Destroy(art);
        }
        else
        {
            anim.SetTrigger("shake");
            art.GetComponent<SpriteRenderer>().sprite = crackedSprite;
        }
    }
}
