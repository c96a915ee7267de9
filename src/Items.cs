/*
 * Sells four paid power-ups (aim, line, glue and slow) priced at 200, 400, 600 and 900 coins, and
 * applies their effects to the house stack kept in Create.instance.housePool, whose last entry is
 * treated as the top house. Each frame Update shows a block overlay over every item the player
 * cannot afford, recomputes the camera's world borders and slides the aim marker toward the top
 * house. The click handlers share one pattern: with too few coins and no free charges they open
 * the money-plus UI; otherwise a free charge is first turned into coins, then the price is taken
 * and the balance is saved to PlayerPrefs under "Money". Glue freezes the whole stack, spawns two
 * side pieces into fixedPool and a second later runs RemoveFallen, which destroys houses and
 * pieces that have dropped below the bottom border.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Items : MonoBehaviour {
    /// <summary>
    /// Set in Awake; RemoveFallen and other scripts reach the shared borders and fixedPool through
    /// it.
    /// </summary>
    public static Items instance;

    public Button aimBtn;
    public Button lineBtn;
    public Button fixedBtn;
    public Button slowBtn;

    /// <summary>
    /// Each overlay is shown while Money is below that item's price and hidden once the player can
    /// afford it.
    /// </summary>
    public GameObject aimBlock;
    public GameObject LineBlock;
    public GameObject FixedBlock;
    public GameObject SlowBlock;


    /// <summary>
    /// Placed from WorldToScreenPoint results, so its position is in screen pixels rather than
    /// world units.
    /// </summary>
    public Transform aimTransform;

    public Transform createTransform;

    /// <summary>
    /// Templates that ComboFixed clones 5 units to the left and right of the top house; the clones
    /// are parented under Fixeds.
    /// </summary>
    public Transform FixedL;
    public Transform FixedR;
    public Transform Fixeds;
    /// <summary>
    /// Holds the glue clones; it is created in Start and replaced by a filtered list in
    /// RemoveFallen.
    /// </summary>
    public List<Transform> fixedPool;

    public Transform SlowTransform;

    /// <summary>
    /// Set by a slow purchase and cleared in FixedUpdate once the level has moved far enough past
    /// slowLevel; while it is true, no further slow can be bought.
    /// </summary>
    public bool isSlow;

    private bool isLine;

    private bool isAim;

    private float aimCount;

    /// <summary>
    /// Score level at the moment slow was bought, used to work out when slow expires.
    /// </summary>
    private float slowLevel;

    [HideInInspector]
    public float leftBorder;
    [HideInInspector]
    public float rightBorder;
    [HideInInspector]
    public float topBorder;
    [HideInInspector]
    public float downBorder;

    private float width;
    private float height;

    /// <summary>
    /// Level at which glue was last applied, so glue can be bought only once for any given Level
    /// value.
    /// </summary>
    private int fixedNum = 0;

    /// <summary>
    /// Number of free charges; a handler spends one by adding the item's price to Money just before
    /// the normal charge.
    /// </summary>
    public int freeTime = 0;

    /// <summary>
    /// SmoothDamp keeps its current speed in this field, so it has to persist between frames for
    /// the motion to stay smooth.
    /// </summary>
    public Vector3 velocity = Vector3.zero;//引用用

    public float smoothTime = 0.3f;//缓冲时间

    /// <summary>
    /// Seconds the aim marker stays visible after each purchase.
    /// </summary>
    private float aimCD = 8;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Finds the world-space edges of the camera view at z = 0, taking the view as centred on the
    /// camera. For example, camera x = 0 and top-right x = 3 gives left = -3, right = 3 and width =
    /// 6.
    /// </summary>
    void SetBasicValues()
    {
        //计算各项数据
        Vector3 topRight = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, Mathf.Abs(-Camera.main.transform.position.z)));
        leftBorder = Camera.main.transform.position.x - (topRight.x - Camera.main.transform.position.x);
        rightBorder = topRight.x;
        topBorder = topRight.y;
        downBorder = Camera.main.transform.position.y - (topRight.y - Camera.main.transform.position.y);
        width = rightBorder - leftBorder;
        height = topBorder - downBorder;
    }

    // Use this for initialization
    void Start()
    {
        fixedPool = new List<Transform>();
        freeTime = 0;
        SetBasicValues();
        aimBtn.onClick.AddListener(AimClicked);
        lineBtn.onClick.AddListener(LineClicked);
        fixedBtn.onClick.AddListener(FixedClicked);
        slowBtn.onClick.AddListener(SlowClicked);
    }

    // Update is called once per frame
    void Update()
    {
        // Each threshold below equals the price that the matching click handler checks.
        if (Score.instance.Money >= 200)
        {
            aimBlock.SetActive(false);
        }
        else
        {
            aimBlock.SetActive(true);
        }

        if (Score.instance.Money >= 400)
        {
            LineBlock.SetActive(false);
        }
        else
        {
            LineBlock.SetActive(true);
        }

        if (Score.instance.Money >= 600)
        {
            FixedBlock.SetActive(false);
        }
        else
        {
            FixedBlock.SetActive(true);
        }

        if (Score.instance.Money >= 900)
        {
            SlowBlock.SetActive(false);
        }
        else
        {
            SlowBlock.SetActive(true);
        }

        // Recomputed every frame so the borders follow the camera as it moves.
        SetBasicValues();
        if (aimTransform.gameObject.activeSelf)
        {
            Vector3 target = Camera.main.WorldToScreenPoint(Create.instance.housePool[Create.instance.housePool.Count - 1].transform.position);
            // Only x follows the top house; y stays pinned to createTransform's height.
            aimTransform.transform.position = Vector3.SmoothDamp(aimTransform.transform.position, new Vector3(target.x, createTransform.position.y, 0), ref velocity, smoothTime);
        }
    }

    /// <summary>
    /// Slow ends once Level exceeds slowLevel + 10. For example, if slow was bought at level 4, it
    /// stays on through level 14 and ends when Level reaches 15.
    /// </summary>
    private void FixedUpdate()
    {
        if (isAim)
        {
            aimCount += Time.deltaTime;
            if (aimCount >= aimCD)
            {
                aimCount = 0;
                isAim = false;
            }
        }
        if (isSlow)
        {
            if(slowLevel + 10 < Score.instance.Level)
            {
                isSlow = false;
            }
        }
    }

    //瞄准
    void AimClicked()
    {
        // Without enough coins and with no free charge, the handler opens the coin purchase UI and
        // stops.
        if(Score.instance.Money < 200 && freeTime == 0)
        {
            UI.instance.MoneyPlusClicked();
            return;
        }
        else
        {
            if (freeTime > 0 && Create.instance.canTouch)
            {
                Score.instance.Money += 200;
                freeTime--;
            }
        }
        // A free charge is turned into coins only while touch is allowed, so a blocked touch
        // keeps the charge.
        if (Score.instance.Money >= 200  && Create.instance.canTouch)
        {
            AudioManager.instance.ChangeMusic(AudioManager.Music.key2);
            // The marker first appears directly at the top house's screen x; Update smooths its
            // movement after that.
            aimTransform.gameObject.SetActive(true);
            var target = Camera.main.WorldToScreenPoint(Create.instance.housePool[Create.instance.housePool.Count - 1].transform.position);
            aimTransform.transform.position = new Vector3(target.x, createTransform.position.y, 0);
            Score.instance.Money -= 200;
            Score.instance.MoneyTxt.text = Score.instance.Money.ToString();
            PlayerPrefs.SetInt("Money", Score.instance.Money);
            //重置aim时间
            StopCoroutine("AimSleep");
            StartCoroutine("AimSleep", aimCD);
        }
    }

    /// <summary>
    /// Hides the aim marker after waitTime seconds, unless it is stopped first.
    /// </summary>
    public IEnumerator AimSleep(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        aimTransform.gameObject.SetActive(false);
    }

    //拉齐
    void LineClicked()
    {
        if (Score.instance.Money < 400 && freeTime == 0)
        {
            UI.instance.MoneyPlusClicked();
            return;
        }
        // Acts only when the top house's Unit.isActive is false.
        if (Create.instance.housePool[Create.instance.housePool.Count - 1].GetComponent<Unit>().isActive == false)
        {
            // Accepts a top house tilted less than 5 degrees either way; localEulerAngles reports
            // z from 0 to 360, so 3 and 357 pass while 10 fails.
            if ((Create.instance.housePool[Create.instance.housePool.Count - 1].localEulerAngles.z < 5 && Create.instance.housePool[Create.instance.housePool.Count - 1].localEulerAngles.z >= 0) ||
                (Create.instance.housePool[Create.instance.housePool.Count - 1].localEulerAngles.z > 355 && Create.instance.housePool[Create.instance.housePool.Count - 1].localEulerAngles.z <= 360) || Create.instance.housePool[Create.instance.housePool.Count - 1].localEulerAngles.z < 0)
            {
                Rigidbody2D topBody = Create.instance.housePool[Create.instance.housePool.Count - 1].GetComponent<Rigidbody2D>();
                // A free charge is not used when the top house is already frozen, because the
                // purchase would be refused just below.
                if (freeTime > 0 && Create.instance.canTouch && topBody.constraints != (RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePosition))
                {
                    Score.instance.Money += 400;
                    freeTime--;
                }
                if(Score.instance.Money >= 400 && Create.instance.canTouch)
                {
                    // If the stack is already glued, stop here. No coins are taken, and a free
                    // charge is kept.
                    if(topBody.constraints == (RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePosition))
                    {
                        return;
                    }
                    AudioManager.instance.ChangeMusic(AudioManager.Music.key2);
                    // Gives each unfrozen house a target raised by a growing offset: the first
                    // moves 0 above its current y, the second 0.5, the third 1.0, and each is
                    // moved to x = 0.
                    float i = 0;
                    // Physics2D.gravity is a global setting, so this affects every 2D body in the
                    // scene, not only the stack.
                    Physics2D.gravity = new Vector2(0,0);
                    for (int j = 0; j < Create.instance.housePool.Count; j++)
                    {
                        Rigidbody2D body = Create.instance.housePool[j].GetComponent<Rigidbody2D>();
                        // Frozen (glued) houses are left where they are.
                        if (body.constraints != (RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePosition))
                        {
                            Create.instance.housePool[j].gameObject.tag = "Fly";
                            Create.instance.housePool[j].GetComponent<Unit>().isActive = true;
                            Create.instance.housePool[j].transform.rotation = new Quaternion(0, 0, 0, 0);
                            // The collider is turned off so flying houses pass through each other
                            // while they move to their targets.
                            Create.instance.housePool[j].GetComponent<BoxCollider2D>().enabled = false;
                            Create.instance.housePool[j].GetComponent<Unit>().isLine = true;
                            Create.instance.housePool[j].GetComponent<Unit>().targetPos = new Vector3(0, Create.instance.housePool[j].transform.position.y + i, 0);
                            body.constraints = RigidbodyConstraints2D.FreezeRotation;
                            Animator left = Create.instance.housePool[j].Find("Left").gameObject.GetComponent<Animator>();
                            Animator right = Create.instance.housePool[j].Find("Right").gameObject.GetComponent<Animator>();
                            i += 0.5f;
                            left.SetTrigger("Fly");
                            right.SetTrigger("Fly");
                        }
                    }
                    // The price is taken once, after every eligible house has been started on its
                    // way.
                    Score.instance.Money -= 400;
                    Score.instance.MoneyTxt.text = Score.instance.Money.ToString();
                    PlayerPrefs.SetInt("Money", Score.instance.Money);
                    isLine = true;
                    // Every handler's purchase branch requires canTouch, so no item can be bought
                    // again until it is set back to true.
                    Create.instance.canTouch = false;
                    AudioManager.instance.ChangeMusic(AudioManager.Music.wing);
                }
            }
        }
    }
    //浆糊
    void FixedClicked()
    {
        if (Score.instance.Money < 600 && freeTime == 0)
        {
            UI.instance.MoneyPlusClicked();
            return;
        }

        if (Create.instance.housePool[Create.instance.housePool.Count - 1].GetComponent<Unit>().isActive == false)
        {
            if ((Create.instance.housePool[Create.instance.housePool.Count - 1].localEulerAngles.z < 5 && Create.instance.housePool[Create.instance.housePool.Count - 1].localEulerAngles.z >= 0) ||
                (Create.instance.housePool[Create.instance.housePool.Count - 1].localEulerAngles.z > 355 && Create.instance.housePool[Create.instance.housePool.Count - 1].localEulerAngles.z <= 360) || Create.instance.housePool[Create.instance.housePool.Count - 1].localEulerAngles.z < 0)
            {
                // The fixedNum check limits glue to once per level, and it also keeps a free
                // charge from being spent when glue has already been used on this level.
                if (freeTime > 0 && Create.instance.canTouch && fixedNum != Score.instance.Level)
                {
                    Score.instance.Money += 600;
                    freeTime--;
                }
                if (Score.instance.Money >= 600 && Create.instance.canTouch && fixedNum != Score.instance.Level)
                {
                    AudioManager.instance.ChangeMusic(AudioManager.Music.key2);
                    ComboFixed();
                    Score.instance.Money -= 600;
                    Score.instance.MoneyTxt.text = Score.instance.Money.ToString();
                    PlayerPrefs.SetInt("Money",Score.instance.Money);
                }
            }
        }
    }
    //减速
    void SlowClicked()
    {
        if (Score.instance.Money < 900 && freeTime == 0)
        {
            UI.instance.MoneyPlusClicked();
            return;
        }
        // The !isSlow check keeps a free charge from being spent while slow is already running.
        if (freeTime > 0 && Create.instance.canTouch && !isSlow)
        {
            Score.instance.Money += 900;
            freeTime--;
        }
        if (Score.instance.Money >= 900 && Create.instance.canTouch && !isSlow)
        {
            AudioManager.instance.ChangeMusic(AudioManager.Music.key2);
            slowLevel = Score.instance.Level;
            CraneMove.instance.SlowSpeed();
            Score.instance.Money -= 900;
            Score.instance.MoneyTxt.text = Score.instance.Money.ToString();
            PlayerPrefs.SetInt("Money", Score.instance.Money);
            isSlow = true;
            SlowTransform.gameObject.SetActive(true);
            // The slow indicator is shown for 2 seconds.
            StartCoroutine(SlowAnimation(2));
        }
    }

    public IEnumerator SlowAnimation(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        SlowTransform.gameObject.SetActive(false);
    }

    /// <summary>
    /// 浆糊
    /// </summary>
    public void ComboFixed()
    {
        // Does no price check of its own, so callers handle charging. It resets and freezes every
        // house in position and rotation, which LineClicked then treats as glued.
        Transform clone = Instantiate(FixedL, new Vector3(Create.instance.housePool[Create.instance.housePool.Count - 1].transform.position.x - 5, Create.instance.housePool[Create.instance.housePool.Count - 1].transform.position.y, 0), FixedL.rotation);
        clone.SetParent(Fixeds);
        Transform clone2 = Instantiate(FixedR, new Vector3(Create.instance.housePool[Create.instance.housePool.Count - 1].transform.position.x + 5, Create.instance.housePool[Create.instance.housePool.Count - 1].transform.position.y, 0), FixedR.rotation);
        clone2.SetParent(Fixeds);
        for (int i = 0; i < Create.instance.housePool.Count; i++)
        {
            Create.instance.housePool[i].transform.rotation = new Quaternion(0, 0,0, 0);
            Create.instance.housePool[i].GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePosition;
        }
        fixedPool.Add(clone);
        fixedPool.Add(clone2);
        // Recording the level here stops FixedClicked from applying glue again until Level
        // changes.
        fixedNum = Score.instance.Level;
        AudioManager.instance.ChangeMusic(AudioManager.Music.Fixed);
        // Fallen pieces are cleaned up one second after the glue is applied.
        StartCoroutine(RemoveFallen(1));
    }

    // 等待回收资源
    public IEnumerator RemoveFallen(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // Builds new lists of survivors instead of removing items during iteration. Anything more
        // than 1 unit below downBorder is destroyed; with downBorder at -5, a house at y = -6.2 is
        // removed and one at y = -5.5 is kept.
        List<Transform> house = new List<Transform>();
        List<Transform> fix = new List<Transform>();
        for (int i = 0; i < Create.instance.housePool.Count; i++)
        {
            if (Create.instance.housePool[i].position.y < instance.downBorder - 1)
            {
                Destroy(Create.instance.housePool[i].gameObject);
            }
            else
            {
                house.Add(Create.instance.housePool[i]);
            }
        }

        // Replaces Create's list with the survivors, so the destroyed houses no longer appear in
        // housePool.
        Create.instance.housePool = house;

        if (instance.fixedPool.Count > 0)
        {
            for (int i = 0; i < instance.fixedPool.Count; i++)
            {
                if (instance.fixedPool[i].position.y < instance.downBorder - 1)
                {
                    Destroy(instance.fixedPool[i].gameObject);
                }
                else
                {
                    fix.Add(instance.fixedPool[i]);
                }
            }
        }
        // Replaced even when the pool was empty, in which case it simply becomes a new empty list.
        instance.fixedPool = fix;
    }
}
