/// <summary>
/// One row of the block sheet: the ID of a blocked player, read by MainManager.BlockCheckAndMulti.
/// </summary>
[System.Serializable]
public class blockIdData
{
	public string ID;
}
