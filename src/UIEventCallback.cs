/*
 * Runs every EventDelegate in the list when OnUIEventCallback is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIEventCallback : MonoBehaviour {

    public List<EventDelegate> eventDelegate = new List<EventDelegate>();

    public void OnUIEventCallback()
    {
        EventDelegate.Execute(eventDelegate);
    }
}
