/*
 * Saves a PNG screenshot into the data folder, named by local time to the second, whenever Space
 * is pressed.
 */
using UnityEngine;
using System;

public class ScreenShot : MonoBehaviour {

	private String format;

	void Start () {
		format = "yyyy-MM-dd-HH-mm-ss";
	
	}
	
	void Update () {
		
		if ( Input.GetKeyDown(KeyCode.Space) ) {
			Application.CaptureScreenshot( Application.dataPath + "/" + DateTime.Now.ToString(format) + ".png" ); 
		}
	}

}
