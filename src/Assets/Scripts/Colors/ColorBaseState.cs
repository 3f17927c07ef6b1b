/*
 * Abstract base for the player's color modes: each subclass sets its stats, cooldown, icon and
 * tint in EnterState, and each UpdateState call subtracts the frame time from primaryTimer, so
 * abilities gated on the timer fire once it reaches zero.
 */
using UnityEngine;

public abstract class ColorBaseState {
    protected Color visualColor;

    protected float damage;
    protected float defense;
    protected float primaryCooldown;
    protected float primaryTimer;
    protected Sprite primaryIcon;

    public abstract void EnterState(Material playerMaterial);

    public abstract void UsePrimaryAbility(PlayerController playerScript);

    public abstract void UseSecondaryAbility(PlayerController playerScript);

    public abstract void StopSecondaryAbility(PlayerController playerScript);

    public void UpdateState() {
        // The timer is not clamped and keeps going negative while idle, which is why the checks
        // use <= 0.
        primaryTimer -= Time.deltaTime;
    }

    public Color GetColor() {return visualColor;}
    public float GetDamage() {return damage;}
    public float GetDefense() {return defense;}
    public float GetPrimaryCooldown() {return primaryCooldown;}
    public float GetPrimaryTimer() {return primaryTimer;}
    public Sprite GetPrimaryIcon() {return primaryIcon;}
}
