using UnityEngine;

public class ActiveInactiveHandler : MonoBehaviour
{
    public GameObject MainCamera;

    Camera camera;
    public bool DoNotDestroy;
    private bool NotCalled;
    void Start()
    {
        // Runs now and every 15 seconds after; each camera lookup lets traffic run again.
        InvokeRepeating("FindCamera", 0f, 15f);
    }

    void FindCamera()
    {
        MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        camera = MainCamera.GetComponent<Camera>();
        DoNotDestroy = true;
    }
    // Update is called once per frame

    void Update()
    {
        if (DoNotDestroy == true)
        {
            gameObject.GetComponent<FluffyUnderware.Curvy.Controllers.SplineController>().enabled = true;
        }
        else
        {
            gameObject.GetComponent<FluffyUnderware.Curvy.Controllers.SplineController>().enabled = false;
            // NotCalled keeps the 50-second resume from being scheduled again on every paused
            // frame, until that resume has run.
            if (NotCalled == false)
            {
                Invoke("RunTraffice", 50f);
                NotCalled = true;
            }
        }

    }

    void RunTraffice()
    {
        DoNotDestroy = true;
        NotCalled = false;

    }
}
