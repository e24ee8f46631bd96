/*
 * When the player enters this trigger, the soldier group is activated and every object tagged
 * "Solider" is told to start fighting.
 */
using UnityEngine;
using Pathfinding;
using UnityEngine.AI;

public class ArmySoldiersScript : MonoBehaviour
{
    bool run;
    public GameObject[] Soliders;
    public GameObject soliderParent;
    NavMeshAgent agent;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (run)
        {

        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // The parent is activated before the tag search, because inactive objects are not
            // found by it.
            soliderParent.SetActive(true);
            Soliders = GameObject.FindGameObjectsWithTag("Solider");
            for (int a = 0; a < Soliders.Length; a++)
            {
                Soliders[a].SendMessage("StartFighting");
            }
        }
    }

}
