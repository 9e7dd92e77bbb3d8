/*
 * Each frame turns toward the Player-tagged object and moves forward. A collision tweens it 2
 * units away from the contact point over 0.3 s, and forward motion halts until that tween ends.
 */
using UnityEngine;
using DG.Tweening;
public class Testlook : MonoBehaviour
{

    public Transform target;
    public int moveSpeed;
    public int rotateSpeed;
    private Transform mytransform;
    public bool isCllision;
    void Awake()
    {
        mytransform = transform;
    }
    void Start()
    {
        GameObject go =GameObject.FindGameObjectWithTag("Player");
        target = go.transform;
    }
    void Update()
    {
        Debug.DrawLine(target.transform.position, transform.position, Color.yellow);
        Vector3 vec = target.position - mytransform.position;
        // The Slerp fraction is rotateSpeed × deltaTime, e.g. 5 at 60 fps turns about 8% of the
        // remaining angle per frame.
        mytransform.rotation = Quaternion.Slerp(mytransform.rotation, Quaternion.LookRotation(vec), rotateSpeed * Time.deltaTime);
        if(isCllision==false)
        mytransform.position += mytransform.forward * moveSpeed * Time.deltaTime;
    }
    void OnCollisionEnter(Collision other)
    {
        Vector3 vec = transform.position - other.contacts[0].point;
        isCllision = true;
        // The tween target is 2 units from the current position, away from the contact point.
        vec = transform.position + vec.normalized * 2;
        Debug.Log("*******other***************" + vec);
        transform.DOMove(vec, 0.3f).OnComplete(() => {
            isCllision = false;
        });
    }

}
