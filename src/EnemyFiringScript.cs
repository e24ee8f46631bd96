using UnityEngine;
using UnityEngine.AI;

public class EnemyFiringScript : MonoBehaviour {

	NavMeshAgent agent;
	GameObject Player;
	public GameObject Gun;
	float FireRate = 1f;
	float NextFire;
	bool called;
	bool CanShoot;
	public GameObject healthhandler;
	// Use this for initialization
	void Start () {
		agent = GetComponent<NavMeshAgent>();
		Player = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(Player.transform);

		float dist = Vector3.Distance(Player.transform.position,transform.position);
		if(dist <= agent.stoppingDistance)
		{
			called = true;
			// Firing stops once the Animator's "Die" flag is set.
			if(Time.time > NextFire && GetComponent<Animator>().GetBool("Die") == false)
			{
				NextFire = Time.time + FireRate;
				GetComponent<Animator>().Play("Fire");
				// One shot a second takes 0.08 off the bar.
				GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().HealthBar.fillAmount -= 0.08f;
				// SendMessage needs a Shoot method on Gun, or Unity logs an error.
				Gun.SendMessage("Shoot");
			}
		}
	}
	// ArmySoldiersScript sends this when the soldiers' parent turns active, before Start has run.
	void StartFighting()
	{
		GetComponent<NavMeshAgent>().SetDestination(GameObject.FindGameObjectWithTag("Player").transform.position);
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.CompareTag("Player"))
		{
		CanShoot = true;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.CompareTag("Player"))
		{
		CanShoot = false;
   		// Leaving the trigger destroys this enemy three seconds later.
   		Destroy(this.gameObject,3);
		}
	}
}
