using UnityEngine;

public class Marble : MonoBehaviour
{
	public string spawnSide;

	/// <summary>
	/// Awake runs before MoveMarble.Start reads this, so marbles always move downward.
	/// </summary>
	void Awake ()
	{
		// set the spawn location for marbles only
		spawnSide = "up";
	}
}
