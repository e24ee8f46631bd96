/*
 * Handles objects that enter this trigger according to which AnimHandler flag is raised. The flags
 * are checked in the order canSwipe, canThrow, canLift, so only the first raised flag acts. A
 * swipe hits the object at once, a throw parents it here and settles the hit 4 s later in
 * ThrowFunction, and a lift pushes it through Lift. Most hits add 0.02 to the Stars fill of the
 * HealthStaminaHandler found by tag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwipHandler : MonoBehaviour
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
        // Only these five tags are handled at all.
        if (other.gameObject.CompareTag("hurdle") || other.gameObject.CompareTag("Enemy") || other.gameObject.CompareTag("PoliceCar") || other.gameObject.CompareTag("Pedestrians") || other.gameObject.CompareTag("Traffic Car"))
        {
            if (AnimHandler.canSwipe)
            {
                print(other.gameObject.name);
                print("Kick Happend");
                // The NavMeshAgent is switched off where one exists, so it no longer moves the
                // object after the hit.
                if (other.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>() != null)
                {
                    other.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
                }
                if (other.gameObject.CompareTag("PoliceCar"))
                {
                    // SendMessage calls SplitCar on the target's components, and by default Unity
                    // logs an error if no component has that method.
                    other.gameObject.SendMessage("SplitCar");
                    GameObject.Find("AnimationsHandler").GetComponent<AudioSource>().Play();
                    // Each hit adds 0.02 to fillAmount. Image.fillAmount is clamped to 0..1.
                    GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().Stars.fillAmount += .02f;
                }
                else if (other.gameObject.CompareTag("Traffic Car"))
                {
                    // Only DoNotDestroy is cleared here; this branch does not destroy the car
                    // itself.
                    other.gameObject.GetComponent<ActiveInactiveHandler>().DoNotDestroy = false;
                    GameObject.Find("AnimationsHandler").GetComponent<AudioSource>().Play();
                    GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().Stars.fillAmount += .02f;
                }
                else if (other.gameObject.CompareTag("Pedestrians"))
                {
                    print("Pedestrian Hitted");
                    // Both the Death state and the Die bool are set, and the pedestrian is not
                    // destroyed here.
                    other.gameObject.GetComponent<Animator>().Play("Death");
                    other.gameObject.GetComponent<Animator>().SetBool("Die", true);
                    GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().Stars.fillAmount += .02f;
                }
                else if (other.gameObject.CompareTag("PoliceMan"))
                {
                    print("Police Man Hitted");
                    other.gameObject.SendMessage("Die");
                    GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().Stars.fillAmount += .02f;
                    Destroy(other.gameObject, 3f);
                }
                else if (other.gameObject.CompareTag("Enemy"))
                {
                    other.gameObject.GetComponent<Animator>().SetBool("Die", true);
                    GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().Stars.fillAmount += .02f;
                    // The 3 s delay leaves time for the Die transition before the object is
                    // removed.
                    Destroy(other.gameObject, 3f);
                }
                print("Force Is Applied");
            }
            else if (AnimHandler.canThrow)
            {
                print("Animator.canThrow Called");
                // The Rigidbody is removed so physics stops moving the object while it is carried
                // as a child. Destroy on a component takes effect at the end of the frame.
                Destroy(other.GetComponent<Rigidbody>());
                other.gameObject.transform.parent = transform;
                // Clearing canThrow lets only the first qualifying object that enters be picked up
                // for each shield action.
                AnimHandler.canThrow = false;
                StartCoroutine(ThrowFunction(other.gameObject));
            }
            else if (AnimHandler.canLift)
            {
                Lift(other.gameObject);
            }
        }
    }
    IEnumerator ThrowFunction(GameObject other)
    {
        // The object stays parented during the wait, and nothing in this method unparents it.
        yield return new WaitForSeconds(4f);

        // Hurdles and police cars both receive SplitCar. Enemy has no branch here, so a thrown
        // enemy gets no effect.
        if (other.gameObject.CompareTag("PoliceCar"))
        {
            other.gameObject.SendMessage("SplitCar");
        }
        else if (other.gameObject.CompareTag("hurdle"))
        {
            other.gameObject.SendMessage("SplitCar");
        }
        else if (other.gameObject.CompareTag("Traffic Car"))
        {
            other.gameObject.GetComponent<ActiveInactiveHandler>().DoNotDestroy = false;
            GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().Stars.fillAmount += .02f;
        }
        else if (other.gameObject.CompareTag("Pedestrians"))
        {
            other.gameObject.GetComponent<Animator>().Play("Death");
            GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().Stars.fillAmount += .02f;
            Destroy(other.gameObject, 3f);
        }
    }

    void Lift(GameObject other)
    {
        // An object without a Rigidbody gets one first so the 1500 push along this trigger's
        // forward axis can act on it.
        if (other.gameObject.GetComponent<Rigidbody>() == null)
        {
            other.gameObject.AddComponent<Rigidbody>();
            other.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 1500f);
        }
        else
        {
            other.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 1500f);
            // Stars grows here and again in the tag branches below. A police car that already had
            // a Rigidbody adds 0.02 + 0.02 = 0.04, while one without a Rigidbody adds 0.02.
            GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().Stars.fillAmount += .02f;
        }
        if (other.gameObject.CompareTag("PoliceCar"))
        {
            other.gameObject.SendMessage("SplitCar");
            GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().Stars.fillAmount += .02f;
        }
        else if (other.gameObject.CompareTag("Traffic Car"))
        {
            other.gameObject.GetComponent<ActiveInactiveHandler>().DoNotDestroy = false;
            GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().Stars.fillAmount += .02f;
        }
        else if (other.gameObject.CompareTag("Pedestrians"))
        {
            other.gameObject.GetComponent<Animator>().Play("Death");
            GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().Stars.fillAmount += .02f;
            Destroy(other.gameObject, 3f);
        }
        // The hit sound plays for every lifted object, whatever its tag.
        GameObject.Find("AnimationsHandler").GetComponent<AudioSource>().Play();

    }

}
