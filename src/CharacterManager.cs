using System;
using UnityEngine;

using Heyzap;

public class CharacterManager : MonoBehaviour {
	//this script have to be put on the canvas.
	//players(3) arrows buttons (0,1)
	public GameObject[] players;
	public GameObject[] arrowsbtn;
	public int index;
	public GameObject selecbtn,unlockbtn;
	public static bool isobj=false;
	// Use this for initialization
	void Start () {

		//Reward Video Ad--
		HZIncentivizedAd.Fetch (); 


		//Activate player for Particular Characters, arrow activation
		//btn Unlock for unlock()
		activateplayer (index);
		arrowactivation ();
		btnactivation ();

	}
	
	// Update is called once per frame
	void Update () {
		Debug.Log ("heloo the player is"+ index);
	}
	//Arrow Activation arrow left will be activate in case of player1 or player2
	public void arrowactivation()
	{
		// Each end hides the arrow that would step outside 0 to 2.
		if (index == 0) {
			arrowsbtn[0].SetActive(false);
			arrowsbtn[1].SetActive(true);
		}
		else if(index>=2)
				{
					arrowsbtn[0].SetActive(true);
					arrowsbtn[1].SetActive(false);
				}
		else {
			
			arrowsbtn[0].SetActive(true);
			arrowsbtn[1].SetActive(true);
		}
	}
	//select character btn this will show up intersitial Ad and load the next level
	//Change the selected Character player No 
	public void selectbutton()
	{
		// The choice is saved before the ad and the scene load so the next scene can read Player.
		PlayerPrefs.SetInt("Player",index);
		HZInterstitialAd.Show ();//Intersitial
		Debug.Log("player pref is"+PlayerPrefs.GetInt("Player"));
		Application.LoadLevel (4); 
	}
	//Select Or Unlock Character Button Activation If Player is 1 or 2 and there's no value(1) in player pref show unlock btn or select btn
	public void btnactivation()
	{
		// P1 and P2 read as 0 until first set, so on a fresh install characters 1 and 2 show the
		// unlock button, and only the value 1 counts as unlocked.
		if (index == 1 && PlayerPrefs.GetInt ("P1") == 0) {
			unlockbtn.SetActive (true);
			selecbtn.SetActive (false);
			
		} else if(index == 1 &&  PlayerPrefs.GetInt ("P1") == 1)
		{
			unlockbtn.SetActive (false);
			selecbtn.SetActive (true);
			
		}	                          
		if (index == 2 && PlayerPrefs.GetInt ("P2") == 0) {
			unlockbtn.SetActive (true);
			selecbtn.SetActive (false);
			
		} else if(index == 2 &&  PlayerPrefs.GetInt ("P2") == 1)
		{
			unlockbtn.SetActive (false);
			selecbtn.SetActive (true);
		}
		// Character 0 has no unlock flag and always gets the select button.
		if (index == 0) {
						unlockbtn.SetActive (false);
						selecbtn.SetActive (true);
				}
	}
	//Unlock Btn show Reward Video add
	public void unlockbutton()
	{//Reward Video Add
		if(HZIncentivizedAd.IsAvailable())
		{
			HZIncentivizedAd.Show();
			showreward();
		}
		
	}
	//Next Btn
	public void next()
	{
		// index stays within 0 to 2, and the view is refreshed even when it is already at the end.
		if (index<2) {
			index++;		
		} 
		activateplayer(index);
		arrowactivation();
		btnactivation();
	}
	//Backbtn
	public void back()
	{
		if (index>0) {
			index--;			
		} 
		activateplayer(index);
		arrowactivation();
		btnactivation();
	}
	//Actiavte player that is selected
	//Push all players back Except the active one
	public void activateplayer(int indx)
	{
		for(int a=0;a<=players.Length-1;a++)
		{
			if (a==index) {
				players[a].SetActive(true);		
			} else {
				players[a].SetActive(false);		
			}
		}
	}
	//Back to Main Menu will push Back to MainMenu
	public void backtomm()
	{
        // The video plays only if one is loaded, and the menu loads either way.
        if (HZIncentivizedAd.IsAvailable()) {
					HZIncentivizedAd.Show ();
				}
		Application.LoadLevel (2); 
		
	}
	//Reward video Case for Unlocking the Characters only
	//Player1 or Player2 unlocked with a Reward
	public void showreward()
	{
		
		// The listener reads index when the ad reports back, so the character unlocked is
		// whichever one is on screen then, and only a complete result writes its flag.
		HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) {
			if ( adState.Equals("incentivized_result_complete") ) {
				if(index==1)
				{
					PlayerPrefs.SetInt("P1",1);
				}
				else if(index==2)
				{
					PlayerPrefs.SetInt("P2",1);
				}
				btnactivation();
			}
			if ( adState.Equals("incentivized_result_incomplete") ) {
				// The user did not view the complete video
			}
			
		};
		
		HZIncentivizedAd.SetDisplayListener( listener );
	}
}
