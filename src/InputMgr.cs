/*
 * Holds the current input state for other managers to read: five key flags indexed by InputKey, a
 * mouse vector and an arrow vector. Each frame, Update polls the keyboard and the
 * Horizontal/Vertical axes to refresh the Left, Right and Drift flags and the arrow. It treats
 * Enter or the SelectKey button as a confirm that moves GameMgr from the title into play, or from
 * the result's main sub-panel back to the title.
 */
using UnityEngine;

public enum InputKey
{
    Up, Down, Left, Right, Drift
}

//入力クラス
public class InputMgr : ManagerBase<InputMgr> {

    private Vector2 InputMouse = new Vector2();

	/// <summary>
	/// Sized to the five InputKey members; GetKey and SetKey index it by the enum's integer value.
	/// </summary>
	private bool[] inputKey = new bool[5];

	private Vector2 InputArrow = new Vector2();

	//入力初期化
    public void ResetMouse(){
		InputMouse = Vector2.zero;
	}
	//入力情報取得（読み取り)
    public Vector2 GetMouse(){
		return InputMouse;
	}

    public void SetMouse(Vector2 axis)
    {
        InputMouse = axis;
    }

    public void ResetKey(){

        for (int i = 0; i < inputKey.Length; i++)
        {
            inputKey[i] = false;
        }
	}

    public bool GetKey(InputKey key)
    {

        return inputKey[(int)key];
    }
	public void SetKey(InputKey key,bool isDown)
    {
        inputKey[(int)key] = isDown;
    }

	public Vector2 GetArrow()
    {
        return InputArrow;
	}

	//入力ベクトルを設定
	private void SetArrow( Vector2 a){

        InputArrow = a;
	}

	//角度を-180～180の範囲に再設定
	private float ParseAngle(float angle){

		//渡された角度が180度以上
		if( angle >= 180 ){
			angle = angle - 360;
			return angle;
		}

		return angle;
	}

    protected override void Update()
    {
        UpdateKeysPC();	
    }

    private void UpdateKeysPC(){
		
		//キー、及びボタン入力状態取得
		Vector2 axis = new Vector2 (Input.GetAxisRaw ("Horizontal"), Input.GetAxisRaw ("Vertical"));
		
		// Left is true for A, the left arrow key or any negative horizontal axis value; Right
		// mirrors it.
		SetKey (InputKey.Left, (Input.GetKey (KeyCode.A) || Input.GetKey (KeyCode.LeftArrow) || axis.x < 0));
        SetKey(InputKey.Right, (Input.GetKey (KeyCode.D) || Input.GetKey (KeyCode.RightArrow) || axis.x > 0));
		SetKey (InputKey.Drift, Input.GetKey (KeyCode.Space));
		
		//入力ベクトルを算出し、arrow値に変換
		Vector2 tmpArrow;
		tmpArrow = new Vector2();
		if (GetKey(InputKey.Left)){ tmpArrow.x--; }
		if (GetKey(InputKey.Right)){ tmpArrow.x++; }
		// Up and Down change only through SetKey called from elsewhere; the polling here sets only
		// Left, Right and Drift.
		if (GetKey(InputKey.Up)){ tmpArrow.y++; }
		if (GetKey(InputKey.Down)){ tmpArrow.y--;}
		SetArrow(tmpArrow);
        // The stored arrow ends up as the raw axis pair, so GetArrow returns e.g. (-1, 0) for a
        // full left press.
        InputArrow = axis;

        //コントローラ対応
        if (Input.GetButtonDown("SelectKey") || Input.GetKeyDown(KeyCode.Return))
        {
            switch (SingletonMonoBehaviour<GameMgr>.Instance.state)
            {
                case GameState.Title:
                    SingletonMonoBehaviour<GameMgr>.Instance.OnInitGame();
                    break;
                case GameState.Result:
                    var currentSubPanel = SingletonMonoBehaviour<GUIManagerEx>.Instance.GetPanel<ResultPanel>().GetCurrentSubPanel();
                    // From Result, confirm goes back to the title only on the Main sub-panel, so
                    // confirming on any other sub-panel has no effect.
                    if (currentSubPanel == ResultSubPanelEnum.Main)
                    {
                        SingletonMonoBehaviour<GameMgr>.Instance.OnInitTitle();
                        break;
                    }
					else
						break;
			}
		}

        //オキュラス対応
        if (SingletonMonoBehaviour<GameMgr>.Instance.state == GameState.Title && SingletonMonoBehaviour<CameraMgr>.Instance.isPlayerCameraTypeOculus())
        {
            // This only logs; no orientation is reset here.
            if (Input.GetKeyDown(KeyCode.Backspace) || SingletonMonoBehaviour<CameraMgr>.Instance.isPlayerCameraTypeOculus() && Input.GetButtonDown("OculusCameraReset"))
            {
                Debug.Log("Reset Orientation");
            }
        }
    }
}
