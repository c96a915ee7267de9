/*
 * Pulses this object's scale between 0.8 and 1 by 0.0075 per frame, starting at 1 and shrinking
 * first. On the frame the scale reaches 1, the grow and the shrink cancel out; the speed depends
 * on frame rate.
 */
using UnityEngine;

public class SlowAnimation : MonoBehaviour
{
    public bool add;
    public float scale;


    // Start is called before the first frame update
    void Start()
    {
        add = false;
        scale = 0.0075f;
        this.transform.localScale = new Vector3(1f, 1f, 1);
    }

    // Update is called once per frame
    void Update()
    {
        if (add)
        {
            this.transform.localScale = new Vector3(this.transform.localScale.x + scale, this.transform.localScale.y + scale, 1);
        }

        if(this.transform.localScale.x >= 1 && add)
        {
            add =false;
        }

        if (!add)
        {
            this.transform.localScale = new Vector3(this.transform.localScale.x - scale, this.transform.localScale.y - scale, 1);
        }

        if(this.transform.localScale.x <= 0.8 && !add)
        {
            add = true;
        }
    }
}
