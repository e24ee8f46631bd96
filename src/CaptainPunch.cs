/*
 * Strike trigger: Mutant and Enemy1 targets play Death and are destroyed after four seconds, while
 * Enemy targets that are not strafing lose 5 health.
 */
using UnityEngine;

public class CaptainPunch : MonoBehaviour 
{	
	void Start () {
		
	}
	
	void Update () {
		
	}
	void OnTriggerEnter(Collider other)
	{
		// Because && binds before ||, a Mutant is always hit, while Enemy1 needs
		// AnimHandler.swordSlash set.
		if (other.gameObject.CompareTag("Mutant") || other.gameObject.CompareTag("Enemy1") && AnimHandler.swordSlash)
		{
			other.gameObject.GetComponent<Animator> ().Play ("Death");
			Destroy (other.gameObject, 4);
			AnimHandler.swordSlash = false;
			print("Hitted");
		}
		else
			if(other.gameObject.CompareTag("Enemy") && !other.GetComponent<Animator>().GetBool("Strafing"))
			{
			other.GetComponent<Invector.vCharacter>().currentHealth -= 5f;
			}
	}

}
