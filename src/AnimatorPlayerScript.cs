/*
 * Swaps the player between a robot and a car. It hides the current form, plays a transformation
 * clip on a separate animated object placed at that form's pose, and three seconds later shows the
 * other form where that object ended. TransformFunction drives the switch from the UI, flipping
 * RobotActive and the matching control sets. The C and X keys play the same clips without changing
 * RobotActive or the controls. The transform button stays hidden until hideCar or hideRobot runs,
 * so the button cannot start another switch mid-clip.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;

public class AnimatorPlayerScript : MonoBehaviour
{

    public GameObject objectAnimate;
    public GameObject Robot, Car;
    public GameObject carControls, RobotControls;
    /// <summary>
    /// True while the robot form is shown; decides which way TransformFunction switches.
    /// </summary>
    private bool RobotActive;
    public GameObject FireManager;
  public GameObject TransformButton;
    // Use this for initialization
    void Start()
    {
        RobotActive = true;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            objectAnimate.transform.position = Robot.transform.position;
            Robot.SetActive(false);
            objectAnimate.SetActive(true);
            objectAnimate.GetComponent<Animator>().Play("R to C");
            Invoke("hideRobot", 3f);
        }

        if (Input.GetKeyDown(KeyCode.X))
        {
            objectAnimate.transform.position = Car.transform.position;
            Car.SetActive(false);
            objectAnimate.SetActive(true);
            objectAnimate.GetComponent<Animator>().Play("C to R");
            Invoke("hideCar", 3f);
        }

    }
    public void TransformFunction()
    {
        GetComponent<AudioSource>().Play();

        // Going from robot to car, the fire controls are hidden along with the robot controls.
        if (RobotActive == true)
        {
            TransformButton.SetActive(false);
            FireManager.SetActive(false);
            objectAnimate.transform.position = Robot.transform.position;
            objectAnimate.transform.rotation = Robot.transform.rotation;

            Robot.SetActive(false);
            objectAnimate.SetActive(true);
            objectAnimate.GetComponent<Animator>().Play("R to C");
            Invoke("hideRobot", 3f);
            RobotActive = false;

            RobotControls.SetActive(false);
            carControls.SetActive(true);

        }
        else
        {
            TransformButton.SetActive(false);
            FireManager.SetActive(true);
            objectAnimate.transform.position = Car.transform.position;
            objectAnimate.transform.rotation = Car.transform.rotation;

            Car.SetActive(false);
            objectAnimate.SetActive(true);
            objectAnimate.GetComponent<Animator>().Play("C to R");
            Invoke("hideCar", 3f);
            RobotActive = true;



            carControls.SetActive(false);
            RobotControls.SetActive(true);
        }

    }
    /// <summary>
    /// Runs after the car-to-robot clip; copies the animated object's final pose to Robot so the
    /// robot appears where the clip ended.
    /// </summary>
    void hideCar()
    {
        objectAnimate.SetActive(false);
        Robot.transform.position = objectAnimate.transform.position;
        Robot.transform.rotation = objectAnimate.transform.rotation;

        Robot.SetActive(true);

        TransformButton.SetActive(true);
    }
    /// <summary>
    /// Counterpart of hideCar for the robot-to-car clip, placing Car at the animated object's final
    /// pose.
    /// </summary>
    void hideRobot()
    {
        objectAnimate.SetActive(false);
        Car.transform.position = objectAnimate.transform.position;
        Car.transform.rotation = objectAnimate.transform.rotation;
        Car.SetActive(true);
        TransformButton.SetActive(true);
    }
}
