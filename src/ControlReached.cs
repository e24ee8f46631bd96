/*
 * Switches two characters' Animators between a Jump state and a Walk state, always playing the
 * same state on both so they stay in step.
 */
using UnityEngine;

public class ControlReached : MonoBehaviour
{
    public GameObject Hulk;
    public GameObject Robot;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OnReached()
    {
        Hulk.GetComponent<Animator>().Play("Jump");
        Robot.GetComponent<Animator>().Play("Jump");
    }

    public void SplineStarted()
    {
        Hulk.GetComponent<Animator>().Play("Walk");
        Robot.GetComponent<Animator>().Play("Walk");
    }
}
