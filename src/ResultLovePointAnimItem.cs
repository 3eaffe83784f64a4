/*
 * Animates a love-point icon that flies from a random point within 500 units to the centre of its
 * parent. After half a second it asks the result panel to remove it. Each image trails the one
 * before it by a tenth of the duration and fades out, which gives a short streak.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultLovePointAnimItem : MonoBehaviour
{
	[SerializeField] private Image[] images;

    private const float randomRange = 500f;
    private const float MoveDuration = 0.5f;

    private float startTime;
    private Vector3 startPos;
    // Use this for initialization
    void Start()
    {
        setImagePos(Random.insideUnitCircle * randomRange);
        startPos = images[0].transform.localPosition;
        startTime = Time.time;
    }

    void setImagePos(Vector3 pos)
    {
		foreach(var image in images) {
			image.transform.localPosition = pos;
		}
    }

    void Update()
    {
        float dt = Time.time - startTime;
        float t = dt / MoveDuration;
		if(t >= 1f) {
			GUIManagerEx.Instance.GetPanel<ResultPanel>().DestroyLovePoint(this);
			return;
		}

		updateMove(t);
    }

	void updateMove(float val) {
		for(int i=0;i < images.Length;i++) {
			float t = val - (i * 0.1f);
			t = Mathf.Clamp(t, 0f, 1f);
			images[i].transform.localPosition = Vector3.Lerp(startPos, Vector3.zero, t);
			Color cl = images[i].color;
			// At val 0.5, image 2 gets an alpha of 1 - 0.5 - 0.2 + 0.2 = 0.5. The +0.2 keeps the
			// leading images fully opaque at first.
			cl.a = Mathf.Clamp(1f - val -(i * 0.1f) + 0.2f, 0f, 1f);
			images[i].color = cl;
		}
	}
}
