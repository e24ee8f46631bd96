using UnityEngine;

public class MissionHandler : MonoBehaviour
{
    // Which mission the player has started, such as "Army".
    public static string MissionDefiner;
}
