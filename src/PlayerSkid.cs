/*
 * Keeps a skid trail until StartDestruct, then destroys it once its trail time has passed so the
 * mark fades first; -1 means no destruction is scheduled.
 */
using UnityEngine;

public class PlayerSkid : MonoBehaviour
{
	[SerializeField] private TrailRenderer	trail;

	private float	willDestroyTime = -1;

	//=============================================================
	public void StartDestruct ()
	{
		willDestroyTime = Time.time + trail.time;
	}

	//=============================================================
	private void Update ()
	{
		if (willDestroyTime == -1)
		{
			return;
		}
		if (Time.time >= willDestroyTime)
		{
			Destroy (gameObject);
		}
	}
}
