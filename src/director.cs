/*
 * Runs a scripted cutscene as a chain of shots keyed on the camera Animator's current layer-0
 * state. Each frame, Update calls co_ordinator, which finds the camera state that is playing. Once
 * that state's normalized time passes a threshold, it snaps characters to fixed world poses,
 * toggles scenery, reparents the camera and plays the next camera and character animations, which
 * hands control to the next block. Start must cache the animators before any Update runs. Two
 * flags set late in the chain make Update grow the message text and lift scenery, and the final
 * shot loads the "Home" scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class director : MonoBehaviour {
    /// <summary>
    /// Hidden until the scene6-13 branch activates it and sets msg_on, after which Update enlarges
    /// its font.
    /// </summary>
    public Text text_msg;

    /// <summary>
    /// Set only by the scene6-13 branch and never cleared, so the font growth in Update lasts until
    /// the scene is unloaded.
    /// </summary>
    bool msg_on;
    /// <summary>
    /// Set only by the scene6-12x branch and never cleared; from then on Update lifts
    /// bridge_n_walkway and graveyard every frame.
    /// </summary>
    bool move_up_on;

    /// <summary>
    /// Its Animator is the clock for the whole sequence, and its parent switches between willy,
    /// satan and none from shot to shot.
    /// </summary>
    public GameObject camera1;
    public GameObject willy;
    public GameObject willy2;
    public GameObject satan;
    public GameObject willy_only;

    public GameObject ground;
    public GameObject bed;
    public GameObject dust_willy;
    public GameObject satan_dust;
    public GameObject follow_dust;
    public GameObject graveyard;
    public GameObject bridge_n_walkway;
    public GameObject home;
    public GameObject ground_cube;
    public GameObject willy_light;

    /// <summary>
    /// Public, but Start overwrites common, common2, camera_animator and satan_animator from their
    /// GameObjects, so inspector values for those four are replaced.
    /// </summary>
    public Animator common;
    public Animator common2;
    public Animator camera_animator;
    public Animator satan_animator;
    public Animator satan_animator2;

    /// <summary>
    /// Must run before the first Update, because co_ordinator reads camera_animator and the other
    /// cached animators every frame; if any of these objects lacks an Animator, the field is null
    /// and co_ordinator throws on first use.
    /// </summary>
    public virtual void Start() {
        common = willy.GetComponent<Animator>();
        common2 = willy2.GetComponent<Animator>();
        camera_animator = camera1.GetComponent<Animator>();
        satan_animator = satan.GetComponent<Animator>();
    }

    public virtual void Update() {
        // Runs before the flag checks, so a flag that co_ordinator sets takes effect in the same
        // frame.
        co_ordinator ();
        if (msg_on == true) {
            // Adds one point per frame while the size is 60 or less, so growth stops at 61;
            // starting from 40 that takes 21 frames, and the speed depends on frame rate.
            if (text_msg.fontSize <= 60) {
                text_msg.fontSize += 1;
            }
        }
        if (move_up_on == true) {
            // Moves 3 units per second along each object's own up axis, because Translate defaults
            // to local space; at 60 fps that is 0.05 units per frame.
            bridge_n_walkway.transform.Translate (Vector3.up * Time.deltaTime * 3);
            graveyard.transform.Translate (Vector3.up * Time.deltaTime * 3);
        }
    }

    /// <summary>
    /// Loads "Home" at once and abandons the cutscene wherever it is; the print still runs after
    /// the load is requested.
    /// </summary>
    public virtual void skip() {
        SceneManager.LoadScene ("Home");
        print ("player skip");
    }

    /// <summary>
    /// Each block tests the camera state by name, then its normalizedTime, the fraction of the clip
    /// played. For example, a threshold of 0.9 on a 10 s clip fires after 9 s. The blocks are
    /// independent ifs linked only by state names, so renaming an Animator state without matching
    /// it here stalls the sequence at that shot.
    /// </summary>
    public virtual void co_ordinator() {
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("scene1-1")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .9f) {
                camera_animator.Play ("scene1-2");
                // Puts willy2 in its sleeping pose while the camera moves on to scene1-2.
                common2.Play ("sleeping_side");
            }
        }
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("scene1-2")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .5f) {
                // The same ground activation is repeated in the scene1-2 0 branch; calling
                // SetActive(true) on an active object changes nothing.
                ground.SetActive (true);
                willy.gameObject.transform.position = new Vector3 (41.586f, 3.21f, 0.102f); 
                willy.gameObject.transform.rotation = Quaternion.Euler (0, -90, 0);
                // Parenting and then setting local position and rotation fixes the camera at an
                // offset from willy, so it rides along while he runs; the same offset (0.173,
                // 0.043, 0) and 270° yaw are reused at each first-person attach.
                camera1.gameObject.transform.parent = willy.gameObject.transform;
                camera1.gameObject.transform.localPosition = new Vector3 (0.173f, 0.043f, 0);
                camera1.gameObject.transform.localRotation = Quaternion.Euler (0, 270, 0);
                dust_willy.SetActive (true);
                camera_animator.Play ("scene1-2x");
                common.Play ("running");
            }
        }
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("scene1-2x")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .6f) {
                dust_willy.SetActive (false);
                common2.Play ("sleeping_side");
                // Assigning a null parent keeps the camera's world pose at that moment, so it
                // stays where the ride ended instead of following willy.
                camera1.gameObject.transform.parent = null;
                camera_animator.Play ("scene1-2 0");
            }
        }
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("scene1-2 0")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .5f) {
                willy.gameObject.transform.position = new Vector3 (363.2f, 7.3f, -276.94f); 
                willy.gameObject.transform.rotation = Quaternion.Euler (0, 270, 0);
                ground.SetActive (true);
                // Hides the bed as the chase begins; nothing in this class re-enables it.
                bed.SetActive (false);
                dust_willy.SetActive (true);
                camera1.gameObject.transform.parent = willy.gameObject.transform;
                camera1.gameObject.transform.localPosition = new Vector3 (0.173f, 0.043f, 0);
                camera1.gameObject.transform.localRotation = Quaternion.Euler (0, 270, 0);
                camera_animator.Play ("scene6-0");
                common.Play ("running");
                // Enabled here and turned off again in the scene6-1x branch.
                follow_dust.SetActive (true);
            }
        }
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("scene6-0")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .4f) {
                // Moves willy2 to its spot by the second sleeping shot, again in the sleeping_side
                // pose.
                willy2.gameObject.transform.position = new Vector3 (350.652f, 2.816f, -323.926f); 
                willy2.gameObject.transform.rotation = Quaternion.Euler (0, 270, 0);
                camera1.gameObject.transform.parent = null;
                camera_animator.Play ("scene1-2 0 1");
                common2.Play ("sleeping_side");
            }
        }
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("scene1-2 0 1")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .4f) {
                willy.gameObject.transform.position = new Vector3 (333.8f, 6.18f, -279.22f);
                willy.gameObject.transform.rotation = Quaternion.Euler (0, 270, 0);
                camera1.gameObject.transform.parent = willy.gameObject.transform;
                camera1.gameObject.transform.localPosition = new Vector3 (0.173f, 0.043f, 0);
                camera1.gameObject.transform.localRotation = Quaternion.Euler (0, 270, 0);
                camera_animator.Play ("scene6-1");
                common.Play ("running");
                // Turns off the dust that the scene1-2 0 branch had turned on, so this running
                // shot has no dust_willy.
                dust_willy.SetActive (false);
            }

        }
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("scene6-1")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .8f) {
                // The scene6 running shots snap willy along one heading (x 301.79, 291.51, 278.66,
                // 266.58, 265.493), so an edit to one position should stay consistent with its
                // neighbours.
                willy.gameObject.transform.position = new Vector3 (301.79f, 6.24f, -274.55f);
                willy.gameObject.transform.rotation = Quaternion.Euler (0, 293.3f, 0);
                camera_animator.Play ("scene6-1x");
                common.Play ("running");
            }
        }
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("scene6-1x")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .3f) {
                willy.gameObject.transform.position = new Vector3 (291.51f, 5.99f, -270.12f);
                willy.gameObject.transform.rotation = Quaternion.Euler (0, 293.3f, 0);
                camera1.gameObject.transform.parent = null;
                // Turns off both the light and the following dust, and neither is re-enabled here,
                // so the remaining shots run without them.
                willy_light.SetActive (false);
                follow_dust.SetActive (false);
                camera_animator.Play ("scene6-2");
                common.Play ("running");
            }
        }
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("scene6-2")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .95f) {
                willy.gameObject.transform.position = new Vector3 (278.66f, 6.027f, -264.65f);
                willy.gameObject.transform.rotation = Quaternion.Euler (0, 293.3f, 0);
                camera_animator.Play ("scene6-2x");
                common.Play ("running");
            }
        }
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("scene6-2x")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .6f) {
                willy.gameObject.transform.position = new Vector3 (266.58f, 5.99f, -260.14f);
                willy.gameObject.transform.rotation = Quaternion.Euler (0, 293.3f, 0);
                camera_animator.Play ("scene6-3");
                common.Play ("slide_stop");
            }
        }
        // This state has two thresholds: past 0.5 the dust is switched off on every frame, and
        // past 0.95 the full setup below runs and moves on to scene6-6.
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("scene6-3")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .5f) {
                dust_willy.SetActive (false);
            }
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .95f) {
                willy.gameObject.transform.position = new Vector3 (265.493f, 5.99f, -259.497f);
                willy.gameObject.transform.rotation = Quaternion.Euler (0, 293.3f, 0);
                // Hides the earlier locations and the sleeping double before satan appears;
                // graveyard stays hidden, so the later upward Translate on it is not visible.
                graveyard.SetActive (false);
                home.SetActive (false);
                willy2.SetActive (false);
                satan.SetActive (true);
                satan.gameObject.transform.position = new Vector3 (274.64f, 6.12f, -263.419f);
                satan.gameObject.transform.rotation = Quaternion.Euler (0, 293.3f, 0);
                // Layer -1 plays the first state with that name, and a start time of 0 restarts
                // the clip from its beginning even if it is already playing.
                satan_animator.Play ("flying_in_air", -1, 0f);
                common.Play ("slide_stop x");
                dust_willy.SetActive (false);
                camera_animator.Play ("scene6-6");
            }
        }
        // An alternative setup that leads into scene6-6 with willy already turned toward satan
        // (113.61°) and idle; no Play call in co_ordinator starts follow_cam.
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("follow_cam")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .4f) {
                willy.gameObject.transform.position = new Vector3 (262.019f, 5.99f, -258.028f);
                willy.gameObject.transform.rotation = Quaternion.Euler (0, 113.61f, 0);
                graveyard.SetActive (false);
                home.SetActive (false);
                willy2.SetActive (false);
                satan.SetActive (true);
                satan.gameObject.transform.position = new Vector3 (271.361f, 6.12f, -261.956f);
                satan.gameObject.transform.rotation = Quaternion.Euler (0, 293.3f, 0);
                satan_animator.Play ("flying_in_air", -1, 0f);
                common.Play ("idel");
                dust_willy.SetActive (false);
                camera_animator.Play ("scene6-6");
            }
        }
        // willy's yaw of 113.6° is about 180° from satan's 293.3°, so the two face opposite
        // directions.
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("scene6-6")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .7f) {
                willy.gameObject.transform.position = new Vector3 (265.288f, 5.99f, -259.58f);
                willy.gameObject.transform.rotation = Quaternion.Euler (0, 113.6f, 0);
                common.Play ("moveing_backwards_withfear");
                camera_animator.Play ("scene6-7");
            }
        }
        // Same step as scene6-6, but it uses willy's position from follow_cam; no Play call in
        // co_ordinator starts scene6-6x.
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("scene6-6x")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .5f) {
                willy.gameObject.transform.position = new Vector3 (262.019f, 5.99f, -258.028f);
                willy.gameObject.transform.rotation = Quaternion.Euler (0, 113.6f, 0);
                common.Play ("moveing_backwards_withfear");
                camera_animator.Play ("scene6-7");
            }
        }
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("scene6-7")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .4f) {
                // Places satan about 0.27 units from willy in x, for the close talking shot.
                willy.gameObject.transform.position = new Vector3 (262.735f, 5.99f, -258.355f);
                willy.gameObject.transform.rotation = Quaternion.Euler (0, 113.6f, 0);
                satan.gameObject.transform.position = new Vector3 (263.009f, 6.12f, -258.422f);
                satan.gameObject.transform.rotation = Quaternion.Euler (0, 293.3f, 0);
                common.Play ("idel");
                satan_animator.Play ("sathan_talking");
                camera_animator.Play ("scene6-8");
            }
        }
        // Pushes willy back to 265.288 while satan stays near his old spot, and willy goes back to
        // backing away in fear.
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("scene6-8")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .5f) {
                willy.gameObject.transform.position = new Vector3 (265.288f, 5.99f, -259.58f);
                willy.gameObject.transform.rotation = Quaternion.Euler (0, 113.6f, 0);
                satan.gameObject.transform.position = new Vector3 (262.5492f, 6.12f, -258.1614f);
                satan.gameObject.transform.rotation = Quaternion.Euler (0, 293.3f, 0);
                common.Play ("moveing_backwards_withfear");
                satan_animator.Play ("sathan_talking");
                camera_animator.Play ("scene6-9");
            }
        }
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("scene6-9")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .4f) {
                // Here satan takes the x near 265.3 and willy moves to 263.129 at yaw 110.3°, so
                // their positions swap relative to the previous shot.
                satan.gameObject.transform.position = new Vector3 (265.318f, 6.213f, -259.252f);
                satan.gameObject.transform.rotation = Quaternion.Euler (0, 293.3f, 0);
                willy.gameObject.transform.position = new Vector3 (263.129f, 5.99f, -258.545f);
                willy.gameObject.transform.rotation = Quaternion.Euler (0, 110.3f, 0);
                common.Play ("idel");
                satan_animator.Play ("sathan_talking");
                camera_animator.Play ("scene6-9x");
            }
        }
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("scene6-9x")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .75f) {
                willy.gameObject.transform.position = new Vector3 (262.213f, 5.99f, -258.052f);
                willy.gameObject.transform.rotation = Quaternion.Euler (0, 113.6f, 0);
                // A start time of 0 restarts the fall clip each time this branch fires.
                common.Play ("slip_n_fall", -1, 0f);
                // Parenting without resetting the local offset keeps the camera's current world
                // pose, so it follows willy from wherever it was rather than from the first-person
                // offset.
                camera1.gameObject.transform.parent = willy.gameObject.transform;
                camera_animator.Play ("scene6-9x2");
            }
        }
        // Has the same body as the scene6-10 branch apart from the threshold (0.2 here, 0.05
        // there); both lead to scene6-11.
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("scene6-9x2")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .2f) {			
                willy.gameObject.transform.position = new Vector3 (261.072f, 5.401f, -257.56f);
                willy.gameObject.transform.rotation = Quaternion.Euler (0, 113.6f, 0);
                // Re-activates willy in case a later branch had hidden him, before the camera is
                // attached to him.
                willy.SetActive (true);
                camera1.gameObject.transform.parent = willy.gameObject.transform;
                common.Play ("slip_n_fall_endless");
                camera_animator.Play ("scene6-11");
            }
        }
        // No Play call in co_ordinator starts scene6-10, so this block fires only if the camera
        // Animator reaches it by its own transitions.
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("scene6-10")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .05f) {
                willy.gameObject.transform.position = new Vector3 (261.072f, 5.401f, -257.56f);
                willy.gameObject.transform.rotation = Quaternion.Euler (0, 113.6f, 0);
                willy.SetActive (true);
                camera1.gameObject.transform.parent = willy.gameObject.transform;
                common.Play ("slip_n_fall_endless");
                camera_animator.Play ("scene6-11");
            }
        }
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("scene6-11")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .15f) {
                satan.gameObject.transform.position = new Vector3 (264.53f, 6.12f, -259.01f);
                satan.gameObject.transform.rotation = Quaternion.Euler (0, 293.3f, 0);
                willy.gameObject.transform.position = new Vector3 (258.41f, 5.75f, -256.86f);
                willy.gameObject.transform.rotation = Quaternion.Euler (0, 113.6f, 0);
                // The camera now follows satan, so satan's moves in the next shots carry the view.
                camera1.gameObject.transform.parent = satan.gameObject.transform;
                common.Play ("slip_n_fall_endless");
                satan_animator.Play ("flying_in_air 0");
                camera_animator.Play ("scene6-11 0");
            }
        }
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("scene6-11 0")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .5f) {
                satan.gameObject.transform.position = new Vector3 (261.76f, 5.929f, -257.76f);
                satan.gameObject.transform.rotation = Quaternion.Euler (0, 293.3f, 0);
                // Detaches the camera before satan's jump, so the jump is seen from a fixed point.
                camera1.gameObject.transform.parent = null;
                satan_animator.Play ("satan_jump_down");
                camera_animator.Play ("scene6-11 1");
            }
        }
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("scene6-11 1")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .9f) {
                satan.gameObject.transform.position = new Vector3 (261.3f, 7, -257.56f);
                satan.gameObject.transform.rotation = Quaternion.Euler (0, 293.3f, 0);
                willy.gameObject.transform.position = new Vector3 (261.31f, 4.478982f, -257.66f);
                willy.gameObject.transform.rotation = Quaternion.Euler (0, 113.6f, 0);
                // Hides willy while the camera rides satan; the scene6-11x branch shows him again.
                willy.SetActive (false);
                camera1.gameObject.transform.parent = satan.gameObject.transform;
                common.Play ("slip_n_fall_endless");
                // Starts the jump clip halfway through; later branches start it at 0.6, 0 and 1.2,
                // and 1.2 lies past the end of one cycle of the clip.
                satan_animator.Play ("redone_final_jump", -1, .5f);
                camera_animator.Play ("scene6-11x");
            }
        }
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("scene6-11x")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .13f) {
                willy.gameObject.transform.position = new Vector3 (260.9f, 8.01f, -257.75f);
                willy.gameObject.transform.rotation = Quaternion.Euler (0, 113.6f, 0);
                willy.SetActive (true);
                // Places satan at y 0.4, well below willy's y of 8.01, with the same x and z.
                satan.gameObject.transform.position = new Vector3 (260.9f, .4f, -257.75f);
                satan.gameObject.transform.rotation = Quaternion.Euler (0, 293.3f, 0);
                common.Play ("slip_fall_side", -1, .6f);
                satan_animator.Play ("redone_final_jump", -1, .6f);
                camera_animator.Play ("scene6-12");
            }
        }
        // No Play call in co_ordinator starts scene6-12x; it is also the only branch that sets
        // move_up_on.
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("scene6-12x")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .8f) {
                // Uses satan.transform directly, where other branches go through gameObject; both
                // name the same Transform.
                camera1.gameObject.transform.parent = satan.transform;
                satan.gameObject.transform.position = new Vector3 (260.9f, 11.38f, -257.75f);
                satan.gameObject.transform.rotation = Quaternion.Euler (0, 293.3f, 0);
                willy.SetActive (true);
                willy.gameObject.transform.position = new Vector3 (260.9f, 11.38f, -257.75f);
                willy.gameObject.transform.rotation = Quaternion.Euler (0, 113.6f, 0);
                common.Play ("slip_fall_side", -1, 0f);
                satan_animator.Play ("redone_final_jump", -1, 0f);
                camera_animator.Play ("scene6-12");
                move_up_on = true;
            }
        }
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("scene6-12")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .4f) {
                // Returns willy to the fall spot used by scene6-9x2 and scene6-10, with satan
                // about 0.3 units away.
                willy.gameObject.transform.position = new Vector3 (261.072f, 5.401f, -257.56f);
                willy.gameObject.transform.rotation = Quaternion.Euler (0, 113.6f, 0);
                willy.SetActive (true);
                camera1.gameObject.transform.parent = willy.gameObject.transform;
                common.Play ("slip_n_fall_endless");
                satan.gameObject.transform.position = new Vector3 (260.95f, 5.401f, -257.83f);
                satan.gameObject.transform.rotation = Quaternion.Euler (0, 293.3f, 0);
                satan_animator.Play ("redone_final_jump", -1, 1.2f);
                camera_animator.Play ("scene6-13");
            }
        }
        // The last shot change: it starts the message, hides the bridge, home and ground cube, and
        // moves on to the final camera state.
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("scene6-13")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .9f) {
                camera_animator.Play ("scene6-14");
                text_msg.gameObject.SetActive (true);
                msg_on = true;		
                bridge_n_walkway.SetActive (false);
                home.SetActive (false);
                ground_cube.SetActive (false);
            } 
        }
        // Past 0.9 of the final camera state, the cutscene ends by loading "Home", the same scene
        // that skip loads.
        if (camera_animator.GetCurrentAnimatorStateInfo (0).IsName ("scene6-14")) {
            if (camera_animator.GetCurrentAnimatorStateInfo (0).normalizedTime > .9f) {
                SceneManager.LoadScene ("Home");
                print ("end scene");
            } 
        }
    }
}
