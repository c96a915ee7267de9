/*
 * Shows a pulsing phase title each time the level reaches the next multiple of 30, starting at 30.
 * When Score.Level equals level, Update shows the title and records one pending pass in times.
 * Once the top house in Create.housePool has settled upright, that pass is consumed by re-syncing
 * level and calling Items.ComboFixed. After the score moves past that level with no pass pending,
 * phaseLevel advances and the next trigger becomes phaseLevel * 30. FixedUpdate pulses the title's
 * scale between 0.9 and 1 while the title is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhaseTitle : MonoBehaviour
{
    public static PhaseTitle instance;
    public Transform Title;
    public Image TitleImage;

    public Text LevelText;
    public Font font;
    public Font phaseFont;

    public bool add;
    public bool isOn;

    public int times;
    private float scale;

    public int level;
    public int phaseLevel;

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        initial();
    }

    // Update is called once per frame
    void Update()
    {
        if (!isOn)
        {
            if (Score.instance.Level == level)
            {
                isOn = true;
                LevelText.font = phaseFont;
                Title.gameObject.SetActive(true);
                times++;
            }
        }

       if(isOn)
       {
            
            // Hiding needs both a level change and no pending pass; at phaseLevel 1, for example,
            // the next trigger becomes 2 * 30 = 60.
            if (Score.instance.Level != level)
            {
                if (Title.gameObject.activeSelf && times <= 0)
                {
                    phaseLevel += 1;
                    level = phaseLevel * 30;
                    LevelText.font = font;
                    isOn = false;
                    Title.gameObject.SetActive(false);
                }
            }
       }

        // Indexes the last house, so housePool must not be empty while times is positive; the tilt
        // test matches the drop check in Create.Update.
        if (times > 0)
        {
            if(!Create.instance.housePool[Create.instance.housePool.Count - 1].GetComponent<Unit>().isActive)
            {
                if ((Create.instance.housePool[Create.instance.housePool.Count - 1].localEulerAngles.z < 5 && Create.instance.housePool[Create.instance.housePool.Count - 1].localEulerAngles.z >= 0) ||
               Create.instance.housePool[Create.instance.housePool.Count - 1].localEulerAngles.z > 355 && Create.instance.housePool[Create.instance.housePool.Count - 1].localEulerAngles.z <= 360 ||
                Create.instance.housePool[Create.instance.housePool.Count - 1].localEulerAngles.z < 0)
                {
                    level = Score.instance.Level;
                    times--;
                    Items.instance.ComboFixed();
                }
            }
        }
    }

    /// <summary>
    /// Grows by 0.005 per physics step until x reaches 1, then shrinks to 0.9 and repeats. On the
    /// step where growth stops, the shrink is applied in the same call, so the two cancel out.
    /// </summary>
    private void FixedUpdate()
    {
        if (isOn)
        {

            if (add)
            {
                Title.localScale = new Vector3(Title.localScale.x + scale, Title.localScale.y + scale, 1);
            }

            if (Title.localScale.x >= 1 && add)
            {
                add = false;
            }

            if (!add)
            {
                Title.localScale = new Vector3(Title.localScale.x - scale, Title.localScale.y - scale, 1);
            }

            if (Title.localScale.x <= 0.9 && !add)
            {
                add = true;
            }
        }
    }

    /// <summary>
    /// Resets to the first phase: title hidden at scale 1 and set to shrink first, with the trigger
    /// level at 30.
    /// </summary>
    public void initial()
    {
        times = 0;
        add = false;
        scale = 0.005f;
        Title.localScale = new Vector3(1f, 1f, 1f);
        Title.gameObject.SetActive(false);
        isOn = false;
        phaseLevel = 1;
        level = 30;
    }
}
