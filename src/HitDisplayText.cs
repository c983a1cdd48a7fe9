using UnityEngine;

/// <summary>
/// Damage number over a monster: ShowDamage puts the amount on this object's TextMesh, which is
/// cleared again after a moment (nothing while the option showDamage is off).
/// </summary>
public class HitDisplayText : MonoBehaviour
{
	const float ShowTime = 0.5f;

	private TextMesh textMesh;

	public void ShowDamage(float damage)
	{
		if (!Singleton<DataManager>.Instance.gameOption.showDamage)
		{
			return;
		}
		if (textMesh == null)
		{
			textMesh = GetComponent<TextMesh>();
			if (textMesh == null)
			{
				textMesh = gameObject.AddComponent<TextMesh>();
			}
		}
		textMesh.text = damage.ToString("F0");

		CancelInvoke("Clear");
		Invoke("Clear", ShowTime);
	}

	void Clear()
	{
		textMesh.text = string.Empty;
	}
}
