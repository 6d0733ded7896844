/*
 * Each CamSwitch call disables the current camera object in cams and enables the next one,
 * activating Gate on the switch from index 2; LoadCutScene loads LoadingHell.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CamAnimscript : MonoBehaviour
{
    public GameObject[] cams;
    int camNo = 0;
    public GameObject Gate;
   

    public void CamSwitch()
    {
        if(camNo==2)
        {
            Gate.SetActive(true);
        }
            
        cams[camNo++].SetActive(false);
        cams[camNo].SetActive(true);
    }

    public void LoadCutScene()
    {
        print("call function");
        SceneManager.LoadScene("LoadingHell");
    }
}
