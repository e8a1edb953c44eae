/*
 * Copies the game manager's vertical-orientation flag into the coin's animator when the coin
 * starts.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    // Use this for initialization
	void Start ()
    {
        GameManager _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        GetComponent<Animator>().SetBool("verticalOrientation", _gameManager.verticalOrientation);
	}
}
