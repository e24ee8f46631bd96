/*
 * Releases objects held under the swip and punch objects and clears AnimHandler.canThrow, so
 * nothing new is picked up until a shield action raises it again.
 */
using UnityEngine;

public class ThrowAnimHandler : MonoBehaviour
{
    public GameObject swip;
    public GameObject punch;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ThrowHandler()
    {

        AnimHandler.canThrow = false;

        if (swip.transform.childCount > 0)
        {
            print("The transform has been made null in swip");
            // The held child gets a new Rigidbody and a push of 1000 along this object's forward
            // axis before it is unparented. GetChild(0) refers to the same child until
            // SetParent(null), and only one child is released per call.
            swip.transform.GetChild(0).transform.gameObject.AddComponent<Rigidbody>();
            swip.transform.GetChild(0).transform.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 1000f);
            swip.transform.GetChild(0).transform.SetParent(null);
        }
        if (punch.transform.childCount > 0)
        {
            // The first child of punch is only unparented, with no Rigidbody or force added.
            punch.transform.GetChild(0).transform.SetParent(null);

            print("The transform has been made null in punch");
        }
    }
}
