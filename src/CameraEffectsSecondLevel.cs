/*
 * Plays a short cutscene camera. When enabled, it hides the main camera, moves to the viewpoint at
 * index GamePlay_No and looks at the matching target. Update then chooses a behaviour from the
 * target's name: door opening, wall break, shrinking section, orbit or a timed hold. Every branch
 * leads to DisableCameraEffects, which gives control back, restores the main camera, advances
 * GamePlay_No and disables this object. target and viewPos are read at the same index, so they
 * must stay paired.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CameraEffectsSecondLevel : MonoBehaviour
{
    public Transform[] target;
    public Transform[] viewPos;
    public GameObject mainCam;
    public GameObject player;
    public GameObject doorOpenEffect;

    public float DoorMovement;
    public float DelayToOpen;
    public int GamePlay_No;

    public AudioClip[] cam2Audios;
    public bool stopUpdate;
    public int rotspeed;

    public GameObject hell_line;
    public GameObject hell_Platform;
    public GameObject wall_break;
    public bool one_time;

    public CameraEffectsSecondLevel()
    {
        this.DelayToOpen = 0.005f;
    }

    public virtual void Awake()
    {
        // GameObject.Find only finds active objects, so Rainbow must be active in the scene when
        // this wakes, or OnEnable fails on it.
        doorOpenEffect = GameObject.Find("Rainbow");
        mainCam = GameObject.FindGameObjectWithTag("MainCamera");
        DelayToOpen = Time.deltaTime * 0.09f;
    }

    public virtual void OnEnable()
    {
        // The main camera stays hidden for the whole cutscene, and DisableCameraEffects switches
        // it back on.
        mainCam.SetActive(false);
        DoorMovement = 0;

        // With GamePlay_No = 2, the camera sits at viewPos[2] and faces target[2].
        gameObject.transform.position = viewPos[GamePlay_No].position;
        transform.LookAt(target[GamePlay_No]);

        // The door effect is placed only for indices below 12 whose target is not the hell intro,
        // and never in the Graveyard or Hell scenes.
        if (target[GamePlay_No].transform.name != "introPosHell" && GamePlay_No < 12)
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Graveyard")
            {
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Hell")
                {
                    doorOpenEffect.transform.position = target[GamePlay_No].position;
                    doorOpenEffect.SetActive(true);

                    // Section targets get the effect pinned at z = 1.6 instead of at the target's
                    // own depth.
                    if (target[GamePlay_No].transform.name == "Section")
                    {
                        doorOpenEffect.transform.position = new Vector3(
                            doorOpenEffect.transform.position.x,
                            doorOpenEffect.transform.position.y,
                            1.6f);
                    }
                }
            }
        }
    }

    public virtual void Update()
    {
        // Branches that use Invoke set stopUpdate so they schedule the end once. Coroutine
        // branches leave it false and start another coroutine each frame, and the first of these
        // ends the cutscene.
        if (!stopUpdate)
        {
            if (target[GamePlay_No].transform.name == "Section")
            {
                StartCoroutine_Auto(waitFunction());

                // Lowers z scale by one per frame while it is above 3; for example, 6.5 goes to
                // 5.5, 4.5, 3.5, 2.5 and then stops.
                if (target[GamePlay_No].transform.localScale.z > 3)
                {
                    target[GamePlay_No].transform.localScale = new Vector3(
                        target[GamePlay_No].transform.localScale.x,
                        target[GamePlay_No].transform.localScale.y,
                        target[GamePlay_No].transform.localScale.z - 1);
                }
            }
            else
            {
                if (target[GamePlay_No].transform.name == "unbroken_wall")
                {
                    target[GamePlay_No].gameObject.SetActive(false);

                    // one_time is never reset here, so the broken wall is shown at most once in
                    // this component's lifetime.
                    if (!one_time)
                    {
                        print("wall break happend ");
                        wall_break.SetActive(true);
                        this.one_time = true;
                    }

                    StartCoroutine_Auto(waitFunction());
                }
                else
                {
                    if (target[GamePlay_No].transform.name == "UFO") StartCoroutine_Auto(waitFunction());
                    else
                    {
                        // Index 12 and the hell intro target only hold the view for 1.5 seconds.
                        if (GamePlay_No == 12 || target[GamePlay_No].transform.name == "introPosHell")
                        {
                            stopUpdate = true;
                            Invoke("DisableCameraEffects", 1.5f);
                        }
                        else
                        {
                            // The named targets that follow differ only in hold time: 6 seconds
                            // for UFO_school and 4 for dummypos.
                            if (target[GamePlay_No].transform.name == "UFO_school")
                            {
                                stopUpdate = true;
                                Invoke("DisableCameraEffects", 6f);
                            }
                            else
                            {
                                if (target[GamePlay_No].transform.name == "dummypos")
                                {
                                    print("grimreaper");
                                    stopUpdate = true;
                                    Invoke("DisableCameraEffects", 4f);
                                }
                                else
                                {
                                    if (target[GamePlay_No].transform.name == "Willy_IN_Tpose")
                                    {
                                        // The orbit speed rises by 5 degrees per second on every
                                        // frame, so the turn speeds up; after 60 frames it reaches
                                        // 300 degrees per second.
                                        rotspeed += 5;
                                        transform.RotateAround(target[GamePlay_No].transform.position, Vector3.up, Time.deltaTime * rotspeed);
                                        transform.Translate(Vector3.right * Time.deltaTime * 10);
                                        hell_line.SetActive(false);
                                        // The platform sinks 0.01 units per frame, so the sink
                                        // speed depends on the frame rate.
                                        hell_Platform.transform.position = new Vector3(
                                            hell_Platform.transform.position.x,
                                            hell_Platform.transform.position.y - 0.01f,
                                            hell_Platform.transform.position.z);

                                        // Aiming again after the orbit and the sideways step keeps
                                        // the target centred.
                                        transform.LookAt(target[GamePlay_No]);
                                        // This branch never sets stopUpdate, so the IsInvoking
                                        // check is what schedules the 10-second end only once.
                                        if (!IsInvoking("DisableCameraEffects"))
                                            Invoke("DisableCameraEffects", 10f);
                                    }
                                    else
                                    {
                                        // Any other target is treated as a door and needs an
                                        // Animator with an OpenDoor trigger. Like the coroutine
                                        // branches, this runs again every frame until the cutscene
                                        // ends.
                                        StaticVariables.CurrentDoor = target[GamePlay_No].gameObject;
                                        target[GamePlay_No].GetComponent<Animator>().SetTrigger("OpenDoor");
                                        StartCoroutine_Auto(DoorAnimation_EffectsEnd());
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Uses the player's three control components directly, so each must be present on player.
    /// </summary>
    public virtual void DisableCameraEffects()
    {
        stopUpdate = false;
        player.GetComponent<PlayerDetection>().enabled = true;
        player.GetComponent<mouseRotation>().enabled = true;
        player.GetComponent<PlayerMovement>().enabled = true;
        GetComponent<Camera>().fieldOfView = 60;
        mainCam.SetActive(true);
        // The index is advanced before the object is deactivated, so the next OnEnable plays the
        // following cutscene.
        GamePlay_No++;
        gameObject.SetActive(false);
    }

    public virtual IEnumerator DoorAnimation_EffectsEnd()
    {
        yield return new WaitForSeconds(2.2f);
        // Stops the door's Animator 2.2 seconds after the trigger, then ends the cutscene.
        target[GamePlay_No].GetComponent<Animator>().enabled = false;
        DisableCameraEffects();
    }

    public virtual IEnumerator waitFunction()
    {
        yield return new WaitForSeconds(5);
        DisableCameraEffects();
    }
}
