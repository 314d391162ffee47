using UnityEngine;
using System.Collections.Generic;

class ButtonComponent : MonoBehaviour {

	static Dictionary<string, int> gl;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnClick()
	{
		Debug.Log ("Start!!");
	}
	
	/// <summary>
	/// Picks the action from the clicked object's name; only "StartButton" is handled.
	/// </summary>
	public void ButtonMessage( GameObject _g )
	{
		Debug.Log( _g.name );
		switch( _g.name )
		{
		case "StartButton":
			Debug.Log( "Start!!" );
			break;
		}
	}
	
}
