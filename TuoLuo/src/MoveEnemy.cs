/*
 * Moves an enemy top toward random waypoints from TestSize. It starts 2 to 4 s after Start, and
 * moves only while isMove is set and battle input is on. A hit from the player or another enemy
 * stops its tweens, pushes it away, pauses movement for 0.3 s and spawns a spark. Touching the
 * plane or entering a trigger removes the enemy and updates the GameMainUI counts, and the last
 * removal shows the victory effect and SuccessUI.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class MoveEnemy : MonoBehaviour
{

    public float speed;
    public bool isMove;
    Vector3 Direction;
    /// <summary>
    /// 1 when the player touched this enemy last and 0 otherwise; CheckEnemyNumber counts a kill
    /// only when it is 1.
    /// </summary>
    int enemy_or_player;
    Vector3 tar_vec;
    // Use this for initialization
    void Start()
    {
        enemy_or_player = 0;
        speed = 0.4f;
        Invoke("OnAddForce", Random.Range(2f, 4f));
        // From 5 s on, every 2 s, sets isMove again if it was left false.
        InvokeRepeating("OnCheckMove", 5, 2);
    }

    void OnAddForce()
    {
        isMove = true;
        // Random.Range with ints excludes the maximum, so the index is 0 to 15 and list_vec needs
        // at least 16 points.
        tar_vec = TestSize.GetInstance().list_vec[Random.Range(0, 16)];
        Direction = tar_vec - transform.position;
        tar_vec.y = transform.position.y;
        Direction.y = 0;
    }

    void OnCheckMove()
    {
        if (isMove == false)
        {
            isMove = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isMove && InputManager.GetInstance().isBattle)
        {
            // A new speed-based tween at 0.4 units per second is started every frame while moving.
            transform.DOMove(tar_vec, speed).SetSpeedBased(true);
            // Example: target (3,y,4) and position (3,y,3.6) are 0.4 apart, so a new waypoint is
            // chosen.
            if (Vector3.Distance(tar_vec, transform.position) <= 0.5f)
            {
                tar_vec = TestSize.GetInstance().list_vec[Random.Range(0, 16)];
                Direction = tar_vec - transform.position;
                tar_vec.y = transform.position.y;
                Direction.y = 0;
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "Player")
        {
            enemy_or_player = 1;
            // Stops only this enemy's own tweens; other enemies' tweens and delayed calls go on.
            DOTween.Kill(transform);
            Vector3 vec = transform.position - collision.contacts[0].point;
            Direction = vec;
            vec.y = 0;
            int speed = 3;
            transform.GetComponent<Rigidbody>().AddForce(vec.normalized * speed, ForceMode.Impulse);
            // The player gets the opposite push, 3 × 20 = 60 in Force mode for this one step.
            GameMainUI.GetInstance().player.GetComponent<Rigidbody>().AddForce(-vec.normalized * speed * 20, ForceMode.Force);

            isMove = false;
            DOVirtual.DelayedCall(0.3f, () =>
            {
                isMove = true;
            });

            GameObject go = Instantiate(GameMainUI.GetInstance().playerDatas.pengzhuang_huohua);
            go.transform.position = collision.contacts[0].point;
            Destroy(go, 1f);
            VibrationManger.GetInstance().TriggerVibrate();
        }
        else if (collision.collider.tag == "enemy")
        {
            // An enemy bump clears the player credit, so a kill counts only if the player touched
            // it last.
            enemy_or_player = 0;
            DOTween.Kill(transform);
            Direction = transform.position - collision.contacts[0].point;
            Direction.y = 0;
            int speed = 3;
            transform.GetComponent<Rigidbody>().AddForce(Direction.normalized * speed, ForceMode.Impulse);
            isMove = false;
            DOVirtual.DelayedCall(0.3f, () =>
            {
                isMove = true;
            });
            VibrationManger.GetInstance().TriggerVibrate();
            GameObject go = Instantiate(GameMainUI.GetInstance().playerDatas.pengzhuang_huohua);
            go.transform.position = collision.contacts[0].point;
            Destroy(go, 1f);
        }
        // A separate if, so a collider tagged "plane" is checked even after the branches above.
        if (collision.collider.tag == "plane")
        {
            enemy_or_player = 0;
            gameObject.SetActive(false);
            isMove = false;
            CheckEnemyNumber();
        }
    }


    void OnTriggerEnter(Collider other)
    {
        // Turning off the sphere collider keeps one enemy from counting twice through its trigger.
        GetComponent<SphereCollider>().enabled = false;
        DOTween.Kill(transform);
        // Pushed away from the world origin with impulse 1.5, then hidden 0.5 s later.
        Direction = transform.position - Vector3.zero;
        Direction.y = 0;
        float speed = 1.5f;
        transform.GetComponent<Rigidbody>().AddForce(Direction.normalized * speed, ForceMode.Impulse);
        isMove = false;
        DOVirtual.DelayedCall(0.5f, () =>
        {
            gameObject.SetActive(false);
        });
        CheckEnemyNumber();
    }

    void CheckEnemyNumber()
    {
        GameMainUI.GetInstance().enemy_total_number--;
        if (enemy_or_player == 1)
        {
            GameMainUI.GetInstance().fire_enemy_number += 1;
        }
        // Using <= keeps victory firing even if the count goes below zero.
        if (GameMainUI.GetInstance().enemy_total_number <= 0)
        {
            GameObject go = Instantiate(GameMainUI.GetInstance().playerDatas.shengli);
            go.transform.SetParent(GameMainUI.GetInstance().player.transform);

            if (GameMainUI.gcom_successui == null)
            {
				GameMainUI.gcom_successui = new SuccessUI();
			}
            GameMainUI.gcom_successui.Show();
        }
    }


}
