/*
 * Drives the main camera's shake, orthographic zoom and horizontal follow, each started by a
 * notification registered in Start and advanced every frame in Update. DoShake snapshots the
 * camera pose and sets an intensity that Update spends as random offset until it reaches zero. The
 * two zoom handlers start a half-second smoothstep between sizes 5 and 2.7. CameraFollowObject
 * stores the sender so Update can track its x position.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {
	
	private float zoomOutSize = 5f;
	private float zoomInSize = 2.7f;
	
	/// <summary>
	/// elapsed is normalized zoom progress from 0 to 1, shared by zoom in and zoom out; duration is
	/// seconds per zoom.
	/// </summary>
	private float elapsed = 0.0f;
	private float duration = 0.5f;
	
	public bool ZoomIn = false;
	public bool ZoomOut = false;
	public bool Shaking;
	
	private float ShakeDecay;
	private float ShakeIntensity;
	private Vector3 OriginalPos;
	private Quaternion OriginalRot;
	
	public bool followObject = false;
	public GameObject objectToFollow;
	
	// Use this for initialization
	void Start () {
		
		GameManager.Notifications.AddListener(this, "DoShake");
		GameManager.Notifications.AddListener(this, "CameraZoomIn");
		GameManager.Notifications.AddListener(this, "CameraZoomOut");
		
		GameManager.Notifications.AddListener(this, "CameraFollowObject");
		GameManager.Notifications.AddListener(this, "CameraUnfollowObject");
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (ShakeIntensity > 0)
		{
			// Offsets the position by a random point within a sphere of radius ShakeIntensity and
			// jitters each raw quaternion component by up to a fifth of it. Starting at 0.3 and
			// dropping 0.02 per frame, the shake lasts about 15 frames.
			Camera.main.transform.position = OriginalPos + Random.insideUnitSphere * ShakeIntensity; 
			Camera.main.transform.rotation = new Quaternion(OriginalRot.x + Random.Range(-ShakeIntensity,ShakeIntensity)*.2f,
			                                    OriginalRot.y + Random.Range(-ShakeIntensity,ShakeIntensity)*.2f,
			                                    OriginalRot.z + Random.Range(-ShakeIntensity,ShakeIntensity)*.2f,
			                                    OriginalRot.w + Random.Range(-ShakeIntensity,ShakeIntensity)*.2f);
			ShakeIntensity -= ShakeDecay;
		}
		else if (Shaking)
		{
			Shaking = false;
			transform.position = OriginalPos;
			transform.rotation = OriginalRot;
		}
		
		if (ZoomIn)
		{
			// Dividing deltaTime by duration makes elapsed reach 1 after 0.5 s; at 60 fps each
			// frame adds about 0.033, so the zoom takes about 30 frames. Resetting elapsed lets
			// the next zoom start from 0.
			elapsed = elapsed + Time.deltaTime / duration;
			Camera.main.orthographicSize = Mathf.SmoothStep(zoomOutSize, zoomInSize, elapsed);
			if(elapsed > 1.0f) {
				ZoomIn = false;
				elapsed = 0.0f;
			}
		}
		
		if (ZoomOut)
		{
			elapsed = elapsed + Time.deltaTime / duration;
			Camera.main.orthographicSize = Mathf.SmoothStep(zoomInSize, zoomOutSize, elapsed);
			if(elapsed > 1.0f) {
				ZoomOut = false;
				elapsed = 0.0f;
			}
		}
		
		if (followObject)
		{
			// Follows only once the target's local x passes 5, copying its world x while keeping
			// the camera's own y and z.
			if (objectToFollow.transform.localPosition.x > 5.0f)
				transform.position = new Vector3(objectToFollow.transform.position.x, transform.position.y, transform.position.z);
		}
	}
	
	
	public void DoShake()
	{
		OriginalPos = Camera.main.transform.position;
		OriginalRot = Camera.main.transform.rotation;
		ShakeIntensity = 0.3f;
		ShakeDecay = 0.02f;
		Shaking = true;
	}
	
	public void CameraZoomIn()
	{
		ZoomIn = true;
	}
	
	public void CameraZoomOut()
	{
		ZoomOut = true;
		OriginalPos = new Vector3(0, 0, -10);
	}
	
	public void CameraFollowObject(object sender)
	{
		objectToFollow = sender as GameObject;
		followObject = true;
	}
	
	public void CameraUnfollowObject(object sender)
	{
		followObject = false;
	}
}
