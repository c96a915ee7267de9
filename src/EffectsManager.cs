/*
 * Spawns a themed effect at a random x along the top border about every two seconds while the
 * level is below 20 and the theme is not 1. Each copy is parented under this object and kept in
 * effectList so ClearEffect can destroy them all at once.
 */
using System.Collections.Generic;
using UnityEngine;
public class EffectsManager : MonoBehaviour
{
    public static EffectsManager instance;

    public Transform effect2;
    public Transform effect3;
    public Transform effect4;

    public List<Transform> effectList;

    public bool isOn;

    Transform effect;
    private void Awake()
    {
        instance = this;
    }
    float cd;//创建
    float count;
    void Start()
    {
        isOn = false;
        cd = 2;
        count = 0;
        effectList = new List<Transform>();
    }

    void Update()
    {
        // Level exactly 20 matches neither test, so isOn keeps whatever value it had.
        if (Score.instance.Level > 20 && isOn)
        {
            isOn = false;
        }
        else if(Score.instance.Level < 20 && !isOn)
        {
            isOn = true;
        }
        if (isOn&&ThemeManage.instance.num!=1)
        {
            count += Time.deltaTime;
            // count is reset only after a spawn, so with cd = 2 an effect appears about every two
            // seconds.
            if (count> cd)
            {
                if (ThemeManage.instance.num == 2)
                {
                    effect = Instantiate(effect2, new Vector3(Random.Range(Items.instance.leftBorder, Items.instance.rightBorder), Items.instance.topBorder, 0), effect2.rotation);
                }
                else if(ThemeManage.instance.num == 3)
                {
                    effect = Instantiate(effect3, new Vector3(Random.Range(Items.instance.leftBorder, Items.instance.rightBorder), Items.instance.topBorder, 0), effect3.rotation);
                }
                else if (ThemeManage.instance.num == 4)
                {
                    effect = Instantiate(effect4, new Vector3(Random.Range(Items.instance.leftBorder, Items.instance.rightBorder), Items.instance.topBorder, 0), effect4.rotation);
                }
                if (effect != null)
                {
                    effectList.Add(effect);
                    // SetParent keeps the world position by default, so the effect stays where it
                    // was spawned.
                    effect.SetParent(transform);
                    count = 0;
                }
            }
        }
    }

    /// <summary>
    /// Destroys every tracked effect and starts a fresh list; Destroy takes effect at the end of
    /// the frame.
    /// </summary>
    public void ClearEffect()
    {
        for (int i = 0; i < effectList.Count; i++)
        {
            Destroy(effectList[i].gameObject);
        }
        effectList = new List<Transform>();
    }

}
