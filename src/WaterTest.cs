using UnityEngine;

[System.Serializable]
public class WaterTest : MonoBehaviour {

	public Texture texture;
    public float rotateSpeed = 30.0f;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
