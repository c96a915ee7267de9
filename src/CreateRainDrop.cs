using UnityEngine;

public class CreateRainDrop : MonoBehaviour
{
    public GameObject rainDrop;
    public float cd;

    private float count;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Rain falls only at Levels 31–44. count keeps its value outside that range, so spawning
        // resumes where it left off.
        if(Score.instance.Level > 30 && Score.instance.Level < 45)
        {
            count += Time.deltaTime;

            if(count >= cd)
            {
                // One drop per cd seconds, at a random x between the borders, on the top border.
                Instantiate(rainDrop, new Vector3(Random.Range(Items.instance.leftBorder, Items.instance.rightBorder),
                                    Items.instance.topBorder, 0), rainDrop.transform.rotation);
                count = 0;
            }
        }
    }
}
