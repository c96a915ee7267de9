/*
 * Moves one confetti ribbon. In Start it picks a random sprite, spin axis and drift side. For the
 * first second it eases toward a random point around CreateRibbon's spawn position, then falls and
 * drifts sideways while spinning, and destroys itself below Items.downBorder.
 */
using UnityEngine;

public class Ribbon : MonoBehaviour
{

    public Vector3 velocity = Vector3.zero;
    public float smoothTime = 0.3f;
    public SpriteRenderer ribbonSr;
    public Sprite[] Ribbons;

    public float rotSpeed;
    public float downSpeed;

    private Vector3 targetPos;
    private int rotType;
    private int ribbonType;

    private float count;
    private float cd;

    // Start is called before the first frame update
    void Start()
    {
        ribbonSr.sprite = Ribbons[Random.Range(0,Ribbons.Length)];
        // Integer Random.Range excludes its maximum, so rotType is 1 to 4 and ribbonType is 1 or
        // 2, matching every switch case and both drift branches.
        rotType = Random.Range(1, 5);
        ribbonType = Random.Range(1, 3);

        // The target lies up to 3 units left or right of the spawn point, and from 2 below to 4
        // above it.
        targetPos = new Vector3(CreateRibbon.instance.createWorldPos.x + Random.Range(-3f,3f),
                             CreateRibbon.instance.createWorldPos.y + Random.Range(-2f,4f),
                                0 );

        cd = 1;
    }

    // Update is called once per frame
    void Update()
    { 
        count += Time.deltaTime;

        if (count > cd)
        {
            // The fall uses world down so the spin does not redirect it; the sideways drift uses
            // local axes and turns as the ribbon rotates.
            this.transform.Translate(Vector3.down * Time.deltaTime * downSpeed, Space.World);

            if (ribbonType == 1)
            {
                this.transform.Translate(Vector3.left * Time.deltaTime * 1f);
            }

            if (ribbonType == 2)
            {
                this.transform.Translate(Vector3.right * Time.deltaTime * 1f);
            }
        }else
        {
            this.transform.position = Vector3.SmoothDamp(this.transform.position, targetPos, ref velocity, smoothTime);
        }


            switch (rotType)
        {
            case 1:
                this.transform.Rotate(Vector3.forward * Time.deltaTime * rotSpeed);
                break;
            case 2:
                this.transform.Rotate(Vector3.back * Time.deltaTime * rotSpeed);
                break;
            case 3:
                this.transform.Rotate(Vector3.up * Time.deltaTime * rotSpeed);
                break;
            case 4:
                this.transform.Rotate(Vector3.down * Time.deltaTime * rotSpeed);
                break;
        }

        if(this.transform.position.y < Items.instance.downBorder)
        {
            Destroy(this.gameObject);
        }
    }
}
