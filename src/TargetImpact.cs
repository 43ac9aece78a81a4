/*
 * Scores arrow hits on the rings of a target. Each ring collider carries this script, with its
 * point value ("1" to "10") as its tag. The first trigger entry by an object tagged Arrow records
 * the ring in the static CollidedCircle and blocks further scoring through the static
 * collisionDone. It then swaps and blinks the centre sprite and adds points×50 to Constants.Score.
 * A physical collision stops the body, parents it to the target and uses timed Invokes to remove
 * the arrow camera after 1 s and re-enable throwing after 3 s.
 */
using UnityEngine;
using System.Collections.Generic;

public class TargetImpact : MonoBehaviour
{
    /// <summary>
    /// The last collision, kept so DestroyThis can reach the arrow later.
    /// </summary>
    Collision arrow;
    public Sprite[] circles;
    public GameObject Center;
    /// <summary>
    /// Static, so it is shared by every ring instance. Once one ring scores, no ring scores again
    /// until collisionDone is set false again.
    /// </summary>
    public static string CollidedCircle = null;
    public static bool collisionDone = false;
    UILabel credit;
    int counter = 0;
    static Dictionary<string, int> amf;
    // Use this for initialization
    void Start()
    {
        // An object tagged CreditText with a UILabel must exist when the target starts.
        credit = GameObject.FindGameObjectWithTag("CreditText").GetComponent<UILabel>();
    }

