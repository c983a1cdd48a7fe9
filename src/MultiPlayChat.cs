/*
 * Sends chat lines typed on the touch keyboard to every player through a Photon RPC and adds
 * received lines to a list, restarting an alpha tween for each one. ShowKeyboard opens the
 * keyboard, and Update polls it until it reports done.
 */
using UnityEngine;

[RequireComponent(typeof(PhotonView))]
public class MultiPlayChat : Photon.MonoBehaviour
{
    private TouchScreenKeyboard keyboard;
    private string text = string.Empty;
    private System.Text.StringBuilder sb = new System.Text.StringBuilder();
    public UITextList textList;
    public TweenAlpha chatLabel;

    private void Update ()
    {
        if(keyboard != null && keyboard.done)
        {
            text = keyboard.text;
            // Clearing the reference means a finished entry is handled only once; empty input is
            // dropped without sending.
            keyboard = null;
       
            if(!string.IsNullOrEmpty(text))
            {
                // PhotonTargets.All includes the sender, so the local line also shows through the
                // same ChatMessage path.
                photonView.RPC("ChatMessage", PhotonTargets.All, Singleton<DataManager>.Instance.gameData.userGameData.userName, text);
                text = string.Empty;
            }
        }
    }

    public void ShowKeyboard ()
    {
        keyboard = TouchScreenKeyboard.Open(text, TouchScreenKeyboardType.Default);
    }

    [PunRPC]
    public void ChatMessage (string senderName, string newLine)
    {
        // Each received line is formatted as the sender name, then " : ", then the message text.
        sb.Append(senderName);
        sb.Append(" : ");
        sb.Append(newLine);
        textList.Add(sb.ToString());
        // Setting Length to 0 empties the reused builder so the next message does not carry this
        // one.
        sb.Length = 0;

        HideChatLabel();
    }

    private void HideChatLabel ()
    {
        chatLabel.ResetToBeginning();
        chatLabel.Play(true);
    }
}
