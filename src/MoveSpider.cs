using UnityEngine;

public class MoveSpider : MoveObject {
	private Termite _termite1;
	private int direction;

	public float spiderSpeed = 0.015f;
		
	// Use this for initialization
	public override void Start () {
		_termite1 = GameObject.Find ("Termite1").GetComponent<Termite> ();

		speed = spiderSpeed;

		// Integer Random.Range excludes its upper bound, so this yields 0 or 1.
		direction = Random.Range (0, 2);
		if (direction == 0) {
			direction = -1;
		}

		//must be done after speed is set
		base.Start();
	}
		
	// Update is called once per frame
	public override void FixedUpdate () {
		// +1 if Termite is to the right; -1 if Termite is to the left
		int directionToTermite = 0;

		// When exactly aligned the spider stays put.
		if (transform.position.x < _termite1.transform.position.x) {
			directionToTermite = 1;
		} else if (transform.position.x > _termite1.transform.position.x) {
			directionToTermite = -1;
		}

		transform.position += new Vector3 (speed * directionToTermite, 0f, 0f);

		// Clamp after moving so the limits from base Start always hold.
		if (transform.position.x < _xMin) {
			transform.position = new Vector3(_xMin, transform.position.y, transform.position.z);
		} else if (transform.position.x > _xMax) {
			transform.position = new Vector3(_xMax, transform.position.y, transform.position.z);
		}
	}
}
