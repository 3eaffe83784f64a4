/*
 * Moves a door body back and forth between two marker transforms on a timed four-phase cycle, and
 * only while the game is in the InGame state. SetState records the phase length and start time.
 * Update moves the body during the two move phases and switches to the next phase once that length
 * has passed. Init starts the cycle with closing, and one full cycle takes 1 + 3 + 2 + 0.5 = 6.5
 * seconds. Time.time keeps running outside InGame, so a phase can be over as soon as play resumes.
 */
using UnityEngine;

public class Door : StageObjectBase
{
	private enum State
	{
		closeStay,
		openStay,
		closeMove,
		openMove,
	}

	private const float openMoveDuration = 2f;
	private const float closeMoveDuration = 1f;

	private const float openStayDuration = 0.5f;
	private const float closeStayDuration = 3f;

	[SerializeField]
	private Transform closePos;
	[SerializeField]
	private Transform openPos;
	[SerializeField]
	private Rigidbody doorOBj;
	
	private State state;
	
	private float currentStateDuration;
	private float currentStateStartTime;

	public override void Init()
	{
		base.Init();

		SetState( State.closeMove);
	}

	private void SetState(State nextState)
	{
		switch(nextState)
		{
			case State.closeMove : currentStateDuration = closeMoveDuration; break;
			case State.closeStay : currentStateDuration = closeStayDuration; break;
			case State.openMove  : currentStateDuration = openMoveDuration;  break;
			case State.openStay  : currentStateDuration = openStayDuration;  break;
		}

		currentStateStartTime = Time.time;
		state = nextState;
	}

	void Update()
	{
		if( SingletonMonoBehaviour<GameMgr>.Instance.state != GameState.InGame )
		{
			return;
		}

		switch( state)
		{
			case State.closeMove:
				// This is the fraction of the phase that has elapsed, clamped to 0..1. For
				// example, 0.5 s into the 1 s close gives 0.5, which puts the door halfway from
				// open to closed. On the frame the phase ends, the value clamps to 1, so the door
				// lands exactly on the marker before the switch below.
				var currentClose = Mathf.Clamp((Time.time - currentStateStartTime) / currentStateDuration, 0f, 1f);
				var targetClosePosition = openPos.position + ( closePos.position - openPos.position) * currentClose;
				doorOBj.MovePosition(targetClosePosition);
				break;
			case State.openMove:
				var currentOpen = Mathf.Clamp((Time.time - currentStateStartTime) / currentStateDuration, 0f, 1f);
				var targetOpenPosition = closePos.position + (openPos.position - closePos.position) * currentOpen;
				doorOBj.MovePosition(targetOpenPosition);
				break;
		}

		if(Time.time >= currentStateStartTime + currentStateDuration)
		{
			switch(state)
			{
				case State.closeMove: SetState(State.closeStay); break;
				case State.closeStay: SetState(State.openMove) ; break;
				case State.openMove : SetState(State.openStay) ; break;
				case State.openStay : SetState(State.closeMove); break;
			}
		}
	}
}
