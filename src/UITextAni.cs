using UnityEngine;

/// <summary>
/// Reward figure on a UILabel: shows the amount and counts its bonus up beside it, "1200 (+300)".
/// It plays once the label is active, after whatever text was put on it since Set.
/// </summary>
public class UITextAni : MonoBehaviour
{
	const float Duration = 1.0f;

	private int amount;
	private int bonus;
	private float startTime = -1.0f;
	private bool playing;

	public void Set(int amount, int bonus)
	{
		this.amount = amount;
		this.bonus = bonus;
		startTime = -1.0f;
		playing = true;
	}

	void Update()
	{
		if (!playing)
		{
			return;
		}
		if (startTime < 0)
		{
			startTime = Time.unscaledTime;
		}
		float t = Mathf.Clamp01((Time.unscaledTime - startTime) / Duration);

		UILabel label = GetComponent<UILabel>();
		label.text = bonus > 0 ? amount + " (+" + Mathf.RoundToInt(bonus * t) + ")" : amount.ToString();

		playing = t < 1.0f;
	}
}
