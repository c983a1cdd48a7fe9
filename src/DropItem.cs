using UnityEngine;

/// <summary>
/// An item a monster drops (Define_DropRate's objName: Money, Gem, Bullet, Heart, Upgrade Scroll).
/// The player takes it by walking into it: gold, gems and scrolls go to the stage's record, which
/// the result pays out; bullets go to the gun and hearts heal at once.
/// </summary>
public class DropItem : MonoBehaviour
{
	private int value;

	public void SetValue(int value)
	{
		this.value = value;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag != "Player")
		{
			return;
		}

		GameManager gameManager = GameManager.Instance;
		GameManager.PlayDataRecord record = gameManager.playDataRecord;

		switch (name.Replace("(Clone)", string.Empty))
		{
		case "Money":
			record.gold += value;
			gameManager.UpdateGetGoldInfo();
			break;
		case "Gem":
			record.gem += value;
			break;
		case "Bullet":
			// The gun in hand, or the primary (else the secondary) while melee is out.
			FPSController controller = gameManager.controller;
			Weapon gun = controller.handType == FPSController.HandType.Secondary ? controller.Weapons[1] : controller.Weapons[0];
			if (gun == null)
			{
				gun = controller.Weapons[1];
			}
			if (gun != null)
			{
				gun.bulletLeft += value;
			}
			record.getBulletCnt++;
			gameManager.UpdateBulletInfo();
			break;
		case "Heart":
			gameManager.player.GetComponent<OnHealth>().Healing(value);
			record.getHeartCnt++;
			gameManager.UpdateHealthInfo();
			break;
		case "Upgrade Scroll":
			record.upgradeScroll += value;
			break;
		}

		Destroy(gameObject);
	}
}
