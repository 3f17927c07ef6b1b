/*
 * Pause menu that hides itself on Awake; each Pause input callback toggles it, freezing time with
 * timeScale 0 and restoring 1 on resume.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class Pausescreen : MonoBehaviour
{
    private bool active;
    public void Awake()
    {
        gameObject.SetActive(false);
    }
    public void Pause(InputAction.CallbackContext context) {
        if (!active) {
            gameObject.SetActive(true);
            active = true;
            Time.timeScale = 0f;
        }else if (active) {
            gameObject.SetActive(false);
            active = false;
            Time.timeScale = 1f;
        }
    }
}
