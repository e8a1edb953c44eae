using UnityEngine;

public class MoveMarble : MoveObject
{
	public float marbleSpeed = 0.02f; // default

	// marble class
	private Marble marbleScript;

	// instance variables for direction
	private int xDirection;
	private int yDirection;

	public override void Start()
	{
		// Copied before base.Start runs.
		speed = marbleSpeed;

		// get access to the script
		marbleScript = GetComponent<Marble> ();

		// set the direction the marble will move
		if (marbleScript.spawnSide == "down") 
		{
			// this will set the marble moving upwards
			xDirection = 0;
			yDirection = 1;
		} 
		else 
		{
			// this will set the marble moving downwards
			xDirection = 0;
			yDirection = -1;
		}
		base.Start ();
	}

	// Update is called once per frame
	public override void FixedUpdate() 
	{
		// use velocity
		transform.position += new Vector3(speed*xDirection, speed*yDirection, 0);		
	}
}
