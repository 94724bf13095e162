using UnityEngine;
using UnityEngine.UI;
using Prime31;

/// <summary>
/// Holds no behaviour of its own; Start and Update are empty.
/// </summary>
public class SharePanel : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
