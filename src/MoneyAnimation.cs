/*
 * Animates a coin that cycles sprite frames every 0.05 seconds and glides toward MoneyManager's
 * target position. On its first trigger contact it adds to the score and destroys itself.
 * initialMoney resets the frame index and timer and starts the motion; Start calls it once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoneyAnimation : MonoBehaviour
{
    public static MoneyAnimation instance;
    public Image moneySprite;

    public int num;
    public bool isOn;

    public List<Sprite> moneySprites;

    private Vector3 velocity = Vector3.zero;
    private float smoothTime = 0.7f;

    private float CD;
    private float CDtime;

    // Start is called before the first frame update
    void Start()
    {
        initialMoney();
    }

    // Update is called once per frame
    void Update()
    {
        // num holds the next frame to show; when it reaches Count, frame 0 is shown and num is
        // reset to 0, so frame 0 appears twice in a row on each loop.
        if (isOn)
        {
            if (CDtime < CD)
            {
                CDtime += Time.deltaTime;
            }
            else
            {
                CDtime = 0;
                if (moneySprites.Count > 0)
                {
                    if (moneySprites.Count > num)
                    {
                        moneySprite.sprite = moneySprites[num];
                        num++;
                    }
                    else
                    {
                        moneySprite.sprite = moneySprites[0];
                        num = 0;
                    }
                    
                }
            }

            // SmoothDamp with a 0.7 second smooth time eases the coin toward the target and keeps
            // its speed in velocity from frame to frame.
            this.transform.position = Vector3.SmoothDamp(this.transform.position, MoneyManager.instance.targetPos.position, ref velocity, smoothTime);
        }
    }

    /// <summary>
    /// Any trigger contact counts: Score.Add(4, 1) when ThemeManage.num is 3, otherwise
    /// Score.Add(2, 1).
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collider2D)
    {
        if (ThemeManage.instance.num == 3)
        {
            Score.instance.Add(4, 1);
        }
        else
        {
            Score.instance.Add(2, 1);
        }
        isOn = false;
        Destroy(this.gameObject);
    }

    public void initialMoney()
    {
        num = 0;
        CD = 0.05f;
        CDtime = 0;
        isOn = true;
    }  
}
