/*
 * Plays Death on a Mutant-tagged object that enters this trigger during a kick, then destroys it.
 */
using UnityEngine;

public class KickTrigger : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerEnter(Collider other)
    {
        // canKick is true only from AnimHandler.Kick until its reset 1.2 s later.
        if (AnimHandler.canKick)
        {
            print(other.gameObject.name);
            print("Kick Happend");
            Vector3 vec = other.transform.position - transform.position;
            vec.Normalize();
            if (other.gameObject.CompareTag("Mutant"))
            {
                other.gameObject.GetComponent<Animator>().Play("Death");
                // The 4 s delay leaves time for the Death state to play before the object is
                // removed.
                Destroy(other.gameObject, 4f);
            }
        }
    }
}
