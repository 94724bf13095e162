/*
 * Snaps a horizontally scrolling RectTransform to the nearest entry in snapPoints once the pointer
 * is released. Start chooses the first page from the last played level, and Update eases the
 * scroller toward the chosen point on each frame the button is not held.
 */
using UnityEngine;
using System.Linq;

public class Snap : MonoBehaviour 
{
	public RectTransform scroller;
	public float[] snapPoints;
	public float toSnapPoint;
	public int index = -1;
	public float snapSpeed = 10f;
	float[] distances;
	float minValue = float.MaxValue;
	int minIndex = -1;

	// Use this for initialization
	void Start () {
		distances = new float[snapPoints.Length];
		print (GameConstants.fromScreen);
		print (GameConstants.themeNumber);

		// Levels 0–20 pick page 0, 21–40 page 1 and 41–60 page 2; other values leave index at -1,
		// so nothing snaps until the first release.
		if(GameConstants.lastPlayedLevel >= 0 && GameConstants.lastPlayedLevel <=20 ) {
			index = 0;
		}

			if(GameConstants.lastPlayedLevel >= 21 && GameConstants.lastPlayedLevel <=40 ) {
			index = 1;
		}

			if(GameConstants.lastPlayedLevel >= 41 && GameConstants.lastPlayedLevel <=60 ) {
			index = 2;
		}

				
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetMouseButtonUp(0))
		{
			for(int i = 0;i < snapPoints.Length;i++)
			{
				distances[i] = Mathf.Abs(scroller.anchoredPosition.x - snapPoints[i]);

				if(distances[i]<minValue) {minValue = distances[i];}
			}
			// Every distance equal to the minimum overwrites index, so on a tie the later snap
			// point wins.
			for(int i = 0;i < distances.Length;i++)
			{
				if(distances[i] == distances.Min())
				{
					index = i;
				}
			}
		}
		if(index != -1)
			toSnapPoint = snapPoints[index];
		if(!Input.GetMouseButton(0) && index != -1)
		{
			// Each frame covers snapSpeed × deltaTime of the remaining gap; at 10 and 0.016 s that
			// is 16 %, so the scroller approaches the point without overshooting.
			scroller.anchoredPosition = Vector2.Lerp(scroller.anchoredPosition,new Vector2(snapPoints[index],scroller.anchoredPosition.y),snapSpeed*Time.deltaTime);
		}
	}
}
