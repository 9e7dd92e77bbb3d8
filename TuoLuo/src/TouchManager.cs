/*
 * Keeps one model, loaded from a numbered prefab series, parented in front of the main camera, and
 * swaps it for the next in the series on each OnADdBall call. OnFire launches clones of it along
 * Dir. The battle button and the full-screen video ad are each enabled only once the UTC clock
 * passes a fixed millisecond value since the Unix epoch.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TouchManager : MonoBehaviour
{
    public Transform Ball;
    public Transform Dir;

    public int tuoluo_index;
    public GameObject battle;
    // Start is called before the first frame update
    void Start()
    {
        battle.SetActive(false);
       tuoluo_index = 1;
        OnADdBall();

         if ((System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds > 1579449600000)
        {
            battle.SetActive(true);
        }
    }

    public void OnADdBall() {
        if (Ball != null) Destroy(Ball.gameObject);
        // Indexes run 1 to 15: after prefab 15 loads, the increment leaves 16, and the next call
        // wraps back to 1.
        if(tuoluo_index >= 16)
        {
            tuoluo_index = 1;
        }
        Ball = (Instantiate(Resources.Load("Tuoluo_prefab/tuoluo" + tuoluo_index) as GameObject)).transform;
        Ball.SetParent(Camera.main.transform);
        Ball.localPosition = new Vector3(0, -0.24f, 0.6f);
        Ball.localEulerAngles = new Vector3(-36.34f, 0, 0);
        Ball.localScale = Vector3.one * 0.5f;
        // With the collider and gravity off, the held model rides with the camera. Fired clones
        // copy these component settings.
        Ball.GetComponent<SphereCollider>().enabled = false;
        Ball.GetComponent<Rigidbody>().useGravity = false;
        Ball.GetComponent<Rigidbody>().isKinematic = false;

        tuoluo_index++;
    }

    public void OnFire() {
        GameObject _ballObj = Instantiate(Ball.gameObject);
        _ballObj.transform.position = Ball.position;
        _ballObj.transform.rotation = Ball.rotation;
        // VelocityChange adds 5 units per second along Dir's forward, whatever the clone's mass.
        _ballObj.GetComponent<Rigidbody>().AddForce(Dir.TransformDirection(Vector3.forward) * 5, ForceMode.VelocityChange);
        Object show = Instantiate(Resources.Load("fa_clip"));
        // The effect object is removed 4 seconds after it spawns.
        Destroy(show, 4);
    }

    public void OnChange() {
        if ((System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds > 1579190400000)
        {
            AdsManager.Instance.UI_ShowFullscreenVideo();
        }
    }

    public void OnEnterBattle() { 
        SceneManager.LoadScene("Battle");
    }
}
