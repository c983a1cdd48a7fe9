using UnityEngine;

/// <summary>
/// This script defines the various game modes.
/// </summary>
public class WinningConditions : MonoBehaviour
{

	/// <summary>
	/// The order of these values fixes their integer values, so any saved or data-driven mode
	/// numbers depend on it.
	/// </summary>
	public enum Mode
	{
		Attack,
		Defense,
		Search,
		Rescue,
	};

	public Mode gameMode;

    /// <summary>
    /// Unity creates MonoBehaviours itself, so this constructor doesn't run as ordinary setup
    /// would.
    /// </summary>
    public WinningConditions()
    {
        
    }

	void Start()
	{

	}

	void Update()
	{

	}

	void MissionSuccess()
	{
        
	}

	public void MissionFailure()
	{
	}
}
