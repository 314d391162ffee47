/*
 * Follows a target from behind with a camera each frame. Set binds the camera transform and the
 * target, SetCameraDistance sets the follow offset, and LateUpdate calls Apply. Apply smooth-damps
 * the camera's yaw and height toward a point distance units behind and height units above the
 * target, then SetUpRotation pitches it toward the target. Apply ignores its arguments and reads
 * the target stored by Set, so Set must come first.
 */
using UnityEngine;

public class CThirdPersonCameraCS
{
	public Transform cameraTransform;
	private Transform _target;

	public float distance = 4.0f;
	public float height = 2.0f;
	public float angularSmoothLag = 0.3f;
	public float angularMaxSpeed = 25.0f;
	public float heightSmoothLag = 0.3f;
	public float snapSmoothLag = 0.2f;
	public float snapMaxSpeed = 720.0f;
	public float clampHeadPositionScreenSpace = 0.75f;
	public float lockCameraTimeout = 0.2f;

	private Vector3 headOffset = Vector3.zero;
	private Vector3 centerOffset = Vector3.zero;

	private float heightVelocity = 0.0f;
	private float angleVelocity = 0.0f;
	private bool snap = false;

	private float targetHeight = 100000.0f;

	public bool canUseMouseLook = true;
	public float sensitivityX = 15.0f;
	public float sensitivityY = 15.0f;
	public float minimumY = -89.0f;
	public float maximumY = 89.0f;
	private float mouseLookAngleOffsetX = 0.0f;


	public void SetCameraDistance( float fDistance ,float fHeight )
	{
		distance = fDistance;
		height = fHeight;
	}
	
	public void Set( Transform pTarget , Camera pCamera )
	{
		if (!cameraTransform && pCamera.transform ){
			cameraTransform = pCamera.transform;
		}
		
		if (!cameraTransform) {
			Debug.Log("Please assign a camera to the ThirdPersonCamera script.");
		}

		// The camera passed in is always used, whatever the checks above found.
		cameraTransform = pCamera.transform;
		_target = pTarget;
		if (_target){

		}
		headOffset = centerOffset;
		// The head point is half a unit above the target's pivot, since centerOffset is zero.
		headOffset.y = 0.5f;

	}
	

	
	void DebugDrawStuff () {
		Debug.DrawLine(_target.position, _target.position + headOffset);
	}

	/// <summary>
	/// Both angles are wrapped into 0..360 and the shorter way round is taken, so the result is at
	/// most 180, e.g. 350 and 10 give 20.
	/// </summary>
	float AngleDistance (float a, float b) {
		a = Mathf.Repeat(a, 360.0f);
		b = Mathf.Repeat(b, 360.0f);
		
		return  Mathf.Abs(Mathf.DeltaAngle(a, b));
	}

