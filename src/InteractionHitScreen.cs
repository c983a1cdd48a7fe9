using UnityEngine;

/// <summary>
/// On the player: flashes the red hit overlay over the screen for a moment.
/// </summary>
public class InteractionHitScreen : MonoBehaviour
{
	const float ShowTime = 0.3f;

	[SerializeField] GameObject screen;

	public void ShowHitScreen()
	{
		screen.SetActive(true);

		CancelInvoke("Hide");
		Invoke("Hide", ShowTime);
	}

	void Hide()
	{
		screen.SetActive(false);
	}
}
