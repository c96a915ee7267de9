/*
 * Drifts a snowflake left at a random 0.3 to 0.5 units per second and down at 1 unit per second.
 * Once it is below Items.downBorder, it removes itself from EffectsManager.effectList and is
 * destroyed.
 */
using UnityEngine;

public class SnowflakeMove : MonoBehaviour
{
    public float moveSpeed;

    // Start is called before the first frame update
    void Start()
    {
        moveSpeed = Random.Range(0.3f, 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.Translate(Vector3.left *Time.deltaTime * moveSpeed);
        this.transform.Translate(Vector3.down * Time.deltaTime);


        if (this.transform.position.y < Items.instance.downBorder)
        {
            for (int i = 0; i < EffectsManager.instance.effectList.Count; i++)
            {
                if (EffectsManager.instance.effectList[i] == this.transform)
                {
                    EffectsManager.instance.effectList.RemoveAt(i);
                }
            }
            Destroy(this.gameObject);
        }
    }
}
