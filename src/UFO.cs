/*
 * Flies a UFO across the screen once the level passes a threshold that starts at 70. initialUfo
 * places it 1 unit left of the left border, halfway between the top border and the camera centre.
 * FixedUpdate moves it right at moveSpeed and advances one sprite frame per physics step. Past
 * rightBorder + 5 it waits until the level exceeds the threshold by more than 20, then raises the
 * threshold by 20 and clears isOn so Update can launch it again.
 */
using System.Collections.Generic;
using UnityEngine;

public class UFO : MonoBehaviour
{
    public Transform transform;
    public static UFO instance;
    public SpriteRenderer ufoSprite;
    public int num;
    public List<Sprite> ufoSprites;
    public float moveSpeed;
    public bool isOn;
    public int level;

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        moveSpeed = 1.5f;
        isOn = false;
        level = 70;
    }

    // Update is called once per frame
    void Update()
    {
        if (Score.instance.Level > level && !isOn)
        {
            isOn = true;
            initialUfo();
        }
    }

    private void FixedUpdate()
    {
        if (isOn)
        {
            if (transform.position.x < Items.instance.rightBorder + 5f)
            {
                transform.Translate(Vector3.right * Time.fixedDeltaTime * moveSpeed);
                if (ufoSprites.Count > 0)
                {
                    if (ufoSprites.Count > num)
                    {
                        ufoSprite.sprite = ufoSprites[num];
                        num++;
                    }
                    else
                    {
                        ufoSprite.sprite = ufoSprites[0];
                        num = 0;
                    }
                }
            }
            else
            {
                // For example, with a threshold of 70, rearming needs level 91 or more; the new
                // threshold of 90 is then already exceeded, so the next flight starts on the
                // following frame.
                if(Score.instance.Level - level > 20)
                {
                    isOn = false;
                    level += 20;
                }

            }
        }  
    }

    public void initialUfo()
    {
        num = 0;
        Vector3 centreWorldPos = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f,
                                                                                Mathf.Abs(-Camera.main.transform.position.z)));

        transform.position = new Vector3(Items.instance.leftBorder - 1f, (Items.instance.topBorder + centreWorldPos.y) / 2, 0f);
    }
}
