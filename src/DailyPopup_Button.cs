/*
 * One day slot on the daily reward board; on Start it fills its icon, quantity label and day label
 * from the table row named by day, and keeps the reward type and amount that DailyPopup.Close
 * grants.
 */
using UnityEngine;

public class DailyPopup_Button : MonoBehaviour {
    public string day;
    public string strType;//1=gold, 2=bomb, 3=medical kit, 4=uplv scroll, 5=blessed scroll, 6=gem
    public int nQuantity;
    public UISprite icon;
    public UILabel dayText;
    public UILabel item_name;
    public Animation check_ani;

    void Start()
    {
        // day is assigned by DailyPopup.OnEnable before it activates this button, so it is set by
        // the time Start runs.
        DAILY_CDN_Element element = DAILY_CDN.Instance.getElement(day);
        icon.spriteName = element.strIcon;
        icon.MakePixelPerfect();
        item_name.text = string.Empty;
        strType = element.strType;
        // int.Parse throws if the row's quantity is not a whole number.
        nQuantity = int.Parse(element.strQuantity);
        item_name.text += " x" + element.strQuantity;
        dayText.text = day + " Day";
        Debug.Log("check_ani off day="+day);
    }

    void Update()
    {

    }
}
