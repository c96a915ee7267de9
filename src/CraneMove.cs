/*
 * Moves a UI crane back and forth across the screen in fixed steps, bouncing between x = -400 and
 * x = 400 on one of up to three paths. Update sets the horizontal speed and unlocks more paths as
 * Score.instance.Level rises, and FixedUpdate reads those values to move the crane. Each time the
 * crane turns around it picks a new path at random and snaps to that path's start height on the
 * edge it reached. It then raises Create.instance.isCreate, settles the combo flag on
 * Score.instance and queues a one-time hook rotation.
 */
using UnityEngine;

public class CraneMove : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so a second CraneMove in the scene would take this over from the first.
    /// </summary>
    public static CraneMove instance;

    public RectTransform crane;
    public RectTransform LeftHook;
    public RectTransform RightHook;


    /// <summary>
    /// The number of paths a turnaround may choose from: 1 in Start, then raised to 2 and 3 by
    /// ChangeMoveType and never lowered.
    /// </summary>
    public int moveType;//左右移动的类型
    public float upSpeed;//上下移动的速度
    /// <summary>
    /// Horizontal rate; ChangeSpeed overwrites it every frame unless Items.instance.isSlow is set.
    /// </summary>
    float moveSpeed;
    /// <summary>
    /// Multiplier of 1 or 2, set from the screen width at start; every speed band in ChangeSpeed is
    /// scaled by it.
    /// </summary>
    int movePlus;
    public bool isLeft;
    public bool isRight;
    public bool isOn;
    /// <summary>
    /// Starts true so the hooks get their level angles on the first FixedUpdate, before any
    /// turnaround.
    /// </summary>
    public bool isRot=true;

    /// <summary>
    /// Current path: 1 moves only sideways, 2 also rises, 3 also falls; any other value leaves the
    /// crane still.
    /// </summary>
    int path;
    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        isOn = true;
        path = 1;
        moveType = 1;
        movePlus = 1;
        upSpeed = 200f;
        if (Screen.width > 560)//适应所有fit模式
        {
            movePlus = 2;
        }
        // This 100-based value lasts only until the first Update, unless Items.instance.isSlow is
        // already true, because ChangeSpeed replaces it.
        moveSpeed = 100*movePlus;
    }

    // Update is called once per frame
    void Update()
    {
        // These only adjust moveSpeed and moveType; the motion itself happens in FixedUpdate,
        // which reads the newest values.
        ChangeSpeed();
        ChangeMoveType();
    }

    /// <summary>
    /// Time.deltaTime inside FixedUpdate returns the fixed timestep, so each step moves speed times
    /// that step, e.g. 800 per second times 0.02 s is 16 units.
    /// </summary>
    private void FixedUpdate()
    {
        if (isOn)
        {
            // The two direction blocks are not exclusive. When this block turns the crane around,
            // isRight is already true by the time the check below runs, so the crane also takes
            // its first rightward step in the same FixedUpdate.
            if (isLeft)
            {
                switch (path)
                {
                    case 1:
                        crane.Translate(Vector3.left * Time.deltaTime * moveSpeed);
                        if (crane.anchoredPosition.x < -400)
                        {
                            // The int overload of Random.Range excludes its upper bound, so
                            // moveType 1 always gives path 1, moveType 2 gives 1 or 2, and
                            // moveType 3 gives 1 to 3.
                            path = Random.Range(1, moveType + 1);
                            // The snap height depends on the new path: -50 for the flat path, -250
                            // for the rising path and 100 for the falling path, so the rising path
                            // starts low and the falling path starts high.
                            if (path == 1)
                            {
                                crane.anchoredPosition = new Vector2(-400, -50);
                            }
                            else if (path == 2)
                            {
                                crane.anchoredPosition = new Vector2(-400, -250);
                            }
                            else if (path == 3)
                            {
                                crane.anchoredPosition = new Vector2(-400, 100);
                            }
                            isLeft = false;
                            isRight = true;
                            // Every turnaround signals Create through isCreate and re-arms the
                            // hook rotation below.
                            Create.instance.isCreate = true;
                            isRot = true;
                            // A combo holds only when isClicked was set during the pass just
                            // finished. The flag is cleared here so the next pass must set it
                            // again, and a pass without it breaks the combo.
                            if (Score.instance.isClicked)
                            {
                                Score.instance.isClicked = false;
                                Score.instance.isCombo = true;
                            }
                            else
                            {
                                Score.instance.isCombo = false;
                            }
                        }
                        break;
                    case 2:
                        crane.Translate(Vector3.left * Time.deltaTime * moveSpeed);
                        crane.Translate(Vector3.up * Time.deltaTime * upSpeed);
                        // Path 2 also ends early if the crane rises past y = 500 before reaching
                        // the edge; the reset still places it at x = -400 and sends it right.
                        if (crane.anchoredPosition.y > 500||crane.anchoredPosition.x < -400)
                        {
                            path = Random.Range(1, moveType + 1);
                            if (path == 1)
                            {
                                crane.anchoredPosition = new Vector2(-400, -50);
                            }
                            else if (path == 2)
                            {
                                crane.anchoredPosition = new Vector2(-400, -250);
                            }
                            else if (path == 3)
                            {
                                crane.anchoredPosition = new Vector2(-400, 100);
                            }
                            isLeft = false;
                            isRight = true;
                            Create.instance.isCreate = true;
                            isRot = true;
                            if (Score.instance.isClicked)
                            {
                                Score.instance.isClicked = false;
                                Score.instance.isCombo = true;
                            }
                            else
                            {
                                Score.instance.isCombo = false;
                            }
                        }
                        break;
                    case 3:
                        crane.Translate(Vector3.left * Time.deltaTime * moveSpeed);
                        crane.Translate(Vector3.down * Time.deltaTime * upSpeed);
                        if (crane.anchoredPosition.y < -200 || crane.anchoredPosition.x < -400)
                        {
                            path = Random.Range(1, moveType + 1);
                            if (path == 1)
                            {
                                crane.anchoredPosition = new Vector2(-400, -50);
                            }
                            else if (path == 2)
                            {
                                crane.anchoredPosition = new Vector2(-400, -250);
                            }
                            else if (path == 3)
                            {
                                crane.anchoredPosition = new Vector2(-400, 100);
                            }
                            isLeft = false;
                            isRight = true;
                            Create.instance.isCreate = true;
                            isRot = true;
                            if (Score.instance.isClicked)
                            {
                                Score.instance.isClicked = false;
                                Score.instance.isCombo = true;
                            }
                            else
                            {
                                Score.instance.isCombo = false;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            // Mirror of the block above: the edge is x = 400 and the snap and flag updates match,
            // apart from the x sign and the new direction.
            if (isRight)
            {
                switch (path)
                {
                    case 1:
                        crane.Translate(Vector3.right * Time.deltaTime * moveSpeed);
                        if (crane.anchoredPosition.x > 400)
                        {
                            path = Random.Range(1, moveType + 1);
                            if (path == 1)
                            {
                                crane.anchoredPosition = new Vector2(400, -50);
                            }
                            else if (path == 2)
                            {
                                crane.anchoredPosition = new Vector2(400, -250);
                            }
                            else if (path == 3)
                            {
                                crane.anchoredPosition = new Vector2(400, 100);
                            }
                            isLeft = true;
                            isRight = false;
                            Create.instance.isCreate = true;
                            isRot = true;
                            if (Score.instance.isClicked)
                            {
                                Score.instance.isClicked = false;
                                Score.instance.isCombo = true;
                            }
                            else
                            {
                                Score.instance.isCombo = false;
                            }
                        }
                        break;
                    case 2:
                        crane.Translate(Vector3.right * Time.deltaTime * moveSpeed);
                        crane.Translate(Vector3.up * Time.deltaTime * upSpeed);
                        if (crane.anchoredPosition.y > 500|| crane.anchoredPosition.x > 400)
                        {
                            path = Random.Range(1, moveType + 1);
                            if (path == 1)
                            {
                                crane.anchoredPosition = new Vector2(400, -50);
                            }
                            else if (path == 2)
                            {
                                crane.anchoredPosition = new Vector2(400, -250);
                            }
                            else if (path == 3)
                            {
                                crane.anchoredPosition = new Vector2(400, 100);
                            }
                            isLeft = true;
                            isRight = false;
                            Create.instance.isCreate = true;
                            isRot = true;
                            if (Score.instance.isClicked)
                            {
                                Score.instance.isClicked = false;
                                Score.instance.isCombo = true;
                            }
                            else
                            {
                                Score.instance.isCombo = false;
                            }
                        }
                        break;
                    case 3:
                        crane.Translate(Vector3.right * Time.deltaTime * moveSpeed);
                        crane.Translate(Vector3.down * Time.deltaTime * upSpeed);
                        if (crane.anchoredPosition.y < -200 || crane.anchoredPosition.x > 400)
                        {
                            path = Random.Range(1, moveType + 1);
                            if (path == 1)
                            {
                                crane.anchoredPosition = new Vector2(400, -50);
                            }
                            else if (path == 2)
                            {
                                crane.anchoredPosition = new Vector2(400, -250);
                            }
                            else if (path == 3)
                            {
                                crane.anchoredPosition = new Vector2(400, 100);
                            }
                            isLeft = true;
                            isRight = false;
                            Create.instance.isCreate = true;
                            isRot = true;
                            if (Score.instance.isClicked)
                            {
                                Score.instance.isClicked = false;
                                Score.instance.isCombo = true;
                            }
                            else
                            {
                                Score.instance.isCombo = false;
                            }
                        }
                        break;
                    default:
                        break;
                }

            }

        }
        // Runs whether or not isOn is set, so a rotation queued by a turnaround is applied even
        // after the crane stops.
        if (isRot)
        {
            // The z angles are set outright, not added, and widen with Level: -1/5 below 20, 7/-5
            // below 40, 15/-15 below 60, then 22/-22; e.g. Level 45 gives 15 and -15.
            if (Score.instance.Level < 20)//20关之前左右各旋转
            {
                LeftHook.localEulerAngles = new Vector3(LeftHook.localEulerAngles.x, LeftHook.localEulerAngles.y, -1);
                RightHook.localEulerAngles = new Vector3(RightHook.localEulerAngles.x, RightHook.localEulerAngles.y, 5);
            }
            else if (Score.instance.Level < 40)
            {
                LeftHook.localEulerAngles = new Vector3(LeftHook.localEulerAngles.x, LeftHook.localEulerAngles.y, 7);
                RightHook.localEulerAngles = new Vector3(RightHook.localEulerAngles.x, RightHook.localEulerAngles.y, -5);
            }
            else if (Score.instance.Level < 60)
            {
                LeftHook.localEulerAngles = new Vector3(LeftHook.localEulerAngles.x, LeftHook.localEulerAngles.y, 15);
                RightHook.localEulerAngles = new Vector3(RightHook.localEulerAngles.x, RightHook.localEulerAngles.y, -15);
            }
            else
            {
                LeftHook.localEulerAngles = new Vector3(LeftHook.localEulerAngles.x, LeftHook.localEulerAngles.y, 22);
                RightHook.localEulerAngles = new Vector3(RightHook.localEulerAngles.x, RightHook.localEulerAngles.y, -22);
            }
            // Cleared so the angles are written once per turnaround rather than every step; a
            // Level change mid-pass shows only at the next turnaround.
            isRot = false;
        }
    }

    /// <summary>
    /// Picks a speed band from Level and multiplies it by movePlus, e.g. Level 45 with movePlus 2
    /// gives 500 * 2 = 1000. While Items.instance.isSlow is true it writes nothing, so moveSpeed
    /// keeps its last value, including any halving from SlowSpeed.
    /// </summary>
    void ChangeSpeed()
    {
        if (!Items.instance.isSlow)
        {
            if (Score.instance.Level < 20)
            {
                moveSpeed = 300 * movePlus;
            }
            else if (Score.instance.Level < 40)
            {
                moveSpeed = 400 * movePlus;
            }
            else if (Score.instance.Level < 60)
            {
                moveSpeed = 500 * movePlus;
            }
            else if (Score.instance.Level < 100)
            {
                moveSpeed = 600 * movePlus;
            }
            else
            {
                moveSpeed = 700 * movePlus;
            }
        }
    }
    /// <summary>
    /// Halves the current speed once per call, so two calls leave a quarter. The cut lasts only
    /// while Items.instance.isSlow is true; once it is false the next Update restores the band
    /// speed.
    /// </summary>
    public void SlowSpeed()
    {
        moveSpeed = moveSpeed * 0.5f;
    }

    /// <summary>
    /// Moves at most one step per call and only upward: Level above 20 lifts 1 to 2, and above 30
    /// lifts 2 to 3. Because Update calls it every frame, at Level 35 a crane on moveType 1 reaches
    /// 3 over two frames. The new value affects only the next turnaround's random pick.
    /// </summary>
    public void ChangeMoveType()
    {
        if (moveType == 1)
        {
            // Strictly greater, so Level 20 still has a single path even though the speed and hook
            // bands have already changed at 20.
            if (Score.instance.Level > 20)
            {
                moveType = 2;
            }
        }
        else if (moveType == 2)
        {
            if (Score.instance.Level > 30)
            {
                moveType = 3;
            }
        }
    }


}
