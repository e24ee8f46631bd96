/*
 * UI-driven weapon and camera state for the player. GunChanger cycles a five-step loop of punch
 * mode and four guns, and Kick plays a kick while holding ShouldKick true for two seconds.
 * ShootStart and ShootEnd swap between the fire camera and the normal camera. The flags and
 * currentGun are static, so every instance shares them. Guns needs five sprites and GunsObjects
 * four objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireManagerScript : MonoBehaviour {
	public static bool StartShooting = false;
	public GameObject Player;
	public GameObject FireCam;
	public GameObject NormalCam;
	public GameObject Cube2;
	public static bool ShouldKick;
	public static bool AnimationEnd;
	public Sprite[] Guns;
	public static int currentGun;
	public Transform Temperory;
	public GameObject fireButton1;
	public GameObject fireButton2;
	public GameObject PunchButton;
	public Button GunChangerButton;
	public GameObject[] GunsObjects;
	bool Shooting;
	int count;
	bool startFire;
	Image gunchangerImage;
	// Use this for initialization
	void Start () {
		startFire = false;
		count = 0;
		gunchangerImage = GunChangerButton.GetComponent<Image>();
	}
	public void GunChanger()
	{
		// count runs 0 to 4. From 4, a press gives 5, which wraps to 0 (punch mode); from the
		// starting 0, the first press selects gun 0.
		count ++;

		if(count>4)
		{
			count =0;

			fireButton1.SetActive(false);
			fireButton2.SetActive(false);
			PunchButton.SetActive(true);
		}
		else
		{
			fireButton1.SetActive(true);
			fireButton2.SetActive(true);
			PunchButton.SetActive(false);
		}

		switch(count)
		{
		// currentGun is not updated here, so it keeps its last gun index while in punch mode.
		case 0:
			gunchangerImage.sprite = Guns[0];
			GunsObjects[0].SetActive(false);
			GunsObjects[1].SetActive(false);
			GunsObjects[2].SetActive(false);
			GunsObjects[3].SetActive(false);
			break;
		case 1:
			// Each gun case sets currentGun to count - 1 and shows sprite Guns[count], with only
			// that gun object active.
			currentGun = 0;
			gunchangerImage.sprite = Guns[1];
			GunsObjects[0].SetActive(true);
			GunsObjects[1].SetActive(false);
			GunsObjects[2].SetActive(false);
			GunsObjects[3].SetActive(false);
			break;
		case 2:
			currentGun = 1;
			gunchangerImage.sprite = Guns[2];
			GunsObjects[0].SetActive(false);
			GunsObjects[1].SetActive(true);
			GunsObjects[2].SetActive(false);
			GunsObjects[3].SetActive(false);
			break;
		case 3:
			currentGun = 2;
			gunchangerImage.sprite = Guns[3];
			GunsObjects[0].SetActive(false);
			GunsObjects[1].SetActive(false);
			GunsObjects[2].SetActive(true);
			GunsObjects[3].SetActive(false);

			break;
		case 4:
			currentGun = 3;
			gunchangerImage.sprite = Guns[4];
			GunsObjects[0].SetActive(false);
			GunsObjects[1].SetActive(false);
			GunsObjects[2].SetActive(false);
			GunsObjects[3].SetActive(true);

			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Alpha5))
		{
		// Key 5 plays only the animation, without the Cube2 and ShouldKick changes that Kick
		// makes.
		GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().Play("Kick");
		}
	}

	public void Kick()
	{
		GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().Play("Kick");
		Cube2.SetActive(true);
		ShouldKick = true;
		Invoke("DontKick",2f);
	}
	void DontKick()
	{
		ShouldKick = false;
	}
	public void ShootStart()
	{
		// startFire makes repeated calls do nothing until ShootEnd clears it.
		if(startFire == false)
		{
		startFire = true;
		Shooting = true;
		FireCam.SetActive(true);
		NormalCam.SetActive(false);
		StartShooting = true;
		AnimationEnd = false;
		transform.rotation = Player.transform.rotation;
		print(AnimationEnd);
	}
	}

	public void ShootEnd()
	{

		AnimationEnd = true;
		startFire = false;
		Shooting = false;
		FireCam.SetActive(false);
		NormalCam.SetActive(true);
		StartShooting =false;
		// Yaw is forced to 90 degrees for both the player and the normal camera, keeping the
		// player's x and z angles.
		Player.transform.rotation =Quaternion.Euler(Player.transform.eulerAngles.x,90,Player.transform.eulerAngles.z);
		NormalCam.transform.rotation = Quaternion.Euler(Player.transform.eulerAngles.x,90,Player.transform.eulerAngles.z);
	}
	
}
