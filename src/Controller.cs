/*
 * Drives the player's bike: Update turns mouse swipes into a target lane, a jump or a trick, while
 * the game status is Go. FixedUpdate eases the bike sideways toward that lane and moves the
 * rigidbody along movePos, whose z advances each frame. Collisions decide between landing, which
 * re-enables jumping, and death. Death sets the status to Continue and asks GameController to show
 * the continue screen 1.3 seconds later. Triggers collect pickups and report them to
 * GameController.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Controller : MonoBehaviour
{

    GameController gController;
    Rigidbody rb;
    Animator animator;
    
    /// <summary>
    /// A swipe is tracked from the press position to the current drag position, and the normalised
    /// difference is classified by slideSide.
    /// </summary>
    Vector2 slideStart;
    Vector2 slideFinish;
    Vector2 currentSlide;
    public Vector3 movePos;
    RaycastHit hit;

    float finalX;
    float speed;
    float jumpForce;

    /// <summary>
    /// True from a press until one swipe is acted on or the button is released, so one drag yields
    /// at most one action.
    /// </summary>
    bool moveSide;
    /// <summary>
    /// Set when the bike lands and cleared when a jump is made, so only one jump is possible per
    /// landing.
    /// </summary>
    public bool jump;
    public bool trick;

    public Material[] bikerMats;
    public Material[] motorMats;

    public AudioSource aSource;
    public AudioClip coinSound;
    public AudioClip swipeSound;

    void Start ()
    {
        rb = GetComponent<Rigidbody>();
        animator = GetComponent<Animator>();
        gController = Camera.main.GetComponent<GameController>();
        movePos = rb.position;

        speed = Constant.MOVESPEED;
        jumpForce = Constant.JUMPFORCE;

        finalX = 0;

        // Material indices come from PlayerPrefs, which returns 0 for a missing key, so the first
        // biker and motor materials are the defaults. Child 0 takes the biker material and
        // children 1 to 3 the motor material, so the child order of the prefab matters.
        transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().material = bikerMats[PlayerPrefs.GetInt("bikerMat")];
        transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().material = motorMats[PlayerPrefs.GetInt("motorMat")];
        transform.GetChild(2).GetComponent<SkinnedMeshRenderer>().material = motorMats[PlayerPrefs.GetInt("motorMat")];
        transform.GetChild(3).GetComponent<SkinnedMeshRenderer>().material = motorMats[PlayerPrefs.GetInt("motorMat")];
    }

    void Update ()
    {
        if(gController.gameStatu == GameController.GameStatu.Go)
        {
            PCControl();
        }
    }

    /// <summary>
    /// Snaps the bike straight onto the target lane with no easing and moves the camera sideways to
    /// match.
    /// </summary>
    public void SetPosition()
    {
        movePos.x = finalX;
        transform.position = movePos;
        Camera.main.transform.position = new Vector3(transform.position.x,
                                                     Camera.main.transform.position.y,
                                                     Camera.main.transform.position.z);
    }

    void PCControl()
    {
        // Forward movement is accumulated here each frame and applied in FixedUpdate through
        // MovePosition.
        movePos.z += speed * Time.deltaTime;
        
        if (Input.GetMouseButtonDown(0))
        {
            moveSide = true;
            slideStart = Input.mousePosition;
        }
        
        // A press recorded exactly at the screen origin leaves slideStart at zero and is ignored.
        if (Input.GetMouseButton(0) && slideStart != Vector2.zero && moveSide)
        {
            slideFinish = Input.mousePosition;

            // A drag counts only once it has moved at least 50 pixels on either axis. Shorter
            // drags keep waiting, and moveSide stays true.
            if (slideStart.x - slideFinish.x >= 50 || slideFinish.x - slideStart.x >= 50 ||
                slideStart.y - slideFinish.y >= 50 || slideFinish.y - slideStart.y >= 50)
            {
                currentSlide = new Vector2(slideFinish.x - slideStart.x, slideFinish.y - slideStart.y);

                currentSlide.Normalize();

                if (slideSide(currentSlide) == 1)
                {
                    // Lanes sit at -2, 0 and 2. The target lane gates the shift, so a swipe made
                    // mid-move cannot take finalX past the outer lanes.
                    if (finalX < 2)
                    {
                        finalX = finalX + 2;
                    }

                    aSource.PlayOneShot(swipeSound);
                    moveSide = false;
                }

                else if (slideSide(currentSlide) == 2)
                {
                    if (finalX > -2)
                    {
                        finalX = finalX - 2;
                    }

                    aSource.PlayOneShot(swipeSound);
                    moveSide = false;
                }

                else if (slideSide(currentSlide) == 3)
                {
                    if (jump)
                    {
                        rb.AddForce(Vector3.up * jumpForce);
                        jump = false;
                        gController.JumpCompleted();
                    }

                    aSource.PlayOneShot(swipeSound);
                    moveSide = false;
                }
                
                else if(slideSide(currentSlide) == 4)
                {
                    // Tricks can't stack: a new one starts only after WaitForTrickAnim clears the
                    // flag.
                    if(!trick)
                    {
                        trick = true;

                        List<int> numbers = new List<int>();

                        // Keys t1 to t10 set to 1 mark owned tricks, and one of them is picked at
                        // random.
                        for (int i = 1; i < 11; i++)
                        {
                            if (PlayerPrefs.GetInt("t" + i) == 1)
                            {
                                numbers.Add(i);
                            }
                        }

                        if(numbers.Count > 0)
                        {
                            string anim = "trick" + numbers[Random.Range(0, numbers.Count)];
                            PlayAnim(anim);
                        }
                    }

                    aSource.PlayOneShot(swipeSound);
                    moveSide = false;
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            moveSide = false;
        }
    }

    /// <summary>
    /// Time.deltaTime inside FixedUpdate is the physics step. The bike therefore slides 8 units per
    /// second, so a 2-unit lane change takes a quarter of a second. The clamp keeps it from
    /// overshooting finalX.
    /// </summary>
    void FixedUpdate()
    {
        if (gController.gameStatu == GameController.GameStatu.Go)
        {
            if (movePos.x < finalX)
            {
                movePos.x += 8f * Time.deltaTime;
                if (movePos.x > finalX)
                {
                    movePos.x = finalX;
                }
            }

            if (movePos.x > finalX)
            {
                movePos.x -= 8f * Time.deltaTime;
                if (movePos.x < finalX)
                {
                    movePos.x = finalX;
                }
            }

            // The height is taken from the rigidbody, so jumps and falls are left to physics while
            // x and z are driven directly.
            movePos.y = rb.position.y;

            rb.MovePosition(movePos);

            if(!trick)
            {
                PlayAnim("drive");
            }
        }

        // Adds extra downward pull on every physics step, whatever the game status.
        rb.velocity += Vector3.down * 0.5f;
    }
    
    void MobileControl()
    {
    }
    
    public void PlayAnim(string animName)
    {
        animator.Play(animName);

        // Only trick animations schedule the reset: "trick10" holds the flag for 2 seconds and
        // every other trick for 1.667 seconds.
        if(animName.Contains("trick"))
        {
            if (animName != "trick10")
            {
                StartCoroutine(WaitForTrickAnim(1.667f));
            }
            else
            {
                StartCoroutine(WaitForTrickAnim(2f));
            }
        }
    }

    IEnumerator WaitForTrickAnim(float time)
    {
        yield return new WaitForSeconds(time);

        trick = false;

        // The drive animation and the trick reward happen only if the rider is still racing when
        // the timer ends.
        if(gController.gameStatu == GameController.GameStatu.Go)
        {
            PlayAnim("drive");
            gController.TrickCompleted();
        }
    }

    /// <summary>
    /// Classifies a normalised swipe: 1 is right, 2 is left, 3 is up and 4 is down. For example, a
    /// drag of (60, 20) normalises to about (0.95, 0.32), which is right. A diagonal such as (50,
    /// 50) gives (0.71, 0.71), which fails all four tests and returns 0, so no action is taken and
    /// the drag keeps waiting.
    /// </summary>
    int slideSide(Vector2 currentSwipe)
    {
        if (currentSwipe.x > 0.25 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
        {
            return 1;
        }
        if (currentSwipe.x < -0.25 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
        {
            return 2;
        }
        if (currentSwipe.y > 0.25 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
        {
            return 3;
        }
        if (currentSwipe.y < -0.25 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
        {
            return 4;
        }

        return 0;
    }

    void OnCollisionEnter(Collision col)
    {
        if(col.gameObject.tag == "Platform")
        {
            // A Pillar seen straight ahead by the forward ray kills the rider. Any other contact
            // with it counts as landing on top.
            if(col.gameObject.name.StartsWith("Pillar"))
            {
                if (collisionSide(Vector3.forward, "Pillar"))
                {
                    Die();
                }
                else
                {
                    jump = true;
                    movePos.y = rb.position.y;
                }
            }
            else
            {
                jump = true;
                movePos.y = rb.position.y;
            }
        }

        if (col.gameObject.tag == "Obstacle")
        {
            // These trains kill on a head-on hit, when the rider's pivot is below the train's, or
            // when a train is seen to either side. Otherwise the rider survives the contact.
            if(col.gameObject.name.Contains("Pf_Train01") || 
               col.gameObject.name.Contains("Pf_Train03") || 
               col.gameObject.name.Contains("Pf_Train04"))
            {
                if (collisionSide(Vector3.forward, "Pf_Train0"))
                {
                    Die();
                }
                else if (transform.position.y < col.transform.position.y)
                {
                    Die();
                }
                else if (collisionSide(Vector3.left, "Pf_Train0") ||
                        collisionSide(Vector3.right, "Pf_Train0"))
                {
                    Die();
                }
            }
            else if(col.gameObject.name.Contains("Pf_Train02"))
            {
                // This train is survived only in its own lane. For example, a rider at x 1.9
                // rounds to 2 and matches a train at 2, but a rider at 0.6 rounds to 1 and dies.
                if (Mathf.Round(transform.position.x) != Mathf.Round(col.transform.position.x))
                {
                    Die();
                }
            }
            else
            {
                // Every other obstacle kills on any contact.
                Die();
            }
        }
    }

    bool collisionSide(Vector3 side, string targetName)
    {
        // The ray starts half a unit above the bike's pivot and has no length limit, so the first
        // collider in that direction, at any distance, decides the result.
        if (Physics.Raycast(new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z), side, out hit))
        {
            if (hit.collider.name.Contains(targetName))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
            return false;

    }

    void Die()
    {
        // A rider who is not riding has already died, so a later hit plays no second death.
        if (gController.gameStatu != GameController.GameStatu.Go)
        {
            return;
        }

        // The status changes first, so the guard above ignores any further hits during the death
        // animation.
        gController.gameStatu = GameController.GameStatu.Continue;
        StopCoroutine(WaitForTrickAnim(0));

        // Random.Range with integer bounds excludes the upper one, so num is 0 or 1 and each death
        // animation is equally likely.
        int num = Random.Range(0, 2);

        if (num == 0)
        {   
            PlayAnim("die1");
        }
        else
        {
            PlayAnim("die2");
        }

        StartCoroutine(SetContinue());
    }

    IEnumerator SetContinue()
    {
        yield return new WaitForSeconds(1.3f);
        gController.ShowContinue();
    }

    void OnTriggerEnter(Collider trig)
    {
        // Names are checked before the Coin tag, so a "Coin S" object gives the double-coin bonus
        // even if it is tagged Coin.
        if(trig.gameObject.name.StartsWith("Magnet"))
        {
            gController.GetMagnet();

            Destroy(trig.gameObject);
            aSource.PlayOneShot(coinSound);
        }

        else if(trig.gameObject.name.StartsWith("Coin S"))
        {
            gController.GetX2Coin();

            Destroy(trig.gameObject);
            aSource.PlayOneShot(coinSound);
        }

        else if(trig.gameObject.tag == "Coin")
        {
            gController.AddCoin();

            Destroy(trig.gameObject);
            aSource.PlayOneShot(coinSound);
        }

        else if(trig.gameObject.name.Contains("GasCan"))
        {
            Destroy(trig.gameObject);
            gController.AddDrum();
            aSource.PlayOneShot(coinSound);
        }

        else if(trig.gameObject.name.StartsWith("gift_1"))
        {
            // The gift flag is saved to disk at once instead of waiting for the next save.
            PlayerPrefs.SetInt("getGift", 1);
            PlayerPrefs.Save();
            Destroy(trig.gameObject);
        }
    }
}
