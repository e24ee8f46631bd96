/*
 * At scene start, pauses game time and skins the player from a saved "Player" choice. Choice 0, 1
 * or 2 sets the tint and emission color of the player's first material, and the texture and
 * emission map of its second material. Each frame it logs the time scale and copies the
 * character's current health into a tagged health bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class characterHandler : MonoBehaviour
{
    /// <summary>
    /// Textures 1, 2 and 3 go with saved choices 0, 1 and 2.
    /// </summary>
    public Texture playertex1;
    public Texture playertex2;
    public Texture playertex3;
    public GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        // Time-scaled motion stays frozen until the time scale is set above zero again.
        Time.timeScale = 0f;
        // With no saved key, GetInt returns 0 and gives the first skin. Values other than 0 to 2
        // leave the materials unchanged.
        if (PlayerPrefs.GetInt("Player") == 0)
        {
            // The renderer is found as the second child of the player's first child.
            player.transform.GetChild(0).transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().materials[0].color = Color.red;
            player.transform.GetChild(0).transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().materials[0].SetColor("_EmissionColor", Color.red);
            player.transform.GetChild(0).transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().materials[1].mainTexture = playertex1;
            player.transform.GetChild(0).transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().materials[1].SetTexture("_EmissionMap",playertex1);
        }
        else if (PlayerPrefs.GetInt("Player") == 1)
        {
            player.transform.GetChild(0).transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().materials[0].color = Color.red;
            player.transform.GetChild(0).transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().materials[0].SetColor("_EmissionColor", Color.red);
            player.transform.GetChild(0).transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().materials[1].mainTexture = playertex2;
            player.transform.GetChild(0).transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().materials[1].SetTexture("_EmissionMap", playertex2);
        }
        else if (PlayerPrefs.GetInt("Player") == 2)
        {
            player.transform.GetChild(0).transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().materials[0].color = Color.yellow;
            player.transform.GetChild(0).transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().materials[0].SetColor("_EmissionColor", Color.yellow);
            player.transform.GetChild(0).transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().materials[1].mainTexture = playertex3;
            player.transform.GetChild(0).transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().materials[1].SetTexture("_EmissionMap", playertex3);
        }
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log("Timescale is"+Time.timeScale);
        // The fill is health divided by 100, so 75 health gives 0.75, and the bar reads full at
        // 100.
        GameObject.FindGameObjectWithTag("HealthHandler").GetComponent<HealthStaminaHandler>().HealthBar.fillAmount = GetComponent<Invector.vCharacter>().currentHealth / 100f;
    }
}
