/*
 * Plays a scripted camera moment for each game stage: when enabled it hides the main camera, moves
 * to viewPos[GamePlay_No] and looks at target[GamePlay_No]. Depending on the stage it opens a door
 * by animation, zooms in under slow motion and back out, or just waits. DisableCameraEffects then
 * gives control back to the player, shows the main camera, advances GamePlay_No and deactivates
 * this object, so the next enable plays the next stage.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class CameraEffects : MonoBehaviour
{
    public Transform[] target;
    public Transform[] viewPos;
    public GameObject mainCam;
    public GameObject player;
    public GameObject doorOpenEffect;
    public bool exitCameraZoom=false;
    public float DoorMovement=0;
    public float  DelayToOpen=0.005f;
    public int GamePlay_No=0;
    public GameObject[] RoomInstantiateBoxes;
    public int RoomBoxNo;
    /// <summary>
    /// Set on stage 5 and above so the delayed DisableCameraEffects is scheduled once rather than
    /// every frame; DisableCameraEffects clears it.
    /// </summary>
    public bool stopUpdate=false;
    public virtual void Awake()
    {
        mainCam = GameObject.FindGameObjectWithTag("MainCamera");
        DelayToOpen = Time.deltaTime * 0.09f;
    }
    public virtual void OnEnable()
    {
        mainCam.SetActive(false);
        DoorMovement = 0;
        print("GamePlay_No " + GamePlay_No);
        this.gameObject.transform.position = viewPos[GamePlay_No].position;
        transform.LookAt(target[GamePlay_No]);
        // Stages 0, 2, 3 and 4 get the door-opening effect at the target; stage 1 and stages from
        // 5 on get none.
        if (GamePlay_No != 1 && GamePlay_No <5)
        {
            doorOpenEffect.transform.position = target[GamePlay_No].position;
            doorOpenEffect.SetActive(true);
        }
        if (GamePlay_No == 1)
        {
            player.transform.LookAt(new Vector3(target[GamePlay_No].position.x, player.transform.position.y, target[GamePlay_No].position.z));
        }
        if (GamePlay_No == 0)
        {
            target[0].GetComponent<Animator>().SetTrigger("OpenDoor");
            StartCoroutine(DoorAnimation_EffectsEnd());
        }
    }
    public virtual void Update()
    {
        if (!stopUpdate)
        {
            if (GamePlay_No >1 && GamePlay_No < 5)
            {
                StaticVariables.CurrentDoor = target[GamePlay_No].gameObject;
                target[GamePlay_No].GetComponent<Animator>().SetTrigger("OpenDoor");
                StartCoroutine(DoorAnimation_EffectsEnd());
            }
            else if (GamePlay_No ==1)
            {
                // Stage 1 zoom-in: the camera turns toward the target and narrows its field of
                // view by 45 degrees per scaled second while timeScale eases down to 0.5; below 3
                // degrees it switches to zooming out.
                if (!exitCameraZoom)
                {
                    var direction = target[GamePlay_No].position - this.transform.position;
                    var rotation = Quaternion.LookRotation(direction);
                    transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * (8));

                    if (GetComponent<Camera>().fieldOfView < 3)
                    {
                        Time.timeScale = 0.5f;
                        exitCameraZoom = true;
                    }
                    else
                    {
                        GetComponent<Camera>().fieldOfView -= (45) * Time.deltaTime;
                        if (Time.timeScale > 0.5f)
                            Time.timeScale -= Time.deltaTime;
                    }
                }
                else
                {
                    // Zoom-out finishes at 25 degrees: normal time returns, the player's group
                    // attack animation is triggered and the field of view snaps back to 60.
                    if (GetComponent<Camera>().fieldOfView >= 25)
                    {
                        Time.timeScale = 1;
                        player.gameObject.GetComponent<Animator>().SetTrigger("GroupBatAttack");
                        GetComponent<Camera>().fieldOfView = 60;
                        DisableCameraEffects();
                    }
                    else
                    {
                        GetComponent<Camera>().fieldOfView += (45) * Time.deltaTime;
                    }
                    
                }
            }
            else if(GamePlay_No==5)
            {
                print("invok");
                stopUpdate = true;
                // Invoke delays use scaled time: 3 seconds for stage 5 and 8 seconds for every
                // later stage.
                Invoke("DisableCameraEffects", 3f);            
            }
            else if (GamePlay_No > 5)
            {
                stopUpdate = true;
                Invoke("DisableCameraEffects", 8f);
            }
        }
    }
    public IEnumerator DoorAnimation_EffectsEnd()
    {
        // Disabling the Animator after 2.2 seconds leaves the door where the animation put it;
        // stages 0 and 4 spawn no room objects.
        yield return new WaitForSeconds(2.2f);
        target[GamePlay_No].GetComponent<Animator>().enabled = false;
        if(GamePlay_No!=0 && GamePlay_No != 4)
         InstantiateRoomObjects();
        DisableCameraEffects();
    }
    /// <summary>
    /// GamePlay_No is incremented here before the object deactivates itself, so the following
    /// OnEnable positions the camera for the next stage.
    /// </summary>
    public void DisableCameraEffects()
    {
        print("disable");
        stopUpdate = false;
        player.GetComponent<PlayerDetection>().enabled = true;
        player.GetComponent<mouseRotation>().enabled = true;
        player.GetComponent<PlayerMovement>().enabled = true;
        GetComponent<Camera>().fieldOfView  = 60;
        mainCam.SetActive(true);
        GamePlay_No++;
        this.gameObject.SetActive(false);
    }
    public void InstantiateRoomObjects()
    {
        Instantiate(RoomInstantiateBoxes[RoomBoxNo]);
        RoomBoxNo++; 
    }
}
