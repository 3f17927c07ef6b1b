/*
 * Forwards each Activate call to a UnityEvent that is wired up in the Inspector.
 */
using UnityEngine;
using UnityEngine.Events;

public class Interactable : MonoBehaviour {
    [SerializeField] private UnityEvent _Activate;

    public void Activate() {
        _Activate.Invoke();
    }
}
