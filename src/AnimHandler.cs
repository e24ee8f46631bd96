/*
 * Plays the Player's attack and shield animations and exposes the current attack as static flags,
 * which trigger scripts such as SwipHandler and KickTrigger read on contact. Each attack plays an
 * Animator state, raises a flag and schedules CanSwipFalse through Invoke; CanSwipFalse clears
 * every flag and re-enables the throw button. ThrowShield works in two steps: MoveShield runs 0.8
 * s later to hide the shield and spawn toInstantiate, and the reset runs 2 s after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnimHandler : MonoBehaviour
{
    public GameObject Player;
    /// <summary>
    /// The flags are static, so every AnimHandler instance and every trigger script shares one
    /// value of each.
    /// </summary>
    public static bool canSwipe = false;
    public static bool canKick = false;
    public static bool canThrow = false;
    public static bool canLift = false;
    public static bool doubleJump;
    public static bool swordSlash = false;
    public static bool ShieldThrow = false;
    public static bool startMovingShield = false;
    public static bool comeback = false;

    public GameObject swip;
    public GameObject Shield;
    public GameObject toInstantiate;
    private GameObject instantiated;
    public GameObject shieldSpawnPoint;
    public Camera mycamera;
    public LayerMask mylayer;
    public Button mythrow;
    public GameObject castingObject;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (comeback)
            return;
    }

    public void Swip()
    {
        canSwipe = true;
        Player.GetComponent<Animator>().Play("Swip");
        // Invoke finds the method by its name string, so renaming CanSwipFalse breaks every
        // scheduled reset without a compile error. Pending resets are not cancelled: calling Kick
        // 1 s after Swip clears canSwipe at 2.2 s, not at 3 s.
        Invoke("CanSwipFalse", 3f);
    }
    public void Kick()
    {
        canKick = true;
        Player.GetComponent<Animator>().Play("Kick");

       Invoke("CanSwipFalse", 1.2f);
    }
    public void ShieldUp()
    {
        canThrow = true;
        Player.GetComponent<Animator>().Play("Shield");
        // The shield collider is on only between ShieldUp and ShieldDown.
        Shield.GetComponent<BoxCollider>().enabled = true;
        Player.GetComponent<Animator>().SetBool("ShieldDown", false);
      
    }
    public void ShieldDown()
    {
        // Both shield methods raise canThrow, and neither schedules a reset, so canThrow stays up
        // until a reset or a pickup clears it.
        canThrow = true;
        Shield.GetComponent<BoxCollider>().enabled = false;
        Player.GetComponent<Animator>().SetBool("ShieldDown", true);

    }
    public void ThrowShield()
    {
        ShieldThrow = true;
        // The button stays disabled until CanSwipFalse runs 0.8 + 2 = 2.8 s later, which blocks a
        // second throw during that time.
        mythrow.interactable = false;
        Player.GetComponent<Animator>().Play("ShieldThrow");
        Invoke("MoveShield", 0.8f);
    }

    IEnumerator movingShield(RaycastHit hit)
    {
        yield return new WaitForSeconds(0.8f);
        Shield.SetActive(false);
        if (hit.collider.gameObject.tag != "Player")
        {
            GameObject gb = Instantiate(toInstantiate, shieldSpawnPoint.transform.position, Quaternion.identity);
            gb.transform.position = Vector3.Lerp(gb.transform.position, hit.point, 5f);
            Destroy(gb, 3f);
        }
    }

    void MoveShield()
    {
        Shield.SetActive(false);
        instantiated = Instantiate(toInstantiate, shieldSpawnPoint.transform.position, Quaternion.identity);
        Invoke("CanSwipFalse", 2f);

    }

    public void LiftUp()
    {
        swordSlash = true;
        Player.GetComponent<Animator>().Play("SwordAttack");
        Invoke("CanSwipFalse", 1.2f);
    }

    void CanSwipFalse()
    {
        canKick = false;
        canSwipe = false;
        canThrow = false;
        canLift = false;
        swordSlash = false;
        ShieldThrow = false;
        mythrow.interactable = true;
    }

    void Testing()
    {
        canThrow = false;
        print("ThrowHandlerCalled");
        print("Child Count of Swip is : " + swip.transform.childCount);
        if (swip.transform.childCount > 0)
        {
            print("The transform has been made null in swip");
            swip.transform.GetChild(0).transform.gameObject.AddComponent<Rigidbody>();
            swip.transform.GetChild(0).transform.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 1500f);
            swip.transform.GetChild(0).transform.SetParent(null);
        }

    }
}
