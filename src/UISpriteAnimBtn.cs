/*
 * Loops forever: waits delayTime, shows spriteName plus 0 through lastIndex at 0.0375 seconds per
 * frame, then waits delayTime again. With lastIndex 7, the frames take 0.3 seconds.
 */
using UnityEngine;
using System.Collections;

public class UISpriteAnimBtn : UISpriteAnim {
    protected override IEnumerator PlayAnimation()
    {
        while (true)
        {
            yield return new WaitForSeconds(delayTime);
            for (int i = 0; i <= lastIndex; ++i)
            {
                sprite.spriteName = spriteName + i.ToString();
                yield return new WaitForSeconds(0.0375f);
            }

            yield return new WaitForSeconds(delayTime);
        }
    }
}
