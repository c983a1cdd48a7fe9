/*
 * Adds a name tag for a remote teammate under the HUD root. The tag follows target and shows the
 * owner's rank and name. Initialize exits early when there is no HUD root, a tag already exists,
 * the view is local, the local player has no team, or the teams differ.
 */
using UnityEngine;

public class MultiPlayUserInfo : Photon.MonoBehaviour
{
    public GameObject prefab;
    public Transform target;

    HUDPlayerName mPlayerName;

    public void Initialize()
    {
        if (HUDRootPlayerName.go == null)
        {
            return;
        }

        if (mPlayerName != null)
        {
            return;
        }

        if (photonView.isMine)
        {
            return;
        }

        PunTeams.Team masterTeam = PhotonNetwork.player.GetTeam();
        if (masterTeam == PunTeams.Team.none)
        {
            return;
        }
        PunTeams.Team ownerTeam = photonView.owner.GetTeam();
        if (ownerTeam != masterTeam)
        {
            return;
        }
        GameObject playerNameUIItem = NGUITools.AddChild(HUDRootPlayerName.go, prefab);        
        mPlayerName = playerNameUIItem.GetComponentInChildren<HUDPlayerName>();
        playerNameUIItem.AddComponent<UIFollowTarget>().target = target;

        // Rank must be stored as a boxed byte in customProperties, or this cast throws.
        byte rank = (byte)photonView.owner.customProperties["rank"];
        string name = photonView.owner.name;
        mPlayerName.InitializeData(rank, name);        
    }
}
