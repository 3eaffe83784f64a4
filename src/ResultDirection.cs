/*
 * Plays a list of result animations one after another. EnqueueDirection stores the list of
 * direction types. DequeueDirection starts the first one after waiting for the end of a frame.
 * Each animation reports back through OnEndDirection, which starts the next one or, once the list
 * is empty, closes the result direction on ResultPanel. Only the direction of the current type is
 * active at a time.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ResultDirection : SubPanelBase {

    [SerializeField] private ResultDirectionBase[] resultDirections;

    private ResultDirectionBase currentResultDirection;

    /// <summary>
    /// Holds the caller's list reference itself and removes entries from it as they play, so the
    /// caller's list shrinks too.
    /// </summary>
    private System.Collections.Generic.List<ResultDirectionType> currentResultDirectionQueue;

    private void Awake() {
        this.initDirections();
    }

    private void initDirections() {
        foreach (var d in this.resultDirections) {
            d.transform.localPosition = Vector3.zero;
        }
    }

    private void SetVisibleDirection(ResultDirectionType type) {
        for (int i = 0; i < this.resultDirections.Length; i++) {
            // Direction types double as indexes into resultDirections, so the array order must
            // follow the enum.
            this.resultDirections[i].gameObject.SetActive(i == (int)type);
        }
    }

    private void StartDirection(ResultDirectionType type) {
        this.SetVisibleDirection(type);
        this.currentResultDirection = this.resultDirections[(int)type];
        this.currentResultDirection.StartDirection();
    }

    public void OnEndDirection() {
        this.currentResultDirection = null;

        // With no list ever set, finishing a direction does nothing further.
        if (this.currentResultDirectionQueue == null) {
            return;
        }

        if (this.currentResultDirectionQueue.Count <= 0) {
            GUIManagerEx.Instance.GetPanel<ResultPanel>().CloseResultDirection();
        } else {
            this.DequeueDirection();
        }
    }

    public void OnPressResultDirection() {
        if (this.currentResultDirection) {
            this.currentResultDirection.OnPressed();
        }
    }


    public void EnqueueDirection(System.Collections.Generic.List<ResultDirectionType> list) {
        this.currentResultDirectionQueue = list;
    }

    public void DequeueDirection() {
        if (this.currentResultDirectionQueue.Count > 0) {
            this.StartCoroutine(this.coroutineDequeueDirection());
        }
    }

    private IEnumerator coroutineDequeueDirection() {
        this.SetDirectionPos(Vector3.zero);

        // Positions are reset, then starting the next direction waits until the end of the current
        // frame.
        yield return new WaitForEndOfFrame();

        this.StartDirection(this.currentResultDirectionQueue[0]);
        this.currentResultDirectionQueue.RemoveAt(0);
    }

    public bool HasDirection() {
        if (this.currentResultDirectionQueue == null) {
            return false;
        }

        return this.currentResultDirectionQueue.Count > 0;
    }

    private void Update() {
        this.SetDirectionPos(Vector3.zero);
    }

    private void SetDirectionPos(Vector3 pos) {
        foreach (var d in this.resultDirections) {
            d.transform.localPosition = pos;
        }
    }

}
