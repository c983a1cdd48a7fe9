/*
 * Counts down a timed inventory event and shows the time left as hours:minutes. After Initialize
 * sets the deadline, each frame recomputes the remaining seconds. Once hours and minutes both
 * reach zero, the event item is cleared, the main manager refreshes the inventory and the data is
 * saved.
 */
using UnityEngine;

public class LimitTime : MonoBehaviour {
    public UILabel m_lable;
	
    private float m_targetTime = 0.0f;
    private bool bInit = false;
    private InvenEvent m_eventItem;
    private MainManager m_mainManager;

    public void Initialize(float limit_seconds, InvenEvent eventItem, MainManager manager)
    {
        m_targetTime = Time.time + limit_seconds;
        m_eventItem = eventItem;
        m_mainManager = manager;
        bInit = true;
    }

    void Update()
    {
        if (!bInit) return;

        float restSec = m_targetTime - Time.time;

        int hour = (int)(restSec / 60 / 60);
        int min = ((int)(restSec / 60) % 60);

        // Expiry is judged at minute precision: 3725 seconds shows 01:02, but 59 seconds gives 0
        // and 0 and already counts as expired.
        if (hour <= 0 && min <= 0)
        {
            m_eventItem.buyDate = 0;
            m_eventItem.isHave = false;
            m_mainManager.UpdateInvenEvent();
            Singleton<DataManager>.Instance.SaveData();
        }
        else
        {
            m_lable.text = string.Format("{0:00}:{1:00}", hour, min);
        }
    }
}
