using UnityEngine;

public class MoveMouse : MoveObject
{
	public float mouseSpeed = 0.04f; // default

	// mouse class
	private Mouse mouseScript;

	// instance variables for direction
	private int xDirection;
	private int yDirection;

	public override void Start()
	{
		// Copied before base.Start runs.
		speed = mouseSpeed;

		// get access to the script
		mouseScript = GetComponent<Mouse> ();
		
		// set the direction the mouse will move
		if (mouseScript.spawnSide == "down") 
		{
			// this will set the mouse moving upwards
			xDirection = 0;
			yDirection = 1;
		}
		else 
		{
			// this will set the mouse moving downwards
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
