/*
 * Fires once when a Player-tagged collider enters: CallEvent clears On and deactivates the object.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class EventTrigger : MonoBehaviour {
    public GameObject monster;
    public Transform point;
    public int amount;

    [HideInInspector]
    public bool On = true;

    private void CallEvent()
    {
        On = false;
        gameObject.SetActive(false);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!On) return;

        if(other.tag == "Player")
        {
            CallEvent();
        }
    }
}
