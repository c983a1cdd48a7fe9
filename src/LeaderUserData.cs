/*

    public PlayMode 용.
    Leader Board Data 구성.

*/

using UnityEngine;

/// <summary>
/// Fills one leaderboard row. The four Initialize overloads differ in whether a ranking position is
/// shown and whether the gold and experience reward labels are filled. All of them set the rank
/// sprite, name, kills, deaths and a country flag sprite.
/// </summary>
public class LeaderUserData : MonoBehaviour {
    public UISprite ranking_spr;
    public UILabel ranking_label;
    public UISprite rank;
    public UILabel userName;
    public UILabel kill;
    public UILabel death;
    public UISprite country;
    public UILabel getGold;
    public UILabel getExp;

    public UISprite highlight;
    public Animation ani;

    public void Initialize(int ranking, string rank, string userName, string kill, string death, string country)
    {
        // Positions 1 to 3 show a crown sprite instead of a number, so ranking 2 gives
        // Crown_Silver. Any other value below 4, such as 0, leaves the bare prefix Crown_ as the
        // sprite name.
        if (ranking < 4)
        {
            string rankingSprite = "Crown_";

            switch (ranking)
            {
                case 1:
                    rankingSprite += "Gold";
                    break;
                case 2:
                    rankingSprite += "Silver";
                    break;
                case 3:
                    rankingSprite += "Bronze";
                    break;
            }
            ranking_spr.spriteName = rankingSprite;


            ranking_spr.gameObject.SetActive(true);
            ranking_label.gameObject.SetActive(false);
        }
        else
        {
            // Positions 4 and above show the number as text and hide the crown.
            ranking_label.text = ranking.ToString();

            ranking_spr.gameObject.SetActive(false);
            ranking_label.gameObject.SetActive(true);
        }

        this.rank.spriteName = rank;            // 계급 Sprite
        this.userName.text = userName;          // 유저 명
        this.kill.text = kill;                  // 킬 수
        this.death.text = death;                // 데스 수
        // The flag sprite name is the lowercased country string after countryflag_, so KR gives
        // countryflag_kr. A null country throws here.
        this.country.spriteName = "countryflag_" + country.ToLower(); // 국가 Sprite

        // 보상 관련 UI는 비활성화
        getGold.gameObject.SetActive(false);
        getExp.gameObject.SetActive(false);
    }


    /// <summary>
    /// Shows the ranking the same way as the first overload, but also fills and shows the gold and
    /// experience labels with the given texts.
    /// </summary>
    public void Initialize(int ranking, string rank, string userName, string kill, string death, string country, string getGold, string getExp)
    {
        if (ranking < 4)
        {
            string rankingSprite = "Crown_";

            switch (ranking)
            {
                case 1:
                    rankingSprite += "Gold";
                    break;
                case 2:
                    rankingSprite += "Silver";
                    break;
                case 3:
                    rankingSprite += "Bronze";
                    break;
            }
            ranking_spr.spriteName = rankingSprite;


            ranking_spr.gameObject.SetActive(true);
            ranking_label.gameObject.SetActive(false);
        }
        else
        {
            ranking_label.text = ranking.ToString();

            ranking_spr.gameObject.SetActive(false);
            ranking_label.gameObject.SetActive(true);
        }
        this.rank.spriteName = rank;            // 계급 Sprite
        this.userName.text = userName;          // 유저 명
        this.kill.text = kill;                  // 킬 수
        this.death.text = death;                // 데스 수
        this.getGold.text = getGold;            // 보상(골드)
        this.getExp.text = getExp;              // 보상(경험치)
        this.country.spriteName = "countryflag_" + country.ToLower(); // 국가 Sprite

        // 보상 관련 UI는 활성화
        this.getGold.gameObject.SetActive(true);
        this.getExp.gameObject.SetActive(true);
    }

    /// <summary>
    /// The unranked overloads hide both ranking widgets and null-check them first, so a row without
    /// a ranking sprite or label still works here. The ranked overloads need both widgets.
    /// </summary>
    public void Initialize(string rank, string userName, string kill, string death, string country)
    {
        if (ranking_spr != null)
        {
            ranking_spr.gameObject.SetActive(false);
        }

        if (ranking_label != null)
        {
            ranking_label.gameObject.SetActive(false);
        }

        this.rank.spriteName = rank;            // 계급 Sprite
        this.userName.text = userName;          // 유저 명
        this.kill.text = kill;                  // 킬 수
        this.death.text = death;                // 데스 수
        this.country.spriteName = "countryflag_" + country.ToLower(); // 국가 Sprite

        // 보상 관련 UI는 비활성화
        getGold.gameObject.SetActive(false);
        getExp.gameObject.SetActive(false);
    }


    /// <summary>
    /// Unranked row that shows the gold and experience rewards.
    /// </summary>
    public void Initialize(string rank, string userName, string kill, string death, string country, string getGold, string getExp)
    {
        if (ranking_spr != null)
        {
            ranking_spr.gameObject.SetActive(false);
        }

        if (ranking_label != null)
        {
            ranking_label.gameObject.SetActive(false);
        }

        this.rank.spriteName = rank;            // 계급 Sprite
        this.userName.text = userName;          // 유저 명
        this.kill.text = kill;                  // 킬 수
        this.death.text = death;                // 데스 수
        this.country.spriteName = "countryflag_" + country.ToLower(); // 국가 Sprite
        this.getGold.text = getGold;            // 보상(골드)
        this.getExp.text = getExp;              // 보상(경험치)

        // 보상 관련 UI는 활성화
        this.getGold.gameObject.SetActive(true);
        this.getExp.gameObject.SetActive(true);
    }

    public void StartUIAnimation()
    {
        // Plays the clip named LeaderBoardBonus on the assigned Animation component.
        ani.Play("LeaderBoardBonus");
    }
}
