/*
 * Base for one result-screen step that moves through fade-in, fixed and fade-out. Each state
 * change also sets the Animator's integer State parameter. A press during fade-in skips to fixed,
 * a press while fixed starts fade-out, and fade-out completion sets the state to NONE and reports
 * to the director. The object deactivates itself in Awake, so it stays hidden until something
 * activates it.
 */
using UnityEngine;
using System.Collections;

public class ResultDirectionBase : MonoBehaviour
{
	/// <summary>
	/// The values 0 to 2 are what the Animator's State parameter receives, so their order must
	/// match the animator's transitions.
	/// </summary>
	protected enum AnimState {
		FadeIn,
		Fixed,
		Fadeout,
	}
    [SerializeField] protected Animator anim;
    [SerializeField] protected ResultDirection director;

    public DirectionState state { get; protected set; }

    protected virtual void Awake() {
        gameObject.SetActive(false);
    }

	public virtual void StartDirection() {
		SetState(DirectionState.FadeIn);
		SetAnimState(AnimState.FadeIn);
		StartCoroutine(coroutineDisable1Frame());
	}

	IEnumerator coroutineDisable1Frame() {
		var startPos = transform.position;
		// For the first frame the object is moved 10000 units along each axis and put back at the
		// end of the frame, so that frame is drawn far away.
		transform.position = Vector3.one * 10000f;
		yield return new WaitForEndOfFrame();
		transform.position = startPos;
	}


	void SetState(DirectionState nextState){
		state = nextState;
	}	
    
	public virtual void OnPressed()
	{	
		switch (state)
		{
		case DirectionState.FadeIn:
			SetFixedPosition();
			break;
		case DirectionState.Fixed:
			StartFadeOut();
			break;
		}
	}

    public virtual void SetFixedPosition()
    {
        SetState(DirectionState.Fixed);
		SetAnimState(AnimState.Fixed);
    }

	public virtual void OnFadeInComplete() {
		SetFixedPosition();
	}

	public virtual void OnFadeOutComplete() {
		SetState(DirectionState.NONE);
		director.OnEndDirection();
	}

	protected virtual void StartFadeOut() {
		SetState(DirectionState.FadeOut);
		SetAnimState(AnimState.Fadeout);
	}

	void SetAnimState(AnimState nextState)
	{
		anim.SetInteger("State", (int)nextState);
	}
}
