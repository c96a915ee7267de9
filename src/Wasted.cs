/*
 * Each frame while isOn, checks whether a recent block has fallen below Items.instance.downBorder
 * and, if so, opens the game-over menu. It stops the phase title and crane, shakes the camera and
 * plays the death music. It shows the respawn price for the theme, enables the money respawn only
 * with at least 1000 money and resets the countdown text to 8. Clearing isOn makes this run once
 * until something sets it back.
 */
using UnityEngine;
using UnityEngine.UI;

public class Wasted : MonoBehaviour
{
    public static Wasted instance;
    public Transform moneyRespawn;
    public Transform moneyRespawn50;
    public bool isOn;
    void Awake()
    {
        instance =this;
    }
    void Start()
    {
        isOn=true;
    }
    void Update()
    {
        if(isOn)
        {
            // With more than two blocks, either of the two newest can trigger game over.
            if(Create.instance.housePool.Count>2)
            {
                if (Create.instance.housePool[Create.instance.housePool.Count-1].position.y < Items.instance.downBorder||Create.instance.housePool[Create.instance.housePool.Count-2].position.y < Items.instance.downBorder)
                {
                    PhaseTitle.instance.isOn=false;
                    CameraManager.instance.isShake=true;
                    UI.instance.WastedMenu.SetActive(true);
                    // Theme 4 shows moneyRespawn50 instead of moneyRespawn, matching the choice
                    // ThemeManage makes for its own pair.
                    if(ThemeManage.instance.num==4)
                    {
                        moneyRespawn50.gameObject.SetActive(true);
                        moneyRespawn.gameObject.SetActive(false);
                    }
                    else
                    {
                        moneyRespawn.gameObject.SetActive(true);
                        moneyRespawn50.gameObject.SetActive(false);
                    }
                    CraneMove.instance.isOn=false;
                    AudioManager.instance.ChangeMusic(AudioManager.Music.death);
                    // For example, 999 money disables and grays the money respawn, while 1000
                    // enables it.
                    if(Score.instance.Money<1000)
                    {
                        UI.instance.MRespawnBtn.enabled=false;
                        UI.instance.MRespawnImage.color=Color.gray;
                    }
                    else
                    {
                        UI.instance.MRespawnBtn.enabled=true;
                        UI.instance.MRespawnImage.color=Color.white;
                    }
                    BoomAnima.instance.counting.text = 8.ToString();
                    UI.instance.fire.SetActive(true);
                    CraneMove.instance.moveType=0;
                    // The fallen block (the newest one if both fell) leaves the pool before the
                    // camera target is set, so the camera aims 1.5 above the new top block.
                    Create.instance.housePool.RemoveAt(Create.instance.housePool[Create.instance.housePool.Count-1].position.y < Items.instance.downBorder?Create.instance.housePool.Count-1:Create.instance.housePool.Count-2);
                    CameraManager.instance.targetPos=new Vector3(CameraManager.instance.targetPos.x,
                    Create.instance.housePool[Create.instance.housePool.Count-1].position.y+1.5f,CameraManager.instance.targetPos.z);
                    isOn=false;
                }
            }
            else if(Create.instance.housePool.Count==2)
            {
                if (Create.instance.housePool[1].position.y < Items.instance.downBorder)
                {
                    PhaseTitle.instance.isOn=false;
                    CameraManager.instance.isShake=true;
                    UI.instance.WastedMenu.SetActive(true);
                    if(ThemeManage.instance.num==4)
                    {
                        moneyRespawn50.gameObject.SetActive(true);
                        moneyRespawn.gameObject.SetActive(false);
                    }
                    else
                    {
                        moneyRespawn.gameObject.SetActive(true);
                        moneyRespawn50.gameObject.SetActive(false);
                    }
                    CraneMove.instance.isOn=false;
                    AudioManager.instance.ChangeMusic(AudioManager.Music.death);
                    if(Score.instance.Money<1000)
                    {
                        UI.instance.MRespawnBtn.enabled=false;
                        UI.instance.MRespawnImage.color=Color.gray;
                    }
                    else
                    {
                        UI.instance.MRespawnBtn.enabled=true;
                        UI.instance.MRespawnImage.color=Color.white;
                    }
                    BoomAnima.instance.counting.text = 8.ToString();
                    UI.instance.fire.SetActive(true);
                    CraneMove.instance.moveType=0;
                    isOn=false;
                }
            }
        }
    }
}
