/*
 * Jitters the object's local position around the rest position captured in Start, offsetting each
 * axis by up to shakeSense, for shakeTime seconds.
 */
using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour
{
	private Vector3 myLocalPosition = Vector3.zero;
	
	private void Start()
	{
		myLocalPosition = transform.localPosition;
	}	
	
	public void PlayCameraShake()
	{
		transform.localPosition = myLocalPosition;
		// Resetting to rest and stopping any running shake first lets a new call start cleanly
		// from rest, not from a shifted spot.
		StopAllCoroutines();
		StartCoroutine(CameraShakeProcess(2f, 2f));
	}
	
	
	IEnumerator CameraShakeProcess(float shakeTime, float shakeSense)
	{
		float deltaTime = 0;
		
		while( deltaTime < shakeTime )
		{
			deltaTime += Time.deltaTime;
			
			Vector3 pos = Vector3.zero;
			pos.x = Random.Range( -shakeSense, shakeSense);
			pos.y = Random.Range( -shakeSense, shakeSense);
			pos.z = Random.Range( -shakeSense, shakeSense);
			
			transform.localPosition = myLocalPosition + pos;
			
			yield return new WaitForEndOfFrame();
		}
		
		transform.localPosition = myLocalPosition;
	}
}
