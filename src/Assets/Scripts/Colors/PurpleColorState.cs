/*
 * Purple player color with base damage and defense, a magenta tint, no cooldown and a placeholder
 * icon; all three ability methods are empty, so switching to it brings no ability effects.
 */
using UnityEngine;

public class PurpleColorState : ColorBaseState 
{ 
    public override void EnterState(Material playerMaterial)
    {
        damage = 1.0f;
        visualColor = Color.magenta;
        defense = 1f;
        primaryCooldown = 0f;
        primaryIcon = Resources.Load<Sprite>("nothing");
        primaryTimer = primaryCooldown;
        playerMaterial.SetColor("BaseColor", visualColor);
    }

    public override void UsePrimaryAbility(PlayerController playerScript)
    {
    }

    public override void UseSecondaryAbility(PlayerController playerScript)
    {
    }

    public override void StopSecondaryAbility(PlayerController playerScript)
    {

    }

}
