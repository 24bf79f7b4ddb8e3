using UnityEngine;

/// <summary>
/// AttachToObject.
/// </summary>
public class unitDrop : MonoBehaviour
{
	public Transform target;
	public Vector3 tarPos;
	
	Transform mTrans;
	Camera mGameCam, mUICam;
	Vector3 mPos;

	void Start ()
	{
		// Without a target there is nothing to follow, so the object removes itself, and Update
		// does not run for the rest of this frame.
		if (target == null) 
		{ 
			enabled = false;
			Destroy(gameObject); 
			return;
		}
		mTrans = transform;
		// The position is captured once, so the object stays over where the target was at Start
		// and does not follow it if it moves.
		tarPos=target.position;
		mGameCam = NGUITools.FindCameraForLayer(target.gameObject.layer);
		mUICam = NGUITools.FindCameraForLayer(gameObject.layer);
	}

	void Update ()
	{

		// Maps a world point through the game camera's viewport into UI camera space. z is forced
		// to -0.1.
		mPos = mGameCam.WorldToViewportPoint(tarPos);
		mPos = mUICam.ViewportToWorldPoint(mPos);
		mPos.z = -0.1f;

		mTrans.position = mPos;
	}
}
