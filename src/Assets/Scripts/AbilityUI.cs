/*
 * Shows one ability's cooldown on a slider along with its icon; SetCooldown sets the full range,
 * then UpdateCooldown moves the value within it.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbilityUI : MonoBehaviour
{
    public Slider slider;
    public Image currentIcon;

    public void SetCooldown(float val){
        slider.maxValue = val;
        slider.value = val;
    }

    public void UpdateCooldown(float val){
        slider.value = val;
    }

    public void SetIcon(Sprite icon, Color color) {
        currentIcon.sprite = icon;
        currentIcon.color = color;
    }

}
