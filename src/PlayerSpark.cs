/*
 * Plays spark particles while velocity magnitude reaches 0.5, stopping them 0.1 seconds after the
 * last such update. StartSpark begins, UpdateSpark refreshes the timestamp, FixedUpdate performs
 * the timed stop.
 */
using UnityEngine;

public class PlayerSpark : MonoBehaviour
{
	private const float SparkStopTimeInterval = 0.1f;
    private const float SparkStartMag = 0.5f;

    [SerializeField]
    private ParticleSystem sparkEffectParent;

	private ParticleSystem[] effects;
	
	private float lastSparkUpdatedTime;
	private bool isSparking;

	// Use this for initialization
	void Start ()
	{
		// Also picks up a ParticleSystem on the parent object itself.
		effects = sparkEffectParent.GetComponentsInChildren<ParticleSystem>();
		
		StopSpark();
	}

	public void StartSpark(Vector3 velocity)
	{
		// Calls before Start are ignored because effects is still null.
		if (effects == null) { return; }

		if (velocity.magnitude >= SparkStartMag) {
			foreach (var effect in effects) {
				effect.Play();
			}

			this.lastSparkUpdatedTime = Time.time;
			isSparking = true;
		}
	}

	public void UpdateSpark(Vector3 velocity)
	{
		// Never starts effects itself, so sparking must first begin through StartSpark.
		if (velocity.magnitude >= SparkStartMag) {
			this.lastSparkUpdatedTime = Time.time;
		}
	}

	public void StopSpark()
	{
		if (effects == null) { return; }

		foreach(var effect in effects) {
			effect.Stop();
		}
		
		isSparking = false;
	}

	void FixedUpdate()
	{
		// Example: last update at 2.00 s stops effects at the first fixed step from 2.10 s.
		if (isSparking && Time.time >= lastSparkUpdatedTime + SparkStopTimeInterval) {
			StopSpark();
		}
	}
}
