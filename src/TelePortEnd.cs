/*
 * Four seconds of scaled game time after this object starts, loads the scene named LoadingSchool
 * in place of the current one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
[System.Serializable]
public class TelePortEnd : MonoBehaviour {

    public virtual void Start()
    {
        StartCoroutine(NextLevel());
    }

    public virtual void Update()
    {
    }

    public IEnumerator NextLevel()
    {
        yield return new WaitForSeconds(4);
        SceneManager.LoadScene("LoadingSchool");
    }
}
