/*
 * Forwards display-name reads and writes to a PlayerService that Start creates.
 */
using UnityEngine;
using CyteNo.Identity;

public class PlayerController : MonoBehaviour {

	private PlayerService playerService;

	void Start ()
	{
		playerService = new PlayerService ();
	}

	public string GetDisplayName ()
	{
		return playerService.GetDisplayName ();
	}

	public void SetDisplayName (string newName)
	{
		playerService.SetDisplayName (newName);
	}

}