	void Apply ( Transform dummyTarget ,Vector3 dummyCenter) 
	{
		Vector3 targetCenter = _target.position + centerOffset;
		Vector3 targetHead = _target.position + headOffset;
		
		float originalTargetAngle = _target.eulerAngles.y;
		float currentAngle = cameraTransform.eulerAngles.y;
		
		float targetAngle = originalTargetAngle;
		
		// Add the offset to the target angle
		targetAngle += mouseLookAngleOffsetX;
		
		// It will stop snapping when it reaches the target
		if (snap)
		{
			// Snapping ends once the camera is within 3 degrees of the target's yaw; this frame
			// still damps.
			if (AngleDistance (currentAngle, originalTargetAngle) < 3.0f) snap = false;
			currentAngle = Mathf.SmoothDampAngle (currentAngle, targetAngle, ref angleVelocity, snapSmoothLag, snapMaxSpeed);
		}
		// Normal camera motion
		else 
		{
			// With lockCameraTimeout at its default of 0.2 this never holds; above 0.5 the camera
			// would keep its current yaw.
			if (0.5f < lockCameraTimeout)
				targetAngle = currentAngle;
			
			// Past 160 degrees the camera aims at the opposite side: a current yaw of 0 and a
			// target of 170 give 350, which is 10 degrees away.
			if (AngleDistance (currentAngle, targetAngle) > 160)
				targetAngle += 180;
			
			currentAngle = Mathf.SmoothDampAngle (currentAngle, targetAngle, ref angleVelocity, angularSmoothLag, angularMaxSpeed);
		}
		
		// Damp the height
		targetHeight = targetCenter.y + height;
		float currentHeight = cameraTransform.position.y;
		currentHeight = Mathf.SmoothDamp (currentHeight, targetHeight, ref heightVelocity, heightSmoothLag);
		
		Quaternion currentRotation = Quaternion.Euler (0, currentAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		cameraTransform.position = targetCenter;
		// The yaw rotates Vector3.back, so at yaw 0 and distance 4 the camera sits 4 units down
		// the negative z axis from the center.
		cameraTransform.position += currentRotation * Vector3.back * distance;
		
		// Set the height of the camera
		Vector3 temp = cameraTransform.position;
		temp.y = currentHeight;
		cameraTransform.position = temp;
		SetUpRotation(targetCenter, targetHead);
	}

	public void LateUpdate ( Transform pTarget ) 
	{
		Apply(pTarget, Vector3.zero);
	}
	
	void Cut (Transform dummyTarget, Vector3 dummyCenter) {
		// Makes snapping near instant for one Apply, then restores the saved lags and speed.
		float oldHeightSmoothLag = heightSmoothLag;
		float oldSnapMaxSpeed = snapMaxSpeed;
		float oldSnapSmooothLag = snapSmoothLag;
		
		snapMaxSpeed = 10000;
		snapSmoothLag = 0.001f;
		heightSmoothLag = 0.001f;
		
		snap = true;
		Apply (GameObject.Find("MYCHAR").transform, Vector3.zero);
		
		heightSmoothLag = oldHeightSmoothLag;
		snapMaxSpeed = oldSnapMaxSpeed;
		snapSmoothLag = oldSnapSmooothLag;
	}
	
	void SetUpRotation ( Vector3 centerPos, Vector3 headPos ) {
		Vector3 cameraPos = cameraTransform.position;
		Vector3 offsetToCenter = centerPos - cameraPos;
		
		Quaternion yRotation = Quaternion.LookRotation(new Vector3(offsetToCenter.x, 0, offsetToCenter.z));
		// Looking along this offset pitches the camera down: a distance of 4 and a height of 2
		// give about 26.6 degrees.
		Vector3 relativeOffset = Vector3.forward * distance + Vector3.down * height;
		cameraTransform.rotation = yRotation * Quaternion.LookRotation (relativeOffset);
		
		
		// Calculate the necessary rotation to center the head
		Ray originalCenterRay = cameraTransform.camera.ViewportPointToRay( new Vector3(0.5f,0.5f,1));
		Ray centerRay = cameraTransform.camera.ViewportPointToRay ( new Vector3(0.5f,clampHeadPositionScreenSpace,1));
		Vector3 centerRayPos = originalCenterRay.GetPoint( distance);
		Vector3 centerRayPosOffseted = centerRay.GetPoint( distance);
		
		float originalAngle = Vector3.Angle( originalCenterRay.direction, centerRay.direction );
		
		// This is degrees per world unit between the screen center ray and the ray at
		// clampHeadPositionScreenSpace, both sampled distance units out.
		float newDistance = originalAngle / ( centerRayPos.y - centerRayPosOffseted.y);
		
		float requiredLift = (newDistance * (centerRayPos.y - centerPos.y)) - 0;
		
		// The camera pitches up only when the lift reaches the angle between the two rays, and
		// then only by the excess.
		if (requiredLift < originalAngle)
		{
			requiredLift = 0;
		}
		else
		{
			requiredLift -= originalAngle;		
			cameraTransform.rotation *= Quaternion.Euler(-requiredLift, 0, 0);		
		}
	}
	
	Vector3 GetCenterOffset ()  {
		return centerOffset;
	}

}
