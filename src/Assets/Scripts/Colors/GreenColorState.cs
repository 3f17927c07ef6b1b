/*
 * Green player color with lower damage, a 30-second self-heal on the primary, and a grappling whip
 * on the secondary that anchors a joint where a ray hits and swaps in heavier, faster movement
 * tuning until StopSecondaryAbility restores it.
 */
using UnityEngine;

public class GreenColorState : ColorBaseState 
{ 
    public override void EnterState(Material playerMaterial)
    {
        damage = 0.8f;
        visualColor = Color.green;
        defense = 1f;
        primaryCooldown = 30f;
        primaryIcon = Resources.Load<Sprite>("GreenPrimaryIcon");
        // The timer starts at the full cooldown, so the heal is not available for 30 seconds after
        // switching to green.
        primaryTimer = primaryCooldown;
        playerMaterial.SetColor("BaseColor", visualColor);
    }

    public override void UsePrimaryAbility(PlayerController playerScript)
    {
        if (primaryTimer <= 0) {
            primaryTimer = primaryCooldown;
            playerScript.playerData.currHealth += 2;
            // Clamp so a heal near full health stops at maxHealth, e.g. 9 of 10 plus 2 gives 10.
            if (playerScript.playerData.currHealth > playerScript.playerData.maxHealth) {
                playerScript.playerData.currHealth = playerScript.playerData.maxHealth;
            }
            playerScript.playerData.healthbar.SetHealth(playerScript.playerData.currHealth);
        }
    }

    public override void UseSecondaryAbility(PlayerController playerScript)
    {
        // Whip
        RaycastHit2D hit = Physics2D.Raycast(playerScript.transform.position, playerScript.whipCastEnd.position - playerScript.transform.position, Vector2.Distance(playerScript.transform.position, playerScript.whipCastEnd.position), playerScript.whipLayer);
        if (hit) {
            GameObject.FindGameObjectWithTag("AudioM").GetComponent<AudioManager>().Play("whip");
            playerScript.gravityPower = 15f;
            playerScript.speed = 23f;
            playerScript.acceleration = 8f;
            playerScript.decceleration = 7f;
            playerScript.rb.mass = 10f;
            playerScript.whipJoint.connectedAnchor = hit.point;
            playerScript.whipPoint.position = hit.point;
            playerScript.UpdateWhipPoint();
            playerScript.lineRenderer.enabled = true;

            // The anchor and whip point are placed before the joint is enabled, so the joint
            // attaches at the hit point.
            playerScript.whipJoint.enabled = true;
        }

    }

    public override void StopSecondaryAbility(PlayerController playerScript)
    {
        playerScript.gravityPower = 4f;
        playerScript.acceleration = 9f;
        playerScript.decceleration = 5f;
        playerScript.rb.mass = 1f;

        playerScript.lineRenderer.enabled = false;
        playerScript.whipJoint.enabled = false;
    }
}
