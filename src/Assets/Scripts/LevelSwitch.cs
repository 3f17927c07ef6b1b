/*
 * Animates a crank switch: triggerSwitch sets currGrowth to growthRate, and each frame
 * amountCranked gains currGrowth while currGrowth drops by decayRate, so the crank winds up,
 * slows, unwinds and resets to zero. While it turns, the sprite width swings between about 2 and
 * 14, and wind or jam sounds play. PlatformGate reads amountCranked to place its platform.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelSwitch : MonoBehaviour
{  
    
    private SpriteRenderer sR;
    private bool spinningInward = true;
    public float growthRate;
    public float decayRate;
    public float maxCrank;
    public float currGrowth;
    [HideInInspector]
    public float amountCranked;
    private float soundCounter;

    

    public void Start(){
        sR = gameObject.GetComponent<SpriteRenderer>();
    }
    public void Update() {

        // Once the cap is reached, a larger growth is cut to decayRate*100 and the jam sound
        // plays; e.g. decayRate 0.01 limits growth to 1 per frame.
        if (amountCranked >= maxCrank && currGrowth > decayRate*100){
            currGrowth = decayRate*100;
            gameObject.PlayAudio("crank_jam", transform);
        }

        amountCranked += currGrowth;

        if (amountCranked > 0f){
            currGrowth -= decayRate;

            if (spinningInward){
                sR.size = new Vector2(sR.size.x - Mathf.Abs(currGrowth), sR.size.y);
                if (sR.size.x < 2f){
                    spinningInward = false;
                }
            }else{
                sR.size = new Vector2(sR.size.x + Mathf.Abs(currGrowth), sR.size.y);
                if (sR.size.x > 14f){
                    spinningInward = true;
                }
            } 
        }else{
            // When unwound, the sprite widens back toward 14 and amountCranked is pinned at zero
            // so it never stays negative.
            if (sR.size.x < 14f){
                sR.size = new Vector2(sR.size.x + 0.2f, sR.size.y);
            }
            amountCranked = 0f;
        }
         soundCounter += Mathf.Abs(currGrowth);
            // Winding and unwinding use different sound intervals, one based on growthRate and the
            // other on the current speed.
            if (soundCounter >= 2f + growthRate*40 && amountCranked > 0f && currGrowth >= 0){
                soundCounter = 0;
                gameObject.PlayAudio("crank_wind", transform);
            }
            if (soundCounter >= 2f + Mathf.Abs(currGrowth)*60 && amountCranked > 0f  && currGrowth < 0){
                soundCounter = 0;
                gameObject.PlayAudio("crank_wind", transform);
            }
    }
    
    public void FixedUpdate(){

    }
    public void triggerSwitch() {
        currGrowth = growthRate;
    }
}
