/*
 * Yellow player color with base stats, no cooldown and a placeholder icon; the primary resets its
 * timer and logs a message, while the secondary and stop methods do nothing.
 */
using UnityEngine;

public class YellowColorState : ColorBaseState 
{ 
    public override void EnterState(Material playerMaterial)
    {
        damage = 1.0f;
        visualColor = Color.yellow;
        defense = 1f;
        primaryCooldown = 0f;
        primaryIcon = Resources.Load<Sprite>("nothing");
        primaryTimer = primaryCooldown;
        playerMaterial.SetColor("BaseColor", visualColor);
    }

    public override void UsePrimaryAbility(PlayerController playerScript)
    {
        // With a zero cooldown this check passes on every call, so the message logs each time.
        if (primaryTimer <= 0) {
            primaryTimer = primaryCooldown;

            Debug.Log("Yellow power!");
        }
    }

    public override void UseSecondaryAbility(PlayerController playerScript)
    {

    }

    public override void StopSecondaryAbility(PlayerController playerScript)
    {

    }
}
