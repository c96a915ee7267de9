/*
 * Controls one stacked block. While isLine is set it eases toward targetPos, and after cd seconds
 * it enables its collider, restores gravity and lets Create accept touches. Its first qualifying
 * collision clears isActive and may queue landing counts in times. FixedUpdate then waits 0.1 s
 * and scores the landing if the block is within 5 degrees of upright. Blocks that fall too far
 * remove themselves from Create.instance.housePool and are destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
public class Unit : MonoBehaviour {

    public Animator anim;
    public Rigidbody2D rb2d;
    public Vector3 targetPos;
    public bool isLine;
    public float count;
    public float cd;
    public Vector3 velocity = Vector3.zero;
    public float smoothTime = 0.3f;
    public Transform combo;
    public bool isActive;
    private float down;
    private  int times;
    /// <summary>
    /// -100 means not yet scored; scoring stores the block's height here, and the checks in Update
    /// branch on it.
    /// </summary>
    public float y=-100f;
    private bool isCombo;
    private float assessmentTime;
    void Start()
    {
        isActive=true;
        cd=1;
        times=0;
        assessmentTime=0.1f;
        isCombo=false;
    }
    void Update () 
    {
        // count accumulates frame time, so with cd=1 from Start the collider and gravity return
        // one second after isLine is set.
        if(isLine)
        {
            transform.position = Vector3.SmoothDamp(transform.position, targetPos, ref velocity, smoothTime);
            count+=Time.deltaTime;
            if(count>=cd) 
            {
                transform.GetComponent<BoxCollider2D>().enabled=true;
                Physics2D.gravity=new Vector2(0,-9.81f);
                Create.instance.canTouch=true;
                count=0;
                isLine=false;
            }
        }
        if(y!=-100f)
        {
            // A scored block that sinks more than 4 units below its scoring height costs one
            // Level; for example, a block scored at y=3 is removed once it is below -1.
            if(transform.position.y<y-4)
            {
                Score.instance.Level--;
                for(int i=0;i<Create.instance.housePool.Count;i++)
                {
                    if(Create.instance.housePool[i]==this.transform)
                    {
                        Create.instance.housePool.RemoveAt(i);
                    }
                }
                Destroy(this.gameObject);
            }
        }
        // An unscored block that drops below Items.instance.downBorder is removed without changing
        // Level.
        if(y==-100&&transform.position.y<Items.instance.downBorder)
        {
            for(int i=0;i<Create.instance.housePool.Count;i++)
            {
                if(Create.instance.housePool[i]==this.transform)
                {
                    Create.instance.housePool.RemoveAt(i);
                }
            }
            Destroy(this.gameObject);
        }
    }
    void FixedUpdate()
    {
        // The delay counts down only while a landing is pending and the block has already
        // collided.
        if(!isActive&&assessmentTime>0&&times>0)
        {
            assessmentTime-=Time.deltaTime;
        }
        if(!isActive&&times>0&&assessmentTime<=0)
        {
            // Unity reports localEulerAngles.z in the range 0 to 360, so this accepts tilts under
            // 5 degrees either way; for example, 3 or 357 pass and 10 fails.
            if((transform.localEulerAngles.z<5&&transform.localEulerAngles.z>=0)||((transform.localEulerAngles.z>355&&transform.localEulerAngles.z<=360)||transform.localEulerAngles.z<0))
            {
                down=Items.instance.downBorder;
                y=transform.position.y;
                MoneyManager.instance.CreateMoney(transform.position);
                Score.instance.AddLevel();
                // isCombo is set only when a Touched block lands on a Unit, and such landings
                // score without raising comboNum.
                if(!isCombo)
                {
                    Score.instance.comboNum+=0.2f;
                    ComboAnimation.instance.Combo();
                    AudioManager.instance.ChangeMusic(AudioManager.Music.energyAdd);
                }
                // Each pass uses up one pending count and rearms the 0.1 s delay, so several
                // counts score 0.1 s apart while the block stays upright.
                times--;
                assessmentTime = 0.1f;
                // Record effects fire when the block's top reaches within 0.4 of the previous best
                // marker, the marker is visible and the ribbon is not already entered.
                if(transform.position.y+0.4f>Score.instance.preBestPos.position.y&&!CreateRibbon.instance.IsEnter&&Score.instance.preBestPos.gameObject.activeSelf)
                {
                    CreateRibbon.instance.IsShoot=true;
                    RecordTitle.instance.initial();
                    AudioManager.instance.ChangeMusic(AudioManager.Music.handclap);
                }
                anim.SetTrigger("Smoke");
                AudioManager.instance.ChangeMusic(AudioManager.Music.House);
            }
        }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        Rigidbody2D body=transform.GetComponent<Rigidbody2D>();
        // Both halves of this test reduce to the tag not being Fly, so the rotation constraint
        // does not change the outcome; Fly blocks go to the else branch.
        if(body.constraints!=RigidbodyConstraints2D.FreezeRotation&&transform.gameObject.tag!="Fly"||body.constraints==RigidbodyConstraints2D.FreezeRotation&&transform.gameObject.tag!="Fly")
        {
            // Only the first collision is evaluated; later contacts change nothing here.
            if(isActive)
            {
                isActive=false;
                // With more than one block, the camera aims 1.5 above the newest block in the
                // pool.
                if (Create.instance.housePool.Count > 1){
                    CameraManager.instance.targetPos=new Vector3(CameraManager.instance.targetPos.x,
                    Create.instance.housePool[Create.instance.housePool.Count-1].position.y+1.5f,CameraManager.instance.targetPos.z);
                }
                // A Touched block landing on a Unit is retagged as Unit and queues one count. It
                // lowers combo even when combo is already zero.
                if(transform.gameObject.tag=="Touched"&&collision.gameObject.tag=="Unit")
                {
                    transform.gameObject.tag="Unit";
                    isCombo=true;
                    times+=1;
                    Score.instance.combo-=1;
                }
                else
                {
                    if(collision.gameObject.tag=="Unit"||collision.gameObject.tag=="Fly")
                    {
                        if(transform.gameObject.tag!="Touched")
                        {
                            if(Score.instance.combo>0)
                            {
                                Score.instance.combo -= 1;
                            }
                            times+=1;
                        }
                    }   
                    // With more than two blocks, a collision with anything other than the
                    // second-newest block returns here, before the MainHouse check.
                    if(Create.instance.housePool.Count>2&&collision.transform!=Create.instance.housePool[Create.instance.housePool.Count-2].transform)
                    {
                        return; 
                    }
                    if(collision.gameObject.name=="MainHouse")
                    {
                        if(Score.instance.combo>0)
                        {
                            Score.instance.combo -= 1;
                        }
                        times+=1;
                    }
                }
            }
        }
        else
        {
            isActive=false;
        }
    }
}
