using UnityEngine;


public class FPS : MonoBehaviour
{
	
	// Attach this to a GUIText to make a frames/second indicator.
	//
	// It calculates frames/second over each updateInterval,
	// so the display does not keep changing wildly.
	//
	// It is also fairly accurate at very low FPS counts (<10).
	// We do this not by simply counting frames per interval, but
	// by accumulating FPS for each frame. This way we end up with
	// correct overall FPS even if the interval renders something like
	// 5.5 frames.
	
	float accum   = 0.0f; // FPS accumulated over the interval
	int   frames  = 0; // Frames drawn over the interval
	float  timeleft; // Left time for current interval
	
	public float updateInterval = 0.5f;
	public int lowestFPS = 200;

	void  Start()
	{
		// Without a GUIText there is nowhere to show the readout, so the component disables
		// itself.
		if( !GetComponent<GUIText>() )
		{
			Debug.Log("UtilityFramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;  
	}
	
	void  Update()
	{
		timeleft -= Time.deltaTime;
		// Adds this frame's rate, for example 60 at a deltaTime of 1/60. Averaging these over the
		// interval copes with fractional frame counts.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			// The first second after a level load never lowers the record. The record is truncated
			// to an int, and starting at 200 lets the first reading set it.
			if(Time.timeSinceLevelLoad > 1.0f && lowestFPS > fps){
				lowestFPS = (int)fps;
			}

			string format = System.String.Format("{0:F2} FPS -- Lowest=" + lowestFPS,fps);
			GetComponent<GUIText>().text = format;

			// Below 10 shows red, 10 to 30 yellow, and 30 or more green.
			if(fps < 10){
				GetComponent<GUIText>().material.color = Color.red;
			}else if(fps < 30){
				GetComponent<GUIText>().material.color = Color.yellow;
			}else{
				GetComponent<GUIText>().material.color = Color.green;
			}
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
