/*
 * Shows a reward amount with a type sprite: type 1 uses buyType_1, and every other value,
 * including 0, uses buyType_2.
 */
using UnityEngine;

public class RewardUI : MonoBehaviour {
    public UISprite spriteRewardType;
    public UILabel labelAmount;

    public void Initialize(byte rewardType, int amount)
    {
        if (rewardType == 1)
        {
            spriteRewardType.spriteName = "buyType_1";
        }
        else
        {
            spriteRewardType.spriteName = "buyType_2";
        }

        labelAmount.text = amount.ToString();
    }
}
