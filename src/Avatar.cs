/*
 * Drives a character through a small state machine and keeps its clothing children in step with
 * saved settings. The status field indexes the Ai delegate table built in Awake, and Update runs
 * that handler every frame: 0 sways along z at a waypoint, 1 and 2 walk toward a waypoint, and 3
 * and 4 do nothing. The public Start methods switch status, then set pose and animation. Each
 * handler uses the waypoint child whose index equals status. Init, RefreshClothesById and
 * VerificationConstraint show or hide child objects by index and record each change through
 * Setting.
 */
using UnityEngine;

public class Avatar : MonoBehaviour {

    public int roleID;
    public string rolename;
    public float clothesX;
    public BodyBox bodyBox;
    public string[] Constraint;
    delegate void AIHandler();

    Transform waypoint;
    /// <summary>
    /// Handlers indexed by status, so status must stay in 0..4 or Update throws an index error.
    /// </summary>
    AIHandler[] Ai;

    /// <summary>
    /// Starts at 0, so SurroundHouse runs from the first frame until a Start method changes it.
    /// </summary>
    int status;

    void Awake() {
        // GameObject.Find returns null when no active WayPoint exists, and reading transform then
        // throws; its children 0..4 pair with the status values.
        waypoint = GameObject.Find("WayPoint").transform;
        Ai = new AIHandler[] {SurroundHouse, SetOut, SetOut, NoneAction, NoneAction};
    }

    // Use this for initialization
    void Start() {
        Init();
    }

    // Update is called once per frame
    void Update() {
        Ai[status]();
    }

    private void SurroundHouse() {
        // PingPong(Time.time, 5) runs 0..5, so z sweeps -2..3; for example, Time.time 7 gives
        // PingPong 3 and z 1.
        transform.position = new Vector3(waypoint.GetChild(status).transform.position.x,
                                           waypoint.GetChild(status).transform.position.y,
                                           Mathf.PingPong(Time.time, 5) - 2f);

        // Near either end of the sweep the character is turned about the up axis by
        // Time.deltaTime*5 each frame, so it faces back the way it came.
        if (transform.position.z >= 2.7 || transform.position.z <= -1.7) {
            transform.RotateAround(new Vector3(0, 1, 0), Time.deltaTime*5);
        }
    }

    private void SetOut() {
        // Moves 1 unit per second toward the current waypoint child.
        transform.position = Vector3.MoveTowards(transform.position, waypoint.GetChild(status).transform.position, Time.deltaTime * 1);

        // Within 1 unit of child 1 it switches to status 2 and faces child 2. In status 2 the same
        // check keeps status at 2, so it ends up walking onto child 2.
        if (Vector3.Distance(transform.position, waypoint.GetChild(status).transform.position) < 1.0f) {
            status = 2;
            transform.LookAt(waypoint.GetChild(status).transform.position, Vector3.up);
        }
    }

    private void NoneAction() {}

    // 跑出去
    public void StartSetOut() {
        status = 1;
        // Faces child 1 first, because SetOut only moves position and never turns the character on
        // the way.
        transform.LookAt(waypoint.GetChild(status).transform.position, Vector3.up);
        animation.Play("run");
    }

    // 环顾四周
    public void StartFront() {
        status = 0;
        animation.Play("run");
        
    }

    // 装扮开始
    public void StartClothes() {
        status = 3;
        // Snaps to child 3 and copies its rotation; status 3 runs NoneAction, so the character
        // then stays put.
        transform.position = waypoint.GetChild(status).transform.position;
        transform.eulerAngles = waypoint.GetChild(status).transform.eulerAngles;
        animation.wrapMode = WrapMode.Loop;
        animation.Play("run");
    }

    // 跳舞
    public void StartScore() {
        status = 4;
        transform.position = waypoint.GetChild(status).transform.position;
        transform.eulerAngles = waypoint.GetChild(status).transform.eulerAngles;
        animation.wrapMode = WrapMode.Loop;
        // Random.Range with ints excludes the upper bound, so this plays jump1, jump2 or jump3.
        animation.Play("jump" + Random.Range(1, 4));
    }

    // 行为初始化
    public void Init() {
        int ClothesCount = Setting.GetClothesCount(rolename);
        // Children 1..ClothesCount are clothes and child 0 is skipped; with ClothesCount 3,
        // children 1, 2 and 3 are set, so at least ClothesCount+1 children must exist.
        for (int i = 1; i < ClothesCount+1; i++) {
            GameObject temp = transform.GetChild(i).gameObject;
            
            // Stored status 2 means the item is worn and shown; any other value hides it.
            if (Setting.GetClothesStatus(rolename, i) == 2) {
                temp.SetActiveRecursively(true);
            } else {
                temp.SetActiveRecursively(false);
            }
        }

    
        transform.position = bodyBox.transform.position;
    }

    public void RefreshClothesById(int id) {
        // Toggles one item. Turning it on first clears conflicting items, then shows it. Both
        // directions are stored under Config.ROLE_NAME.
        if (transform.GetChild(id).gameObject.active) {
            transform.GetChild(id).gameObject.active = false;
            Setting.SetBeFreeClothes(Config.ROLE_NAME, id);
        } else {
            VerificationConstraint(id);
            transform.GetChild(id).gameObject.active = true;
            Setting.SetBeUseredClothes(Config.ROLE_NAME, id);
        }

    }

    public void ChangePlayer(bool bClothes){
        bodyBox.ChangeWardrobe();
        if (bClothes) {
            StartClothes();
        }
    }

    /// <summary>
    /// 验证衣服排斥关系
    /// </summary>
    /// <param name="id">装备id</param>
    private void VerificationConstraint(int id){
        // Each Constraint entry is a colon-separated group of child indices that exclude each
        // other; with "2:5:7", putting on 5 takes off 2 and 7 where their stored status is 2.
        // Every group holding id is cleared, and a non-numeric part makes int.Parse throw.
        for (int i = 0; i < Constraint.Length; i++) {
            string[] ids = Constraint[i].Split(':');
            for (int j = 0; j < ids.Length; j++) {
                if (id == int.Parse(ids[j])) {
                    for (int z = 0; z < ids.Length; z++) {
                        if (Setting.GetClothesStatus(rolename, int.Parse(ids[z])) == 2) {
                            transform.GetChild(int.Parse(ids[z])).gameObject.active = false;
                            Setting.SetBeFreeClothes(rolename, int.Parse(ids[z]));
                        }
                    }
                }
            }
        }
    }
}
