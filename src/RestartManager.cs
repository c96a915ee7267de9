/*
 * Starts a new round: restrart resumes time, destroys every house and glue piece and empties their
 * lists, then returns the crane, camera, score, combo, UI panels and item flags to their starting
 * values. It finishes by calling PhaseTitle.instance.initial().
 */
using UnityEngine;

public class RestartManager : MonoBehaviour {
    public static RestartManager instance;

    public bool isRestart;

    public bool isRespawn;

	// Use this for initialization
	void Start () {
        // Assigned in Start rather than Awake, so instance stays null until this object's Start
        // has run.
        instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// 再来一局
    /// </summary>
    public void restrart()
    {
        // Sets time back to normal speed in case it was slowed or paused.
        Time.timeScale = 1;
        for (int i = 0; i < Create.instance.housePool.Count; i++)
        {
            Destroy(Create.instance.housePool[i].gameObject);
        }
        // The list is emptied right after destroying the houses so it holds no references to
        // objects that are being destroyed.
        Create.instance.housePool.RemoveRange(0, Create.instance.housePool.Count);
        if (Items.instance.fixedPool.Count > 0)
        {
            for (int i = 0; i < Items.instance.fixedPool.Count; i++)
            {
                Destroy(Items.instance.fixedPool[i].gameObject);
            }
            Items.instance.fixedPool.RemoveRange(0, Items.instance.fixedPool.Count);
        }
        Items.instance.aimTransform.gameObject.SetActive(false);
        // Sends the camera's target back to the origin at z = -10.
        CameraManager.instance.targetPos = new Vector3(0, 0, -10);
        CraneMove.instance.moveType = 1;
        CraneMove.instance.isLeft = false;
        // Sets the hooks back to -5 and 5 degrees about z.
        CraneMove.instance.LeftHook.localEulerAngles = new Vector3(CraneMove.instance.LeftHook.localEulerAngles.x, CraneMove.instance.LeftHook.localEulerAngles.y, -5);
        CraneMove.instance.RightHook.localEulerAngles = new Vector3(CraneMove.instance.RightHook.localEulerAngles.x,CraneMove.instance.RightHook.localEulerAngles.y, 5);
        CraneMove.instance.isRight = false;
        Create.instance.isStart = true;
        Create.instance.isCreate = true;
        Score.instance.Level = 0;
        Score.instance.comboNum = 0;
        Score.instance.comboIma.fillAmount = 0;
        Wasted.instance.isOn = true;
        CraneMove.instance.isOn = true;
        isRestart = false;
        CreateRibbon.instance.IsEnter = false;
        ComboAnimation.instance.comboNum = 0;
        UI.instance.ShareFackBook.anchoredPosition = new Vector2(-58f,133f);
        UI.instance.Hint2.anchoredPosition = new Vector2(0,0);
        // Moves the counting menu to 10000, 10000, far outside the normal view.
        UI.instance.countingMenu.anchoredPosition = new Vector2(10000f, 10000f);
        Score.instance.preBestPos.gameObject.SetActive(true);
        // Clears the slow flag so slow can be bought again in the new round.
        Items.instance.isSlow = false;
        AirPlane.instance.level = 10;
        UFO.instance.level = 70;
        Score.instance.LevelTxt.text = string.Empty;
        PhaseTitle.instance.initial();
    }
}
