/*
 * Flies a decorative rocket once the level passes 50. Update calls initialRocket once, placing the
 * rocket 2 units below the bottom border, halfway between the left border and the camera centre.
 * FixedUpdate then moves it up at moveSpeed and advances one sprite frame per physics step. It
 * stops 10 units above the highest topBorder seen during the flight and is parked at (10, 10, 0);
 * once isOn is set, Update does not launch it again.
 */
using System.Collections.Generic;
using UnityEngine;

public class Rocket : MonoBehaviour
{
    /// <summary>
    /// This field hides the inherited transform property, and every move in this class goes through
    /// it, so it must be assigned.
    /// </summary>
    public Transform transform;
    public static Rocket instance;
    public SpriteRenderer rockSprite;
    public int num;
    public List<Sprite> rockSprites;
    public float moveSpeed;
    public bool isOn;
    public bool isPlay;

    private float topBorder;

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        isPlay = true;
        num = 0;
        moveSpeed = 6;
        isOn = false;
    }

    // Update is called once per frame
    void Update()
    {


        if (Score.instance.Level > 50 && !isOn)
        {
            isOn = true;
            initialRocket();
        }
    }

    private void FixedUpdate()
    {
        if (isOn && isPlay)
        {
            // topBorder only rises, following Items.topBorder if the view climbs during the
            // flight.
            if (topBorder < Items.instance.topBorder)
            {
                topBorder = Items.instance.topBorder;
            }
            if (transform.position.y < topBorder + 10f)
            {
                transform.Translate(Vector3.up * Time.fixedDeltaTime * moveSpeed);
                if (rockSprites.Count > 0)
                {
                    if (rockSprites.Count > num)
                    {
                        rockSprite.sprite = rockSprites[num];
                        num++;
                    }
                    else
                    {
                        rockSprite.sprite = rockSprites[0];
                        num = 0;
                    }
                }
            }
            else
            {
                isPlay = false;
                transform.position = new Vector3(10f, 10f, 0f);
            }
        }
    }

    public void initialRocket()
    {
        isPlay = true;
        topBorder = Items.instance.topBorder;
        num = 0;
        // The viewport centre at the camera's distance from z = 0 gives the world point at the
        // screen centre on the play plane.
        Vector3 centreWorldPos = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f,
                                                                                Mathf.Abs(-Camera.main.transform.position.z)));

        transform.position = new Vector3((Items.instance.leftBorder + centreWorldPos.x) / 2, Items.instance.downBorder - 2f, 0f);
    }
}
