/*
 * Moves and turns the camera in LateUpdate to follow target from a fixed viewpoint. A helper
 * transform is placed at the target raised by offset_y, turned by angle_x about world X and
 * angle_y about world Y, and pulled back by distance to give the wanted camera position. The
 * camera is first shifted by the target's movement since the last frame, then eased toward that
 * position at move_speed while its look point eases toward the target at look_at_speed. StartMove
 * and StopMove enable and disable the component. IsMoving reports whether the last frame still
 * needed to move the camera.
 */
using UnityEngine;
using System;

[SLua.CustomLuaClass]
public class LockViewCameraController : MonoBehaviour {

    public Transform target;//要跟随的目标
    Transform _last_target;
    Vector3 _last_target_pos;

    public float move_speed = 12;    //移动速度
    public float look_at_speed = 5;  //视角过渡速度
    public float offset_y = 1.5f;

    public float angle_y = 45;
    public float angle_x = 40;

    public float distance = 10;      //距离

    /// <summary>
    /// Scratch transform created in Awake that survives scene loads and is destroyed in OnDestroy.
    /// </summary>
    Transform _want_t;
    Transform _cur_t;
    bool _has_anim;
    bool _is_moving;

    public Action LateUpdateEvent;

    void Awake()
    {
        GameObject go = new GameObject("CameraWantPos");
        UnityEngine.Object.DontDestroyOnLoad(go);

        _last_target = null;

        _cur_t = this.transform;
        _want_t = go.transform;
        _has_anim = true;

        _is_moving = false;
    }

    void OnDestroy()
    {
        if (_want_t != null)
        {
            UnityEngine.Object.Destroy(_want_t.gameObject);
        }
    }

    void OnDisable()
    {
        _is_moving = false;
    }

    public bool IsMoving
    {
        get { return _is_moving; }
    }

    public void SetNoAnim()
    {
        _has_anim = false;
    }

    public void StartMove(Transform target, bool has_anim)
    {
        this.enabled = true;

        this.target = target;
        // Clearing this makes the first LateUpdate record the target's position, so no offset is
        // applied on that frame.
        _last_target = null;

        // When false, the next frame snaps straight to the goal. LateUpdate turns easing back on
        // after that one frame.
        _has_anim = has_anim;

        _is_moving = true;
    }

    public void StopMove()
    {
        this.enabled = false;

        this.target = null;
        _last_target = null;

        _is_moving = false;
    }

    void LateUpdate()
    {
        if (!target)
        {
            return;
        }

        var cur_target_pos = target.position;
        var want_pos = _cur_t.position;

        if (_last_target != target)
        {
            _last_target = target;
            _last_target_pos = cur_target_pos;
        }

        // The target's movement since the last frame, added so the camera keeps its position
        // relative to a moving target. It is zero right after a target change.
        var offset = cur_target_pos - _last_target_pos;
        want_pos += offset;

        var look_pos = cur_target_pos;
        look_pos.y += offset_y;

        var distance_y_look = Vector3.Distance(look_pos, want_pos);
        // A point straight ahead of the camera, as far away as the real look point. Easing it
        // toward look_pos turns the camera gradually.
        var cur_target_look_pos = want_pos + _cur_t.forward * distance_y_look;

        var cur_look_pos = CalculatePos(cur_target_look_pos, look_pos, look_at_speed, _has_anim);

        _want_t.position = look_pos;
        _want_t.LookAt(look_pos + Vector3.forward);
        _want_t.Rotate(Vector3.right * angle_x, Space.World);
        _want_t.Rotate(Vector3.up * angle_y, Space.World);
        // Looking along world forward and then rotating about world X tilts the view down. With
        // distance 10 and angle_x 40, the camera sits about 6.43 above the look point and 7.66
        // back horizontally, with that horizontal back direction then turned by angle_y.
        _want_t.position -= distance * _want_t.forward;

        var want_look_pos = _want_t.position;

        Debug.DrawLine(want_look_pos, look_pos, Color.green);
        var cur_pos = CalculatePos(want_pos, want_look_pos, move_speed, _has_anim);
        _has_anim = true;

        // This holds only when the camera is already at its goal, already looking at the target,
        // and the target did not move this frame.
        bool is_near_by = MathUtils.IsNearBy(want_pos, want_look_pos, 0.01f) &&
                          MathUtils.IsNearBy(cur_target_look_pos, look_pos, 0.01f) &&
                          MathUtils.IsNearBy(offset, Vector3.zero, 0.01f);
        // When near, cur_pos is computed but not written, so the camera is left untouched.
        _is_moving = !is_near_by;
        if(_is_moving)
        {
            _cur_t.position = cur_pos;
            _cur_t.LookAt(cur_look_pos);
        }

        _last_target = target;
        _last_target_pos = cur_target_pos;

        if (LateUpdateEvent != null)
        {
            LateUpdateEvent();
        }
    }

    /// <summary>
    /// Moves about speed units per second toward pos2: rate is deltaTime·speed/distance, and Lerp
    /// caps it at 1, so it never overshoots. For example, with distance 6, speed 12 and deltaTime
    /// 0.02, rate is 0.04, a step of 0.24. Returns pos2 without animation, and pos1 on a zero
    /// deltaTime or zero distance.
    /// </summary>
    static Vector3 CalculatePos(Vector3 pos1, Vector3 pos2, float speed, bool has_anim)
    {
        if (!has_anim)
        {
            return pos2;
        }

        if (Time.deltaTime > 0)
        {
            float distance = Vector3.Distance(pos1, pos2);
            if (distance > 0)
            {
                float time = distance / speed;
                float rate = (Time.deltaTime / time);
                return Vector3.Lerp(pos1, pos2, rate);
            }
        }
        return pos1;
    }
}
