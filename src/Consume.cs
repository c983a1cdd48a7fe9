/*
 * Base for consumable items held in hand: Hold and UnHold show or hide the object, and Use plays
 * its Use clip for subclasses to build on.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
[RequireComponent(typeof(AudioSource))]
public class Consume : MonoBehaviour
{
    public GameObject obj;
    public int amount;
    public Animation anim;

    public AudioClip useSound;
    public AudioSource audio;

    public virtual void Hold()
    {
        gameObject.SetActive (true);
    }

    public virtual void UnHold()
    {
        gameObject.SetActive (false);
    }

    public virtual void Use()
    {
        anim.Play ("Use");
    }
}
