/*
 * A result step that shows the distance travelled, with three decimal places, on digit images.
 */
using UnityEngine;

public class ResultDirectionBestScore : ResultDirectionBase
{
	[SerializeField] private NumericToImageUGUI scoreText;

	public override void StartDirection()
    {
		base.StartDirection();
		float distanceScore = ScoreMgr.Instance.PathedDistance;
		
		scoreText.SetNumber(distanceScore, 3);
    }
}
