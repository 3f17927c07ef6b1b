using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/*
 * Hold the player's data. Effectively manages changing between the player states.
 * 
 */

public class PlayerData : MonoBehaviour
{
    // Use to begin the variables on the inspector
    [Space(10)]
    [Header("Player Data")]
    // Use to store the max health
    public int maxHealth;

    // Use to store the current health
    [HideInInspector]
    public float currHealth;

    // Use to store the air capacity of the player when diving
    public int maxOxygen;

    // Use to store the oxygen
    [HideInInspector]
    public float currOxygen;

    // Use for the states of the player that changes color/power
    [Space(10)]
    [Header("Color Data")]
    public List<ColorBaseState> colorStates = new List<ColorBaseState>(1);

    // Use to store the current state so that we can update the player with the ability functions
    [HideInInspector]
    public ColorBaseState currentState;

    // Use for the image component so that we can have our visual of the current state
    [SerializeField]
    private UnityEngine.UI.Image UIfill;

    // Use to begin UI section on inspector
    [Space(10)]
    [Header("UI")]
    // Use to have a reference to the healthbar component for changes
    public UIhealth healthbar;

    // Use to have a reference to the ability component for changes
    public AbilityUI primaryAbilityUI;

    // Use to have a reference to the air component for changes
    public AirUI oxygenUI;

    // Use to have a reference to the pick counter text
    [SerializeField]
    private TextMeshProUGUI pickupCounter;

    // Use to get the particle collision events
    List<ParticleCollisionEvent> collisions = new List<ParticleCollisionEvent>();
    /// <summary>
    /// Only ever increases here.
    /// </summary>
    private int pickupsCollected;

    // Use to set up the color states and the player's stats
    public void Start()
    {
        // Appended after any entries already in the list. This order is the cycle order of the
        // state switch inputs.
        colorStates.Add(new GreenColorState());
        colorStates.Add(new BlueColorState());
        colorStates.Add(new PurpleColorState());
        colorStates.Add(new RedColorState());
        colorStates.Add(new YellowColorState());

        // Health and oxygen start full, and the UI maximums are set to match.
        currHealth = maxHealth;
        healthbar.SetMaxHealth(maxHealth);

        currOxygen = maxOxygen;
        oxygenUI.SetMaxAir(maxOxygen);
    }

    public void Update()
    {
    }

    // Use to control collect count
    private void OnParticleCollision(GameObject other)
    {
        // Update curr with the amount of collisions
        pickupsCollected += other.GetComponent<ParticleSystem>().GetCollisionEvents(gameObject, collisions);

        // Update the text
        pickupCounter.SetText(pickupsCollected.ToString());
        // Needs an object tagged AudioM with an AudioManager. The search runs on every particle
        // collision.
        GameObject.FindGameObjectWithTag("AudioM").GetComponent<AudioManager>().Play("green_pickup");
    }

    // Use to update the color of the attack visual and the particle visual
    public void updateColor(PlayerController cont, int state)
    {
        // Update the player state to new state from the index
        currentState = colorStates[state];
        // EnterState gets the player's material from PlayerController.Start.
        currentState.EnterState(cont.playerShader);

        // Update the color of the image
        UIfill.color = colorStates[state].GetColor();

        // Update the particles
        cont.runMa.startColor = colorStates[state].GetColor();
        cont.lanMa.startColor = colorStates[state].GetColor();
        cont.damMa.startColor = colorStates[state].GetColor();

        // Update the cooldown and texture to match the new state
        primaryAbilityUI.SetCooldown(colorStates[state].GetPrimaryCooldown());
        primaryAbilityUI.SetIcon(colorStates[state].GetPrimaryIcon(), colorStates[state].GetColor());
    }

    // Use to control regain of air
    public void Breath()
    {
        if (currOxygen < maxOxygen)
        {
            // Refills 0.05 per call. Breath runs each physics step on land, so at the default 0.02
            // s step that is 2.5 per second. It can end up to 0.05 above maxOxygen.
            currOxygen += 0.05f;
            oxygenUI.SetAir(currOxygen);
        }
        else
        {
            // Hide air ui
            oxygenUI.Hide();
        }

    }

    // Use to control loss of air
    public void Drown(PlayerController cont)
    {
        // Check for air capacity, the blue element does not lose air
        if (currOxygen > 0 && currentState.GetColor() != Color.blue)
        {
            // Drains 0.004 per physics step, which is 0.2 per second at 0.02 s, 12.5 times slower
            // than the refill. The blue state neither loses air nor drowns.
            oxygenUI.Show();
            currOxygen -= 0.004f;
            oxygenUI.SetAir(currOxygen);
        }
        // If capacity is 0 then the player will drown in water instead of breathing in
        else
        {
            // Drown if not blue element and not under immunity
            if (cont.Iframes < 0 && currentState.GetColor() != Color.blue)
            {
                //Flash
                StartCoroutine(cont.TakeDamage(1f));
                // Take Damage
                cont.Iframes = cont.immunityTime;
            }
        }
    }

    // Use to update the player health
    public void UpdateHealth(float amount)
    {
        // Subtract the given value to the health value
        currHealth -= (amount / currentState.GetDefense());
        // Update the slider with new value
        healthbar.SetHealth(currHealth);

    }

}
