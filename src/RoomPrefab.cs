/*
 * Fills one room-list entry: name, game mode, map mode, map name, player count, and a lock icon
 * when a password is set. The map id picks the map's localized name from the DB table. The room
 * name and password are kept for RoomKey and RoomPassword. TurnOn is a coroutine that does all its
 * work before its single yield.
 */
using UnityEngine;
using System;
using System.Collections;

public class RoomPrefab : MonoBehaviour {
    public UISprite special_mark;
    public UILabel roomName;
    public UILabel gameMode;
    public UILabel map;
    public UILabel player;
    public UISprite open;
    public UILabel mapMode;

    private string roomKey;
    public string RoomKey { get { return roomKey; } }

    private string roomPassword;
    public string RoomPassword { get { return roomPassword; } }
    public int mapidx = 20001;

    public IEnumerator TurnOn(string randomServer, string roomName, int gameMode, int mapMode, string map, string player, string password, bool bKnife)
    {
        // A randomServer of "1" shows the localized random-server text instead of the name, but
        // RoomKey still stores the given roomName.
        if (randomServer == "1") this.roomName.text = Localization.Get("RndServer");
        else this.roomName.text = roomName;
        // A map string that is not a decimal integer makes Convert.ToInt32 throw.
        mapidx = Convert.ToInt32(map);
        switch (gameMode)
        {
            case 0:
                this.gameMode.text = Localization.Get("EliteMode");
                special_mark.spriteName = "UI_SpecialRoom_enable";
                break;
            case 1:
                // Mode 1 indexes the map table directly, so a map id missing from the table throws
                // here. The map-name lookup below uses TryGetValue and falls back to empty text.
                this.gameMode.text = Localization.Get(Singleton<DBTableManager>.Instance.defineMapInfo[mapidx].noItem_desc);
                special_mark.spriteName = "UI_SpecialRoom_disable";
                break;
            default:
                this.gameMode.text = "???";
                break;
        }
        

        switch (mapMode)
        {
            case 101:
                this.mapMode.text = Localization.Get("TeamMatch");
                break;
            case 102:
                this.mapMode.text = Localization.Get("DeathMatch");
                break;
            default:
                this.mapMode.text = "???";
                break;
        }
        DefineMapInfo mi = null;
        if (Singleton<DBTableManager>.Instance.defineMapInfo.TryGetValue(mapidx, out mi))
        {
            this.map.text = Localization.Get(mi.name);
        }
        else
        {
            this.map.text = string.Empty;
        }

        this.player.text = player;

        if (string.IsNullOrEmpty(password))
        {
            open.enabled = false;
        }
        else
        {
            open.enabled = true;
        }

        this.roomKey = roomName;
        this.roomPassword = password;

        yield return null;
    }
}
