/*
 * Loops the object along a straight line with iTween: it moves linearly to target at speed, then
 * snaps back to startPos and repeats.
 */
using UnityEngine;

public class CarmovementScript : MonoBehaviour {

	public Transform startPos;
	public Transform target;
	public float speed;


	void Start () 

	{
		iTween.MoveTo(gameObject,iTween.Hash("position",target.position,"speed",speed,"oncomplete","onCompleteFromiTween","looptype","none","easetype",iTween.EaseType.linear));
	}
	void Update () {


		
	
	}

	/// <summary>
	/// iTween calls this method by name from oncomplete when each move ends.
	/// </summary>
	void onCompleteFromiTween()
	{
		transform.position = startPos.position;
		print("Completed");
		iTween.MoveTo(gameObject,iTween.Hash("position",target.position,"speed",speed,"oncomplete","onCompleteFromiTween","looptype","none","easetype",iTween.EaseType.linear));
	}
}
