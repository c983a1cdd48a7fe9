/*
 * Server event message that shows the sender name followed by text for the type: 0 left, 1
 * connected, 2 disconnected, or 9 banned in red. Any other type shows only the name. Start begins
 * AutoRemove, which destroys the message after duration seconds.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class SystemMessageServer : SystemMessage {
    public UILabel message;
    StringBuilder sb = new StringBuilder();
	void Start () {
        StartCoroutine("AutoRemove");
	}
	
	public void Initialize(string senderName, byte type)
    {
        sb.Append(senderName);
        if(type == 0)
        {
            sb.Append(" Left Room");
        }
        else if ( type == 1 )
        {
            sb.Append(" Connected");
        }
        else if ( type == 2 )
        {
            sb.Append(" Disconnected");
        }
        else if ( type == 9 )
        {
            sb.Append(" Banned!");
            message.color = Color.red;
        }
        message.text = sb.ToString();
        sb.Length = 0;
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
