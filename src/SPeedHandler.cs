/*
 * Toggles a speed boost on a third-person controller: the button-down handler adds extra move
 * speed and turns on motion blur and the effect object's first child, and the button-up handler
 * undoes all three.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;


public class SPeedHandler : MonoBehaviour {
    public Invector.CharacterController.vThirdPersonController player;
    public GameObject effect;

    public static bool IsSpeed;

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        Debug.Log("speed is" + player.speed);

    }

    public void speedbtndown()
    {
        player.extraMoveSpeed = 10;
        effect.GetComponent<MotionBlur>().enabled = true;
        // Needs effect to have at least one child, or GetChild(0) throws.
        effect.transform.GetChild(0).gameObject.SetActive(true);
        
    }
    public  void speedbtnup()
    {
        player.extraMoveSpeed = 0;
        effect.GetComponent<MotionBlur>().enabled = false;
        effect.transform.GetChild(0).gameObject.SetActive(false);
    }

}
