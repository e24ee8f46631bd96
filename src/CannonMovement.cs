/*
 * Homing projectile that moves toward the object tagged "Target" and expires after three seconds.
 * On any collision it destroys itself; on a Shield or Player hit it first spawns a one-second
 * effect, and a Player hit also costs that Player 5 health.
 */
using UnityEngine;

public class CannonMovement : MonoBehaviour
{
	public GameObject Player;
	public GameObject shieldHit;
	public GameObject playerHit;

	void Start () {
		Player = GameObject.FindGameObjectWithTag("Target");
		Destroy(gameObject, 3f);
	}

	void Update () {
		// The speed is 10 units a second, so about 1/6 unit per frame at 60 fps. MoveTowards stops
		// at the target instead of overshooting it.
		float distSpeed = 10f * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, Player.transform.position, distSpeed);
	}
	void OnCollisionEnter (Collision other) {

		print(other.collider.gameObject.tag);

			if(other.collider.gameObject.tag == "Shield")
			{
				GameObject clone = Instantiate(shieldHit, other.collider.gameObject.transform.position,Quaternion.identity);
			Destroy (gameObject);
			Destroy(clone.gameObject,1f);
			}
			
			else
			if(other.collider.gameObject.tag == "Player")
			{
				other.gameObject.GetComponent<Invector.vCharacter>().currentHealth -= 5f;
			// The effect appears at the "Target" object held in Player, not at the collider that
			// was hit.
			GameObject clone = Instantiate(playerHit, Player.transform.position,Quaternion.identity);
			Destroy (gameObject);
			Destroy(clone.gameObject,1f);
			}
			else
			{
				Destroy (gameObject);
			}
			
			
			Destroy (gameObject);				
		}
}