    void OnCollisionEnter(Collision other)
    {
        GameObject gm = GameObject.FindGameObjectWithTag("GameManager");

        gm.SendMessage("UpdateTargetLabel");

        Rigidbody r = other.gameObject.GetComponent<Rigidbody>();
        // Zeroing velocity, freezing rotation, resetting angles and making the body kinematic
        // leaves it fixed where it hit; parenting it to the target then makes it follow a moving
        // target.
        r.velocity = new Vector3();
        r.freezeRotation = true;
        other.transform.eulerAngles = new Vector3(0, 0, 0);
        arrowRotaion.AllowRotation = false;
        r.isKinematic = true;
        arrow = other;
        Destroy(GameObject.FindGameObjectWithTag("ArrowCamPS"));
        other.transform.parent = this.gameObject.transform;
        // Removes the arrow child and the arrow camera after 1 s, and allows the next throw after
        // 3 s.
        Invoke("DestroyThis", 1);
        Invoke("AllowThrow", 3);
        GameObject.FindGameObjectWithTag("ArrowHitSound").GetComponent<AudioSource>().Play();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Arrow" && !collisionDone)
        {
            arrowRotaion.AllowRotation = false;
            CollidedCircle = this.gameObject.tag;
            collisionDone = true;
            other.transform.rotation = new Quaternion();
            // Any iTween on the ring, its parent or its grandparent, or a dollRotater on the
            // parent, counts as a moving target. The grandparent check requires the ring to have
            // one.
            if (this.transform.parent.GetComponent<iTween>() != null || this.transform.parent.parent.GetComponent<iTween>() != null || GetComponent<iTween>() != null || this.transform.parent.GetComponent<dollRotater>() != null)
            {
                PlayGamesManager.instance.UnlockAchieevment(Constants.achievement_hit_moving_target);                
            }
            FindScore();
            Invoke("AllowThrow", 1);
        }
    }
    void AllowThrow()
    {
        Controller.allowThrowArrow = true;
    }
    void DestroyThis()
    {
        // The try stops the call from failing when the arrow has no child or no collision has been
        // stored yet.
        try
        {
            Destroy(arrow.transform.GetChild(0).gameObject);
        }
        catch { }
        Destroy(GameObject.FindGameObjectWithTag("ArrowCam"));
    }
    /// <summary>
    /// Called every 0.3 s by InvokeRepeating and toggles Center six times, ending in its starting
    /// state. The seventh call resets counter and calls CancelInvoke with no arguments, which also
    /// drops any pending AllowThrow or DestroyThis scheduled on this component.
    /// </summary>
    void CircleBlinker()
    {
        if (counter < 6)
        {
            if (Center.activeInHierarchy)
            {
                Center.SetActive(false);
            }
            else
            {
                Center.SetActive(true);
            }
            counter++;
        }
        else
        {
            counter = 0;
            CancelInvoke();
        }
    }
    void FindScore()
    {
        SpriteRenderer centerRenderer = Center.GetComponent<SpriteRenderer>();
        int score = 0;
        // Any ring other than 10, including an unmatched tag, breaks the perfect-shot streak.
        if (CollidedCircle != "10") {
            Constants.perfectShotsCounter = 0;
        }
        // Ring points p select circles[10 - p], so circles needs ten sprites ordered from the 10
        // ring down to the 1 ring.
        switch (CollidedCircle)
        {
            case "10":
                score = 10;
                centerRenderer.sprite = circles[0];
                InvokeRepeating("CircleBlinker", 0.3f, 0.3f);
                // totalTargets accumulates raw ring points, without the ×50 applied to Score.
                Constants.totalTargets = Constants.totalTargets + 10;
                Constants.perfectShotsCounter++;
                if (Constants.perfectShotsCounter == 5)
                {
                    PlayGamesManager.instance.UnlockAchieevment(Constants.achievement_5_perfect_shots);
                }
                break;
            case "9":
                centerRenderer.sprite = circles[1];
                InvokeRepeating("CircleBlinker", 0.3f, 0.3f);
                score = 9;
                Constants.totalTargets = Constants.totalTargets + 9;
                break;
            case "8":
                centerRenderer.sprite = circles[2];
                InvokeRepeating("CircleBlinker", 0.3f, 0.3f);
                score = 8;
                Constants.totalTargets = Constants.totalTargets + 8;
                break;
            case "7":
                centerRenderer.sprite = circles[3];
                InvokeRepeating("CircleBlinker", 0.3f, 0.3f);
                score = 7;
                Constants.totalTargets = Constants.totalTargets + 7;
                break;
            case "6":
                centerRenderer.sprite = circles[4];
                InvokeRepeating("CircleBlinker", 0.3f, 0.3f);
                score = 6;
                Constants.totalTargets = Constants.totalTargets + 6;
                break;
            case "5":
                centerRenderer.sprite = circles[5];
                InvokeRepeating("CircleBlinker", 0.3f, 0.3f);
                score = 5;
                Constants.totalTargets = Constants.totalTargets + 5;
                break;
            case "4":
                centerRenderer.sprite = circles[6];
                InvokeRepeating("CircleBlinker", 0.3f, 0.3f);
                score = 4;
                Constants.totalTargets = Constants.totalTargets + 4;
                break;
            case "3":
                centerRenderer.sprite = circles[7];
                InvokeRepeating("CircleBlinker", 0.3f, 0.3f);
                score = 3;
                Constants.totalTargets = Constants.totalTargets + 3;
                break;
            case "2":
                centerRenderer.sprite = circles[8];
                InvokeRepeating("CircleBlinker", 0.3f, 0.3f);
                score = 2;
                Constants.totalTargets = Constants.totalTargets + 2;
                break;
            case "1":
                centerRenderer.sprite = circles[9];
                InvokeRepeating("CircleBlinker", 0.3f, 0.3f);
                score = 1;
                Constants.totalTargets = Constants.totalTargets + 1;
                break;
            default:
                break;
        }
        GameObject gm = GameObject.FindGameObjectWithTag("GameManager");
        // Each point is worth 50, so a 7-ring hit adds 350. An unmatched tag adds 0 but still
        // refreshes the labels, and UpdateShotScoer receives the raw points.
        Constants.Score = Constants.Score + (score * 50);
        credit.text = Constants.Score.ToString() + "$";
        gm.SendMessage("UpdateTargetLabel");
        gm.SendMessage("UpdateShotScoer", score);
    }
}
