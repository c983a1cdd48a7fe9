/*
 * Scales screen height to a 1136-wide reference layout and subtracts offset: on a 1920x1080
 * screen, 1136/1920*1080 - 64 = 575.
 */
using UnityEngine;

public class SimpleHeightFixer : MonoBehaviour
{
    private Vector2 defaultScreenSize = new Vector2(1136f, 639f);
    public float offset = 64f; // 상단 컨트롤 부 높이
    protected float GetHeight()
    {
        Vector2 current = new Vector2(Screen.width, Screen.height);
        float height = (defaultScreenSize.x / current.x) * current.y - offset;
        return height;
    }
}
