using UnityEngine;
using System.Collections;

/// <summary>
/// Background music: one AudioSource that plays the tutorial, main menu, in-game and multiplayer tracks.
/// </summary>
public class BGMManager : Singleton<BGMManager>
{
	public AudioClip BGM_Tutorial;
	public AudioClip BGM_GameMain;
	public AudioClip[] BGM_InGame;
	public AudioClip[] BGM_Multi;
	public float fadeTime = 1.0f;

	AudioSource source;

	AudioSource Source
	{
		get
		{
			if (source == null)
			{
				source = GetComponent<AudioSource>() ?? gameObject.AddComponent<AudioSource>();
				source.loop = true;
			}
			return source;
		}
	}

	public void Play(AudioClip clip)
	{
		Source.clip = clip;
		Source.Play();
	}

	public void FadeIn()
	{
		StopAllCoroutines();
		StartCoroutine(Fade(0f, Singleton<DataManager>.Instance.gameOption.volumeBGM));
	}

	/// <summary>
	/// Sets the playing track's volume at once (the BGM slider in Options).
	/// </summary>
	public void SetVolume(float volume)
	{
		Source.volume = volume;
	}

	/// <summary>
	/// Fades the playing track (from, or whatever plays when null) out and the next one in.
	/// </summary>
	public void CrossInOut(AudioClip from, AudioClip to)
	{
		if (from != null && Source.clip != from)
		{
			return;
		}
		StopAllCoroutines();
		StartCoroutine(Cross(to));
	}

	IEnumerator Cross(AudioClip to)
	{
		yield return StartCoroutine(Fade(Source.volume, 0f));
		Play(to);
		yield return StartCoroutine(Fade(0f, Singleton<DataManager>.Instance.gameOption.volumeBGM));
	}

	IEnumerator Fade(float from, float to)
	{
		for (float t = 0f; t < fadeTime; t += Time.deltaTime)
		{
			Source.volume = Mathf.Lerp(from, to, t / fadeTime);
			yield return null;
		}
		Source.volume = to;
	}
}
