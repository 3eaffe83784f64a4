/*
 * Starts a skid trail parented to this object along with its audio; EndSkid detaches the trail so
 * it stays where drawn while it fades and destroys itself. EndSkid needs a prior StartSkid.
 */
using UnityEngine;

public class PlayerSkidSpawner : MonoBehaviour
{
	[SerializeField] private PlayerSkid trailPrefab;

	private PlayerSkid	currentSkid;
	private AudioSource skidAudio;

	//=============================================================
	private void Start ()
	{
		skidAudio = GetComponent<AudioSource> ();
	}

	//=============================================================
	public void StartSkid ()
	{
		currentSkid = Instantiate (trailPrefab, transform.position, transform.rotation);
		currentSkid.transform.parent = transform;
		skidAudio.Play ();
	}

	//=============================================================
	public void EndSkid ()
	{
		currentSkid.transform.parent = null;
		currentSkid.StartDestruct ();
		skidAudio.Stop ();
	}
}
