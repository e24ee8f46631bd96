using System.Collections;
using UnityEngine;

/// <summary>
/// On the firing enemy's Gun: EnemyFiringScript sends Shoot for each shot.
/// </summary>
public class GunScript : MonoBehaviour
{
    public GameObject MuzzleFlash;

    public void Shoot()
    {
        MuzzleFlash.SetActive(true);
        GetComponent<AudioSource>().Play();
        StartCoroutine(HideMuzzleFlash());
    }

    IEnumerator HideMuzzleFlash()
    {
        // The flash stays visible for half a second.
        yield return new WaitForSeconds(0.5f);
        MuzzleFlash.SetActive(false);
    }
}
