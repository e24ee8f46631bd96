using UnityEngine;

public class levelManagers : MonoBehaviour {
    public static int totalenemeis;
    // Use this for initialization
    void Start () {
        // Levels 0 to 6 have one enemy; every other number, negatives included, has two.
        if (LevelSelectionManager.levelnumber >= 0 && LevelSelectionManager.levelnumber <= 6)
        {
            totalenemeis = 1;
        }
        else
        {
            totalenemeis = 2;
        }
 	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
