/*
 * Records this object's local position, rotation and Rigidbody velocity once per Update while
 * OnTenter1.rewindBool is false. The lists are capped near maxFrames by dropping the oldest
 * sample. Draging restores the sample at indexVal. RewindPlayClick resets indexVal to the sample
 * count, restores normal time, clears rewindBool and frees Rigidbody constraints.
 */
using System.Collections.Generic;
using UnityEngine;


public class RewindObjectsTimeKeeper : MonoBehaviour
{
	public int indexVal;
	private List<Vector3> positions = new List<Vector3>();
	private List<Vector3> rotations = new List<Vector3>();
	private List<Vector3> velocities = new List<Vector3>();
	private float elapsedTime;
	private bool isRewinding;
	private Rigidbody body;
	private int maxFrames = 300;
	private int maxElapsedTime = 4;
	public static bool IndexIcrementBool;
	public GamePlayUI GamplayScript;
	private void Start()
	{
		GamplayScript = FindObjectOfType<GamePlayUI>();
		maxFrames = 300;
		body = GetComponent<Rigidbody>();
		indexVal = 0;
		IndexIcrementBool = false;
		RewindPlayClick();
		// Invoke finds the method by its string name, so renaming RewindPlayClick stops this
		// delayed second call.
		Invoke("RewindPlayClick", 1.5f);
	}
	public void Draging()
	{
		isRewinding = true;
		Rewind();
	}
	private void Update()
	{
		if (OnTenter1.rewindBool)
		{
			return;
		}
		if (elapsedTime < maxElapsedTime)
		{
			elapsedTime += Time.deltaTime;
		}
		// This clears the flag that Draging sets, so recording goes on in every frame where
		// rewindBool is false.
		isRewinding = false;
		if (!isRewinding)
		{
			positions.Add(transform.localPosition);
			rotations.Add(transform.localEulerAngles);
			velocities.Add(body.velocity);
			if (indexVal < maxFrames)
			{
				indexVal++;
			}
			if (indexVal >= maxFrames)
			{
				IndexIcrementBool = true;
			}
		}
		// On the frame indexVal reaches 300 the lists hold 300 samples; dropping one leaves 299,
		// and each later frame adds one and drops one.
		if (indexVal >= maxFrames && !isRewinding)
		{
			positions.RemoveAt(0);
			rotations.RemoveAt(0);
			velocities.RemoveAt(0);
		}
	}
	private void Rewind()
	{
		// When indexVal is 0, the transform and velocity are left unchanged.
		if (indexVal > 0)
		{
			transform.localPosition = positions[indexVal];
			transform.localEulerAngles = rotations[indexVal];
			body.velocity = velocities[indexVal];
		}
	}
	public void RewindPlayClick()
	{
		// Putting indexVal back in step with the recorded frames, unpausing and clearing rewindBool
		// lets Update resume recording.
		indexVal = positions.Count;
		if (Time.timeScale == 0f)
		{
			Time.timeScale = 1f;
		}
		OnTenter1.rewindBool = false;
		GamplayScript.RewindPlayClick();
		gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
	}
}
