/*
 * Spawns house blocks for a stacking game on tap, and runs a combo effect that adds five extra
 * houses flying in from the sides. While isCreate is set, Update shows the house preview. On a
 * press that is not over UI, Update calls CanCreateHouse only if the pool is empty or the top
 * house is inactive and within 5 degrees of upright. CanCreateHouse checks the crane's x,
 * instantiates a house at the preview position and clears isCreate. comboGenerate freezes every
 * pooled house and arms a combo, which Update turns into five houses that slide into line and are
 * released, with touch restored 0.7 seconds later by TouchSleep.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Create : MonoBehaviour
{
    public static Create instance;
    public Transform Houses;
    public RectTransform HousePos;

    /// <summary>
    /// Every spawned house in spawn order, combo houses included, so the last entry is the top of
    /// the stack that Update and PhaseTitle inspect.
    /// </summary>
    public List<Transform> housePool;

    /// <summary>
    /// True while a drop is pending; the preview is shown only while it is set, and CanCreateHouse
    /// clears it after dropping.
    /// </summary>
    public bool isCreate;
    /// <summary>
    /// First-drop flag: the first successful drop rearranges the HUD once and then clears it.
    /// </summary>
    public bool isStart;
    /// <summary>
    /// Set by comboGenerate and consumed by the next Update, which spawns the five combo houses in
    /// that single frame.
    /// </summary>
    private bool isComboCreate;

    public Sprite[] sprites;

    /// <summary>
    /// The most recent house from InstantiateHouse; callers here read this field rather than the
    /// return value.
    /// </summary>
    public Transform unit;
    public Rigidbody2D rb2d;

    public bool isComboMove;
    /// <summary>
    /// Combo houses still sliding; an entry's index parity decides which way it travels.
    /// </summary>
    public List<Transform> comboPool;

    /// <summary>
    /// Blocks CanCreateHouse during a combo; TouchSleep sets it back to true.
    /// </summary>
    public bool canTouch;
    public Vector3 dropPos;

    public RectTransform houseScale;

    /// <summary>
    /// Raycasts the pointer position through the current EventSystem, so a tap on any UI element
    /// does not also drop a house.
    /// </summary>
    bool IsPointerOverUIObject()
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);

        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

        List<RaycastResult> results = new List<RaycastResult>();

        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

        return results.Count > 0;
    }

    /// <summary>
    /// The singleton is assigned in Start, so it is null for any code that runs before this Start.
    /// housePool is recreated here, discarding any entries assigned in the Inspector.
    /// </summary>
    void Start()
    {
        instance = this;
        housePool = new List<Transform>();
        isCreate = true;
        isStart = true;
        canTouch = true;
    }

    /// <summary>
    /// Drops only if touch is allowed, a drop is pending and the crane's x lies strictly between
    /// camera x minus and plus Screen.width / 2. That division is integer division, so a width of
    /// 1081 gives a margin of 540.
    /// </summary>
    public void CanCreateHouse()
    {
        if (canTouch)
        {
            if (isCreate)
            {
                if (CraneMove.instance.crane.anchoredPosition.x > Camera.main.transform.position.x - (Screen.width / 2))
                {

                    if (CraneMove.instance.crane.anchoredPosition.x < Camera.main.transform.position.x + (Screen.width / 2))
                    {
                        // On the first drop only, moves the hint, share and main-menu elements to
                        // 10000 to push them off-screen, and places Items, Pause, Level and
                        // ComboBar at fixed anchors.
                        if (isStart)
                        {
                            CraneMove.instance.isLeft = true;
                            UI.instance.Hint2.anchoredPosition = new Vector2(10000,10000f);
                            UI.instance.Items.anchoredPosition = new Vector2(-270f,   90f);
                            UI.instance.Pause.anchoredPosition = new Vector2(40f, -40f);
                            UI.instance.ShareFackBook.anchoredPosition = new Vector2(10000f, 10000f);                    
                            UI.instance.Level.anchoredPosition = new Vector2(-112f, 360.6f);
                            UI.instance.Hint2.anchoredPosition = new Vector2(10000f, 10000f);
                            UI.instance.ComboBar.anchoredPosition = new Vector2(175f, -40f);
                            UI.instance.BackToMainMenuIma.anchoredPosition = new Vector2(10000f, 10000f);
                            Score.instance.isClicked = true;
                            Score.instance.isCombo = true;
                            isStart = false;
                        }
                        CreateHouse();
                        // Opens the hooks to -35 and 35 degrees around z as the house is released.
                        CraneMove.instance.LeftHook.localEulerAngles = new Vector3(CraneMove.instance.LeftHook.localEulerAngles.x, CraneMove.instance.LeftHook.localEulerAngles.y, -35);
                        CraneMove.instance.RightHook.localEulerAngles = new Vector3(CraneMove.instance.RightHook.localEulerAngles.x, CraneMove.instance.RightHook.localEulerAngles.y, 35);

                        Score.instance.isClicked = true;
                        HousePos.gameObject.SetActive(false);
                        isCreate = false;
                    }
                }
            }
        }
    }

    void Update()
    {
        // While waiting for a drop, keeps the preview visible and its scale matched to the level
        // band.
        if (isCreate)
        {
            HousePos.gameObject.SetActive(true);
            ChangeHouseSP();
        }

        // A mouse press or a touch in its Began phase starts a drop attempt; && binds tighter than
        // ||, so the touch checks form one group.
        if (Input.GetMouseButtonDown(0) || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            if (!IsPointerOverUIObject())
            {
                if (instance.housePool.Count > 0)
                {
                    if (!instance.housePool[instance.housePool.Count - 1].GetComponent<Unit>().isActive)
                    {
                        // The top house must have settled (isActive false) and be within 5 degrees
                        // of upright. localEulerAngles reports z in the range 0 to 360, so a tilt
                        // of -3 degrees reads as 357 and passes the second range.
                        if ((instance.housePool[instance.housePool.Count - 1].localEulerAngles.z < 5 && instance.housePool[instance.housePool.Count - 1].localEulerAngles.z >= 0) ||
                        instance.housePool[instance.housePool.Count - 1].localEulerAngles.z > 355 && instance.housePool[instance.housePool.Count - 1].localEulerAngles.z <= 360 ||
                        instance.housePool[instance.housePool.Count - 1].localEulerAngles.z < 0)
                        {
                            CanCreateHouse();
                        }
                    }
                }
                else if (instance.housePool.Count == 0)
                {
                    CanCreateHouse();
                }
            }
        }


        // Runs in one frame: shakes the camera, plays the wing sound, calls Items.ComboFixed and
        // blocks touch before spawning.
        if (isComboCreate)
        {
            CameraManager.instance.isShake = true;
            AudioManager.instance.ChangeMusic(AudioManager.Music.wing);       

            Items.instance.ComboFixed();
            canTouch = false;

            // Count and i both grow by one each pass, so housePool[Count - i] stays the original
            // top house (index N - 1 for N houses), while housePool[Count - 1] is the house added
            // in the previous pass. The five houses therefore alternate between top.x - 5 and
            // top.x + 5 and climb 1.5 each: top.y + 1.5, + 3, and so on up to + 7.5.
            for (int i = 1; i <= 5; i++)
            {
                if (i % 2 == 1)
                {
                    dropPos = new Vector3(housePool[housePool.Count - i].position.x - 5f
                                        , housePool[housePool.Count - 1].position.y + 1.5f
                                        , housePool[housePool.Count - 1].position.z);

                    InstantiateHouse(dropPos);

                    // With Y frozen, each house keeps its height while it slides; the constraint
                    // is removed when the slide ends.
                    unit.tag = "Touched";

                    rb2d = unit.GetComponent<Rigidbody2D>();
                    rb2d.constraints = RigidbodyConstraints2D.FreezePositionY;
                }
                else
                {
                    dropPos = new Vector3(housePool[housePool.Count - i].position.x + 5f
                                        , housePool[housePool.Count - 1].position.y + 1.5f
                                        , housePool[housePool.Count - 1].position.z);

                    InstantiateHouse(dropPos);

                    unit.tag = "Touched";
                    rb2d = unit.GetComponent<Rigidbody2D>();

                    rb2d.constraints = RigidbodyConstraints2D.FreezePositionY;
                }

                housePool.Add(unit);
                comboPool.Add(unit);
                unit.SetParent(Houses);
            }
            isComboMove = true;
            isComboCreate = false;
        }


        // Moves each combo house 5 units per second toward the x of housePool[Count - 6], which,
        // after five appends, is the house that was on top when the combo began. Even indices
        // started on the left and move right; odd indices started on the right and move left. Each
        // moving house's wing animators receive the Fly trigger.
        if (isComboMove)
        {
            int finished = 0;

            for (int i = 0; i < comboPool.Count; i++)
            {
                if (i % 2 == 1)
                {
                    if (comboPool[i].position.x > housePool[housePool.Count - 6].position.x)
                    {
                        comboPool[i].transform.Translate(Vector3.left * Time.deltaTime * 5f);
                        Animator left = comboPool[i].Find("Left").gameObject.GetComponent<Animator>();
                        Animator right = comboPool[i].Find("Right").gameObject.GetComponent<Animator>();
                        left.SetTrigger("Fly");
                        right.SetTrigger("Fly");
                    }
                    else
                    {
                        finished++;
                    }
                }
                else
                {
                    if (comboPool[i].position.x < housePool[housePool.Count - 6].position.x)
                    {
                        comboPool[i].transform.Translate(Vector3.right * Time.deltaTime * 5f);
                        Animator left = comboPool[i].Find("Left").gameObject.GetComponent<Animator>();
                        Animator right = comboPool[i].Find("Right").gameObject.GetComponent<Animator>();
                        left.SetTrigger("Fly");
                        right.SetTrigger("Fly");
                    }
                    else
                    {
                        finished++;
                    }
                }
            }

            // Once all five have reached the target x, removes their constraints so physics takes
            // over, snaps each to the target x to cancel any overshoot, empties comboPool and
            // re-enables touch after 0.7 seconds.
            if (finished == 5)
            {
                for (int i = 0; i < comboPool.Count; i++)
                {
                    rb2d = comboPool[i].transform.GetComponent<Rigidbody2D>();
                    rb2d.constraints = RigidbodyConstraints2D.None;
                    comboPool[i].transform.position = new Vector3(housePool[housePool.Count - 6].position.x, comboPool[i].transform.position.y, comboPool[i].transform.position.z);
                }

                finished = 0;
                comboPool.RemoveRange(0, comboPool.Count);
                StartCoroutine("TouchSleep", 0.7f);

                isComboMove = false;
            }
        }
    }

    /// <summary>
    /// Converts the preview's screen position to world space, sets z to 0 to place the house on the
    /// 2D plane, then appends it to the pool under Houses.
    /// </summary>
    void CreateHouse()
    {
        Vector3 InstantiatePos = Camera.main.ScreenToWorldPoint(HousePos.position);
        InstantiatePos = new Vector3(InstantiatePos.x, InstantiatePos.y, 0);

        InstantiateHouse(InstantiatePos);

        housePool.Add(unit);
        unit.SetParent(Houses);
    }

    /// <summary>
    /// Freezes all houses and arms the combo spawn; isComboCreate is assigned inside the loop, so
    /// with an empty pool it stays unset.
    /// </summary>
    public void comboGenerate()
    {
        for (int i = 0; i < housePool.Count; i++)
        {
            Rigidbody2D rb = housePool[i].GetComponent<Rigidbody2D>();
            rb.constraints = RigidbodyConstraints2D.FreezeAll;
            isComboCreate = true;
        }
    }

    /// <summary>
    /// Started by name from Update; waits waitTime seconds of scaled time before re-enabling touch.
    /// </summary>
    public IEnumerator TouchSleep(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        canTouch = true;

    }

    /// <summary>
    /// Picks the prefab tier by level: below 20 uses tier 0, 20 to 39 uses 1, 40 to 59 uses 2, and
    /// anything higher uses 3 (level 45 gives 2). If the prefab is null it returns null and unit
    /// keeps its previous value.
    /// </summary>
    public Transform InstantiateHouse(Vector3 position)
    {
        Transform house = null;

        if (Score.instance.Level < 20)
        {
            house = ThemeManage.instance.HousePrefabs(0);
        }
        else if (Score.instance.Level < 40)
        {
            house = ThemeManage.instance.HousePrefabs(1);
        }
        else if (Score.instance.Level < 60)
        {
            house = ThemeManage.instance.HousePrefabs(2);
        }
        else
        {
            house = ThemeManage.instance.HousePrefabs(3);
        }

        if (house != null)
        {
            unit = Instantiate(house, position, house.rotation);
            return unit;
        }

        return null;
    }

    /// <summary>
    /// Sets the preview scale by level band: 1.1 below 20, 1 for 20 to 39, 0.9 for 40 to 59, 0.8
    /// for 60 to 99, and no change from 100 up. This runs every frame while a drop is pending, but
    /// CraneMove.isRot is raised only on an actual scale change.
    /// </summary>
    public void ChangeHouseSP()
    {
        if (Score.instance.Level < 20)
        {
            if (houseScale.localScale.x != 1.1f)
            {
                houseScale.localScale = new Vector3(1.1f, 1.1f);
                CraneMove.instance.isRot = true;
            }
        }
        else if (Score.instance.Level >= 20 && Score.instance.Level < 40)
        {
            if (houseScale.localScale.x != 1f)
            {
                houseScale.localScale = new Vector3(1f, 1f);
                CraneMove.instance.isRot = true;
            }
        }
        else if (Score.instance.Level >= 40 && Score.instance.Level < 60)
        {
            if (houseScale.localScale.x != 0.9f)
            {
                houseScale.localScale = new Vector3(0.9f, 0.9f);
                CraneMove.instance.isRot = true;
            }
        }
        else if (Score.instance.Level >= 60 && Score.instance.Level < 100)
        {
            if (houseScale.localScale.x != 0.8f)
            {
                houseScale.localScale = new Vector3(0.8f, 0.8f);
                CraneMove.instance.isRot = true;
            }
        }
    }
}
