/*
 * Holds stage data: a scene component with the stage name, number and object list, and a
 * ScriptableObject with the count.
 */
using UnityEngine;
using System.Collections.Generic;

public class GarekiInformation : MonoBehaviour 
{
	public string StageName;
	public StageGarekiCount GarekiCount;
	public int StageNum;
	public List<GameObject> GarekiList = new List<GameObject>();

}
public class StageGarekiCount : ScriptableObject
{
    public int StageNum; //ステージの番号
    public string StageName;
    public int GarekiCount;//ガレキ数
}
