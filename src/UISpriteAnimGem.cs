/*
 * Loops forever: waits delayTime, steps through frames 0 to lastIndex at 0.05 seconds each, then
 * waits again. With lastIndex 4 and delayTime 1, one cycle takes 2.25 seconds.
 */
using UnityEngine;
using System.Collections;

public class UISpriteAnimGem : UISpriteAnim {
    // UISpriteAnim을 상속받는 Gem Animation.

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
