using UnityEngine;

public class RainDrop : MonoBehaviour
{
    SpriteRenderer sr;
    public float moveSpeed;
    // Start is called before the first frame update
    void Start()
    {
        sr = this.gameObject.GetComponent<SpriteRenderer>();
        // Each drop keeps its colour but gets a random alpha from 0.5 to 1.
        sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, Random.Range(0.5f, 1f));
    }

    // Update is called once per frame
    void Update()
    {
        // Moves down four times as fast as left, a fixed slant, and is destroyed below downBorder.
        this.transform.Translate(Vector3.left * Time.deltaTime * (moveSpeed * 0.5f));
        this.transform.Translate(Vector3.down * Time.deltaTime * (moveSpeed * 2f));

        if (this.transform.position.y < Items.instance.downBorder)
        {
            Destroy(this.gameObject);
        }
    }
}
