/*
 * Mission trigger: when the player enters it, it hides itself, removes its minimap item, opens the
 * start panel and sets the current mission to "Army".
 */
using UnityEngine;


public class ArmyMisssionStart : MonoBehaviour
{
    public GameObject StartMissionPanel;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            gameObject.SetActive(false);
            gameObject.GetComponent<bl_MiniMapItem>().OnDestroy();
            StartMissionPanel.SetActive(true);
            MissionHandler.MissionDefiner = "Army";
        }
    }
}
