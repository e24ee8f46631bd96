using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Found through the "HealthHandler" tag: holds the player's health bar and the stars bar.
/// </summary>
public class HealthStaminaHandler : MonoBehaviour
{
    public Image HealthBar;
    public Image Stars;
}
