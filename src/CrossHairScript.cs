using UnityEngine;

public class CrossHairScript : MonoBehaviour {
	public Texture2D crosshair;
	public Rect position;
	public Camera camera;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		 // 150,150 from the screen's top-left, at the texture's own size.
		 position = new Rect(150, 150, crosshair.width, crosshair.height);

	}

	void OnGUI()
	{
		GUI.DrawTexture(position, crosshair);
	}
}
