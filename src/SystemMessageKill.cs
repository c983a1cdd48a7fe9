/*
 * Kill-feed message that names the killer and the victim in their team colors, with the weapon's
 * Mark_ sprite between them. Start begins the timed removal. The first Update sets the weapon
 * sprite's right anchor and resizes it, and later frames skip that.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class SystemMessageKill : SystemMessage {
    public UILabel from;
    public UILabel to;
    public UISprite weapon;

    public Color[] teamNameColor = new Color[3];

    StringBuilder sb = new StringBuilder();
    // Stack 구조에서 해당 obj의 uipanel이 파괴될 경우( 새로운 위로 생성되는 메시지와 지속시간이 같기 때문 )
    // 그리드 테이블에서의 널널한 조정 방법으로는 cameraRayCast 오류 발생.

    bool isUpdate;
	void Start () {
        StartCoroutine("AutoRemove");
	}

    void Update()
    {
        if (isUpdate)
        {
            return;
        }

        isUpdate = true;
        weapon.rightAnchor.absolute = -12;
        weapon.MakePixelPerfect();
    }

    public void Initialize(PhotonPlayer from, PhotonPlayer to, string weapon)
    {
        this.from.text = from.name;
        sb.Append("Mark_");
        sb.Append(weapon);
        this.weapon.spriteName = sb.ToString();
        // Clearing the builder lets the same instance build the next sprite name.
        sb.Length = 0;
        this.to.text = to.name;
        this.from.color = GetTeamColorName(from.GetTeam());
        this.to.color = GetTeamColorName(to.GetTeam());
    }

    /// <summary>
    /// Maps none, red and blue to teamNameColor indices 0, 1 and 2; any other team value also falls
    /// back to index 0.
    /// </summary>
    Color GetTeamColorName(PunTeams.Team team)
    {
        int temp = 0;
        
        if (team == PunTeams.Team.none)
        {
            temp = 0;
        }
        else if (team == PunTeams.Team.red)
        {
            temp = 1;
        }
        else if (team == PunTeams.Team.blue)
        {
            temp = 2;
        }
        return teamNameColor[temp];
    }

    public override IEnumerator  AutoRemove()
    {
 	    return base.AutoRemove();
    }

    public override void Remove()
    {
        base.Remove();
    }
}
