/*
 * Shows a count as the first N of a row of light objects. Each change is either applied at once or
 * stepped toward the target over frames. Each light is either toggled on and off or faded through
 * its CanvasRenderer alpha. SetLight records the target, and Update drives the stepping and, in
 * fade mode, the per-frame alpha blend.
 */
using UnityEngine;

public class ParamRedLight : MonoBehaviour {

    [SerializeField] public GameObject[] Lights;

    /// <summary>
    /// Per-light on/off target used only in fade mode, where lightFade reads it every frame instead
    /// of the objects being toggled.
    /// </summary>
    private bool[] isLightList;

    private int targetLightNum;

    private float currentLightNum;

    private bool isAnim;

    private bool isFade;

    private float lightChangeSpeed = 5f;

    private void Awake() {
        this.isLightList = new bool[this.Lights.Length];
    }

    public void SetLight(int num, bool immediate = true, bool fade = false) {
        this.targetLightNum = num;

        this.isFade = fade;

        if (immediate) {
            this.isAnim = false;
            this.currentLightNum = num;

            this.SetLightNow(num);

        } else {
            this.isAnim = true;
        }


    }

    private void SetLightNow(int num) {

        for (int i = 0; i < this.Lights.Length; i++) {

            if (this.isFade) {

                this.isLightList[i] = i < num;

            } else {
                this.Lights[i].SetActive(i < num);
            }
        }
    }

    private void Update() {

        if (this.isFade) {
            lightFade();
        }

        if (!this.isAnim) {
            return;
        }

        float delta = this.currentLightNum - this.targetLightNum;

        // Stops once within one light of the target: current 3.2 and target 4 give delta -0.8, so
        // it snaps to 4.
        if (Mathf.Abs(delta) <= 1) {
            this.isAnim = false;
            this.SetLightNow(this.targetLightNum);
            return;
        }

        this.currentLightNum += (delta < 0 ? this.lightChangeSpeed : -this.lightChangeSpeed) * Time.deltaTime;
        this.SetLightNow(Mathf.RoundToInt(this.currentLightNum));
    }

    void lightFade() {

        for (int i = 0; i < this.Lights.Length; i++) {
            var star = this.Lights[i];
            var on = this.isLightList[i];

            var image = star.GetComponent<CanvasRenderer>();
            Color col = image.GetColor();

            // Moves alpha 20% of the remaining way each frame, so how fast it fades depends on the
            // frame rate.
            col.a = Mathf.Lerp(col.a, on ? 1f : 0f, 0.2f);
            image.SetColor(col);
        }
    }
}
