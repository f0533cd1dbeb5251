/*
 * Chases the object tagged Player, feeling for obstacles with 2-unit raycasts ahead, left and
 * right. Each frame while _defeatMe is false, Update advances toward the player when nothing is
 * ahead and the player is within 50 units. It then refreshes the three obstacle flags and lets
 * CheckCollision turn the enemy around blockages. When _defeatMe is set from outside, Defeat moves
 * the enemy away from the player until they are 25 units apart, then puts it back at its start
 * position and the chase resumes.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour {    

    public GameObject _player;
    float _distFromPlayer;
    float _anglePlayer;
    public float _lookSpeed;
    public float _followSpeed;
    Vector3 _relativePosi;
    public bool _defeatMe;
    public bool _rightObs;
    public bool _leftObs;
    public bool _frontObs;
	public bool _attackAble;
    Vector3 _spawnPosition;
    Vector3 _playerSide;

	// Use this for initialization
	void Start () {
        // Saved so that Defeat can return the enemy here.
        _spawnPosition = transform.position;
        _defeatMe = false;
        _attackAble = false;

        _player = GameObject.FindGameObjectWithTag("Player");
    }
	
	// Update is called once per frame
	void Update () {

        // Measured before any movement this frame; Defeat reuses this value.
        _distFromPlayer = (_player.transform.position - transform.position).magnitude;

        RaycastHit Hit;
        Debug.DrawRay(transform.position + new Vector3(0, 0.25f, 0), transform.forward, Color.red, 2f);
        if (!_defeatMe)
        {
            _relativePosi = _player.transform.position - transform.position;
            Quaternion _relativeRot = Quaternion.LookRotation(_relativePosi);
            // Any hit within 2 units ahead sets _frontObs; the Item tag only adds a log line.
            if (Physics.Raycast(transform.position, transform.forward, out Hit, 2f))
                {
                    if (Hit.transform.tag == "Item")
                    {
                        _frontObs = true;
                        print("WallInFront");
                    }
                    else
                    {
                        _frontObs = true;
                    }
                }
                else
                {
                    _frontObs = false;
                    if (_distFromPlayer <= 50 && !_frontObs)
                    {
                        // Slerp by Time.deltaTime * _lookSpeed turns a fraction of the way each
                        // frame, for example 0.1 at 60 fps with a speed of 6, and the step forward
                        // follows the new facing.
                        transform.rotation = Quaternion.Slerp(transform.rotation, _relativeRot, Time.deltaTime * _lookSpeed);
                        transform.Translate(Vector3.forward * Time.deltaTime * _followSpeed);
                    }
                }
            





                Debug.DrawRay(transform.position, -transform.right, Color.red, 2f);
                // Side flags are set only for Item hits; hitting anything else clears them.
                if (Physics.Raycast(transform.position, -transform.right, out Hit, 2f))
                {
                    if (Hit.transform.tag == "Item")
                    {
                        print("WallOnLeft");
                        _leftObs = true;
                    }
                    else
                    {
                        _leftObs = false;
                    }
                }
                else
                {
                    _leftObs = false;
                }


                Debug.DrawRay(transform.position, transform.right, Color.red, 2f);
                if (Physics.Raycast(transform.position, transform.right, out Hit, 2f))
                {
                    if (Hit.transform.tag == "Item")
                    {
                        print("WallOnRight");
                        _rightObs = true;
                    }
                    else
                    {
                        _rightObs = false;
                    }
                }
                else
                {
                    _rightObs = false;
                }

                   



            // Runs only after all three flags have been refreshed for this frame.
            CheckCollision();
        }
        else
        {
            Defeat();
        }
    }

    void AnimationControl()
    { 
    }

    /// <summary>
    /// Turns toward the direction from the player to the enemy and moves that way at the chase
    /// speeds.
    /// </summary>
    void Defeat()
    {
        _relativePosi = transform.position - _player.transform.position;
        Quaternion _relativeRot = Quaternion.LookRotation(_relativePosi);
        transform.rotation = Quaternion.Slerp(transform.rotation, _relativeRot, Time.deltaTime * _lookSpeed);
        transform.Translate(Vector3.forward * Time.deltaTime * _followSpeed);

        // At 25 units or more, the enemy snaps back to its spawn point and chases again from the
        // next frame.
        if (_distFromPlayer >= 25)
        {
            transform.position = new Vector3(_spawnPosition.x, _spawnPosition.y, _spawnPosition.z);
            _defeatMe = false;
        }

    }

    /// <summary>
    /// Blocked ahead and right turns left, and blocked ahead and left turns right; the order of the
    /// checks means an enemy blocked on all three sides turns left. The player's side only gates
    /// the turn, which is skipped if the player lies exactly on the local x = 0 plane. Blocked only
    /// ahead, the enemy turns away from the player and moves forward.
    /// </summary>
    void CheckCollision()
    {
        if (_frontObs && _rightObs)
        {
            _playerSide = transform.InverseTransformPoint(_player.transform.position);
            // Positive local x means the player is on the right. Either way the enemy turns to
            // the free left side.
            if (_playerSide.x > 0)
            {
                print("MoveLeft"); 
                LeftMove();
            }
            else if (_playerSide.x < 0)
            {
                print("MoveLeft");
                LeftMove();
            }
        }

        else if (_frontObs && _leftObs)
        {
            _playerSide = transform.InverseTransformPoint(_player.transform.position);
            // Either way the enemy turns to the free right side.
            if (_playerSide.x > 0)
            {
                print("MoveRight");
                RightMove();
            }
            else if (_playerSide.x < 0)
            {
                print("MoveRight");
                RightMove();
            }
        }

        else if (_frontObs)
        {
            _relativePosi = transform.position - _player.transform.position;
            Quaternion _relativeRot = Quaternion.LookRotation(_relativePosi);
            transform.rotation = Quaternion.Slerp(transform.rotation, _relativeRot, Time.deltaTime * _lookSpeed);
            transform.Translate(Vector3.forward * Time.deltaTime * _followSpeed);
        }
    }

    void Move()
    {
        transform.Translate(Vector3.forward * Time.deltaTime * _followSpeed);
    }

    /// <summary>
    /// The target is 90 degrees left of the current facing and is recomputed each frame, so the
    /// enemy keeps turning while the flags that call this still hold.
    /// </summary>
    void LeftMove()
    {
        Quaternion _relativeRot = Quaternion.LookRotation(-transform.right);
        transform.rotation = Quaternion.Slerp(transform.rotation, _relativeRot, Time.deltaTime * _lookSpeed);
    }

    /// <summary>
    /// Mirrors LeftMove, turning toward the enemy's right.
    /// </summary>
    void RightMove()
    {
        Quaternion _relativeRot = Quaternion.LookRotation(transform.right);
        transform.rotation = Quaternion.Slerp(transform.rotation, _relativeRot, Time.deltaTime * _lookSpeed);
    }

}
