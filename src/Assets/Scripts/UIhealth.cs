using UnityEngine;
using UnityEngine.UI;

// Use to store and control a slider
public class UIhealth : MonoBehaviour
{
    // Use to save a reference to a UI component
    public Slider slider;

    // Use to set the max and current health
    public void SetMaxHealth(float health)
    {
        // maxValue is set before value so the new health is not clamped to the old maximum.
        slider.maxValue = health;
        slider.value = health;
    }

    // Use to set the current health
    public void SetHealth(float health)
    {
        slider.value = health;
    }
}
