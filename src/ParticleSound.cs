/*
 * Plays its clip once on the AudioSource at the saved SFX volume when the object starts.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class ParticleSound : MonoBehaviour {
    public AudioSource audio;
    public AudioClip sound;

    IEnumerator Start()
    {
        audio.PlayOneShot(sound, Singleton<DataManager>.Instance.gameOption.volumeSFX);
        yield return null;
    }
	
}
