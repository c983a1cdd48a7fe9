/*
 * Same loop at 0.05 seconds per frame: with lastIndex 9 and delayTime 0.5, one cycle takes 0.5 +
 * 0.5 + 0.5 = 1.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class UiSpriteAnimMoney : UISpriteAnim {
    // UISpriteAnim을 상속받는 Money Animation.
    protected override IEnumerator PlayAnimation()
    {
        while (true)
        {
            yield return new WaitForSeconds(delayTime);
            for (int i = 0; i <= lastIndex; ++i)
            {
                sprite.spriteName = spriteName + i.ToString();
                yield return new WaitForSeconds(0.05f);
            }

            yield return new WaitForSeconds(delayTime);
        }
    }
}
