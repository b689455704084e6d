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
		this.maxFrames = 300;
		this.body = base.GetComponent<Rigidbody>();
		this.indexVal = 0;
		RewindObjectsTimeKeeper.IndexIcrementBool = false;
		this.RewindPlayClick();
		// Invoke finds the method by its name, so renaming RewindPlayClick breaks this second
		// reset after 1.5 seconds.
		base.Invoke("RewindPlayClick", 1.5f);
	}
	public void Draging()
	{
		this.isRewinding = true;
		this.Rewind();
	}
	private void Update()
	{
		// No frames are recorded while OnTenter1.rewindBool is set, so a rewind cannot overwrite
		// the stored history.
		if (OnTenter1.rewindBool)
		{
			return;
		}
		if (this.elapsedTime < (float)this.maxElapsedTime)
		{
			this.elapsedTime += Time.deltaTime;
		}
		this.isRewinding = false;
		if (!this.isRewinding)
		{
			this.positions.Add(base.transform.localPosition);
			this.rotations.Add(base.transform.localEulerAngles);
			this.velocities.Add(this.body.velocity);
			if (this.indexVal < this.maxFrames)
			{
				this.indexVal++;
			}
			if (this.indexVal >= this.maxFrames)
			{
				RewindObjectsTimeKeeper.IndexIcrementBool = true;
			}
		}
		// Once maxFrames is reached, each new frame drops the oldest one, so the three lists keep
		// the same fixed length.
		if (this.indexVal >= this.maxFrames && !this.isRewinding)
		{
			this.positions.RemoveAt(0);
			this.rotations.RemoveAt(0);
			this.velocities.RemoveAt(0);
		}
	}
	private void Rewind()
	{
		if (this.indexVal > 0)
		{
			base.transform.localPosition = this.positions[this.indexVal];
			base.transform.localEulerAngles = this.rotations[this.indexVal];
			this.body.velocity = this.velocities[this.indexVal];
		}
	}
	public void RewindPlayClick()
	{
		// Putting indexVal back in step with the recorded frames, unpausing and clearing rewindBool
		// lets Update resume recording.
		this.indexVal = this.positions.Count;
		if (Time.timeScale == 0f)
		{
			Time.timeScale = 1f;
		}
		OnTenter1.rewindBool = false;
		this.GamplayScript.RewindPlayClick();
		base.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
	}
}
