/*
 * Shows an air meter on a slider whose range SetMaxAir sets, and hides or shows the whole meter
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class AirUI : MonoBehaviour
{
    public Slider slider;
    public void SetMaxAir(float air){
        slider.maxValue = air;
        slider.value = air;
    }

    public void SetAir(float air){
        slider.value = air;
    }

    public void Hide() {
        gameObject.SetActive(false);
    }

    public void Show() {
        gameObject.SetActive(true);
    }
}
