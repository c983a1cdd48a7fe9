/*
 * Sets up a stage's mission when the object wakes: the mission type is read from the table row of
 * the currently selected stage, then the matching mission entry and the mission panel are switched
 * on. Awake overwrites the inspector value, so Start's error appears only when the table row
 * itself maps to Empty.
 */
using UnityEngine;

public class GameMission : MonoBehaviour
{
    public MissionType missionType = MissionType.Empty;
    public int enemyLength = 0;

    void Awake()
    {
        // Initialize must run first, because InitMissionTypeUI picks the panel entry from
        // missionType.
        Initialize();
        InitMissionTypeUI();
    }

    void Start()
    {
        if (missionType == MissionType.Empty)
        {
            Debug.LogError("미션타입이 설정되지 않았습니다.");
        }
    }

    void Update()
    {
        CheckMissions();
    }
    
    void Initialize()
    {
        SelectStage selectStage = Singleton<DataManager>.Instance.selectStage;
        DefineStage defineStage = Singleton<DBTableManager>.Instance.defineStage[selectStage.stageIdx];

        missionType = (MissionType)defineStage.missionType;
    }

    void CheckTime()
    {

    }

    void CheckLive()
    {
    }
    
    void InitMissionTypeUI()
    {
        switch (missionType)
        {
            case MissionType.Attack:
                Singleton<GameManager>.Instance.panelMissionType.missionType1.SetActive(true);
                break;
            case MissionType.Defense:
                Singleton<GameManager>.Instance.panelMissionType.missionType2.SetActive(true);
                break;
            case MissionType.Rescue:
                Singleton<GameManager>.Instance.panelMissionType.missionType3.SetActive(true);
                break;
        }

        // The panel is shown for any type; for Empty or an unlisted value no entry inside it is
        // switched on.
        Singleton<GameManager>.Instance.panelMissionType.panel.SetActive(true);
    }

    void CheckMissions()
    {
        switch (missionType)
        {
            case MissionType.Attack:
                break;
            case MissionType.Defense:
                break;
            case MissionType.Rescue:
                break;
        }
    }
}
