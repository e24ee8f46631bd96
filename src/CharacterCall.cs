/*
 * Before the first GoTrue, Update does nothing. After it, each frame turns off the spline and runs
 * at the player on the NavMesh. Inside stopping distance it shows the pistol and, while
 * StartFiring holds, fires by raycast at most once a second. A second GoTrue kills it and raises
 * the Stars bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
/// <summary>
/// Follows its spline until GoTrue, then chases the player on the NavMesh and fires, once a second, within
/// stopping distance.
/// </summary>
public class CharacterCall : MonoBehaviour {

	NavMeshAgent agent;
	GameObject player;
	public GameObject Pistol;
	public GameObject HitParticles;
	float FireRate;
	float nextFire;
	bool hide;
	bool Go;
	/// <summary>
	/// StartFiring starts true, so the gunman fires within range even before any trigger contact.
	/// The Player triggers switch it and mute the audio to match.
	/// </summary>
	bool StartFiring;
	// Use this for initialization
	void Start () {
		FireRate = 1;
		agent = gameObject.GetComponent<NavMeshAgent>();
		player = GameObject.FindGameObjectWithTag("Player");
		Go = false;
		StartFiring = true;
	}
	void HideCharacter()
	{
		Destroy(this.gameObject,30f);
	}
	// Update is called once per frame
	void Update () {
		if(Go == true)
		{
		transform.LookAt(player.transform);
		GetComponent<FluffyUnderware.Curvy.Controllers.SplineController>().enabled = false;
		GetComponent<Animator>().SetBool("Run",true);
		agent.SetDestination(player.transform.position);
		float dist = Vector3.Distance(player.transform.position,transform.position);
		if(dist <= agent.stoppingDistance)
		{
			Pistol.SetActive(true);
			// The hide flag lets the 30-second destruction be scheduled only once, on first
			// reaching the player.
			if(hide == false)
			{
				HideCharacter();
				hide = true;
			}
			if (StartFiring == true) {
				
				GetComponent<Animator> ().SetBool ("GunFire", true);
				Pistol.transform.GetChild (0).transform.LookAt (player.transform);
				RaycastHit info = new RaycastHit ();
				// The raycast runs every frame before the time check, but a shot counts only when
				// it is due. For example, at Time.time 10.3 with nextFire 10.0, nextFire becomes
				// 11.3.
				if (Physics.Raycast (Pistol.transform.GetChild (0).transform.position, Pistol.transform.GetChild (0).transform.forward, out info, 2500) && Time.time > nextFire) {

					nextFire = Time.time + FireRate;

					Debug.DrawRay (Pistol.transform.GetChild (0).transform.position, Pistol.transform.GetChild (0).transform.forward, Color.green,2000f);

					if (info.collider.CompareTag ("Player")) {
						// One hit a second takes 0.02 off the bar.
						GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().HealthBar.fillAmount -= 0.02f;
						print ("PlayerHitted");
					} else {

					}
				}
			}
		}
		else
		{
			Pistol.SetActive(false);
			GetComponent<Animator>().SetBool("GunFire",false);
			// Out of range, the pistol is hidden and Running is forced each frame while the agent
			// closes in.
			GetComponent<Animator>().Play("Running");
		}
	}
	}


	public void InstantiateMuzleFlash()
	{
		Pistol.transform.GetChild(1).gameObject.SetActive(true);
		GetComponent<AudioSource>().Play();
		// HideMuzzleFlash switches off the flash on pistol child 1 half a second later.
		StartCoroutine(HideMuzzleFlash());
	}

	IEnumerator HideMuzzleFlash()
	{
		yield return new WaitForSeconds(0.5f);
		Pistol.transform.GetChild(1).gameObject.SetActive(false);
	}
	public void GoTrue()
	{
		if(Go == false)
		{
		Go = true;
		}
		else
		{
		GetComponent<Animator>().Play("Death");
			GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().Stars.fillAmount += 0.04f;
		Destroy(this.gameObject,2f);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.CompareTag("Player"))
		{
			StartFiring = true;
			GetComponent<AudioSource>().mute = false;
			// Both entering and leaving the trigger schedule destruction five seconds later.
			Destroy(gameObject,5f);
		}
	}
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.CompareTag("Player"))
		{
			StartFiring = false;
			GetComponent<AudioSource>().mute = true;
			Destroy(gameObject,5f);
		}
	}
}
