using UnityEngine;
using System.Collections;

/// <summary>
/// Hit flash of a monster: its renderers turn red for a moment when it takes damage.
/// The monster runs TurnOn as its own coroutine.
/// </summary>
public class HitInteraction : MonoBehaviour
{
	const float FlashTime = 0.1f;

	public IEnumerator TurnOn()
	{
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		Color[] colors = new Color[renderers.Length];
		for (int i = 0; i < renderers.Length; i++)
		{
			colors[i] = renderers[i].material.color;
			renderers[i].material.color = Color.red;
		}

		yield return new WaitForSeconds(FlashTime);

		for (int i = 0; i < renderers.Length; i++)
		{
			if (renderers[i] != null)
			{
				renderers[i].material.color = colors[i];
			}
		}
	}
}
