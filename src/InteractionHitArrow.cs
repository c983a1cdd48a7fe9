using UnityEngine;

/// <summary>
/// On the player: when hit, shows the HUD arrow turned toward the attacker for a moment.
/// </summary>
public class InteractionHitArrow : MonoBehaviour
{
	const float ShowTime = 1.0f;

	[SerializeField] Transform arrow;

	/// <summary>
	/// Points the arrow from the player's view toward target: up is ahead, right is to the right.
	/// A hit with no known attacker shows nothing.
	/// </summary>
	public void ShowHitArrow(Transform player, Transform target)
	{
		if (target == null)
		{
			return;
		}

		Vector3 dir = player.InverseTransformDirection(target.position - player.position);
		float angle = Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg;
		arrow.localEulerAngles = new Vector3(0, 0, -angle);
		arrow.gameObject.SetActive(true);

		CancelInvoke("Hide");
		Invoke("Hide", ShowTime);
	}

	void Hide()
	{
		arrow.gameObject.SetActive(false);
	}
}
