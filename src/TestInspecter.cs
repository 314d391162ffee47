/*
 * Gives the renderer two materials built from rotating shaders with the inspector textures. Each
 * frame it then sends every material a "_Rotation" matrix made from a pure rotation. For each
 * material, its bSIn flag chooses between a rotation whose angle keeps growing with time and a
 * back-and-forth swing along a sine.
 */
using UnityEngine;

[System.Serializable]
public class TestInspecter : MonoBehaviour {
	public bool bSIn_1;
	public Texture texture_1;
	public bool bSIn_2;
	public Texture texture_2;

	public float rotateSpeed_1 = 30.0f;
	public Vector3 RotateDir_1 = new Vector3( 1.0f,1.0f,1.0f);
	public float rotateSpeed_2 = 30.0f;
	public Vector3 RotateDir_2 = new Vector3( 1.0f,1.0f,1.0f);
	void Start () {
		Material[] mat = new Material[2];
		
		mat[0] = new Material( Shader.Find( "Rotating_Specular" ) );
		mat[1] = new Material( Shader.Find( "Rotating_Texture_3" ) );
		mat[0].mainTexture = texture_1;
		mat[1].mainTexture = texture_2;
		renderer.materials = mat;
	}
	


	void Update () {
		Quaternion rot;  
		Matrix4x4 mat;
		if( !bSIn_1 )
		{
			// Each axis angle is direction × time × speed / 10 degrees; with speed 30, direction 1
			// and 2 s elapsed, that is 6 degrees.
			rot = Quaternion.Euler( RotateDir_1.x * Time.time * ( rotateSpeed_1 / 10 ), RotateDir_1.y * Time.time * ( rotateSpeed_1 / 10 ), RotateDir_1.z * Time.time * ( rotateSpeed_1 / 10 ) );  
			mat = Matrix4x4.TRS( Vector3.zero, rot, new Vector3( 1.0f, 1.0f, 1.0f ) );
			
			renderer.materials[0].SetMatrix( "_Rotation", mat );
		}
		else
		{
			// The sine keeps each angle between minus and plus the direction component in degrees,
			// and speed sets only the rate; speed 30 gives 3 radians per second.
			rot = Quaternion.Euler( RotateDir_1.x * Mathf.Sin( Time.time * ( rotateSpeed_1 / 10) ), RotateDir_1.y * Mathf.Sin( Time.time * ( rotateSpeed_1 / 10) ), RotateDir_1.z * Mathf.Sin( Time.time * ( rotateSpeed_1 / 10 ) ) );
			mat = Matrix4x4.TRS( Vector3.zero, rot, new Vector3( 1.0f, 1.0f, 1.0f ) );
			renderer.materials[0].SetMatrix( "_Rotation", mat );
		}
		
		if( !bSIn_2 )
		{
			// Same growing rotation as the first material, driven by the second set of speed and
			// direction values.
			rot = Quaternion.Euler( RotateDir_2.x * Time.time * ( rotateSpeed_2 / 10 ), RotateDir_2.y * Time.time * ( rotateSpeed_2 / 10 ), RotateDir_2.z * Time.time * ( rotateSpeed_2 / 10 ) );  
			mat = Matrix4x4.TRS( Vector3.zero, rot, new Vector3( 1.0f, 1.0f, 1.0f ) );
			renderer.materials[1].SetMatrix( "_Rotation", mat );
		}
		else
		{
			rot = Quaternion.Euler( RotateDir_2.x * Mathf.Sin( Time.time * ( rotateSpeed_2 / 10) ), RotateDir_2.y * Mathf.Sin( Time.time * ( rotateSpeed_2 / 10) ), RotateDir_2.z * Mathf.Sin( Time.time * ( rotateSpeed_2 / 10 ) ) );
			mat = Matrix4x4.TRS( Vector3.zero, rot, new Vector3( 1.0f, 1.0f, 1.0f ) );
			renderer.materials[1].SetMatrix( "_Rotation", mat );
		}
	}
}
