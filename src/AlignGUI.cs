/*
 * Shows a square GUITexture button near the top-right and, while a touch rests on it, draws
 * weaponBox over the whole screen.
 */
using UnityEngine;
[System.Serializable]

public class AlignGUI : MonoBehaviour {
    public float width;
    public float height;
    public bool weaponGUI=false;
    public Texture weaponBox;
    public virtual void Start()
    {
        width = 60.0f / Screen.width;
        height = 60.0f / Screen.height;
        Rect inset = this.GetComponent<GUITexture>().pixelInset;
        inset.x = Screen.width * 0.9f;
        inset.y = (Screen.height * 0.05f);
        // Integer division by 12: a 1920-pixel-wide screen gives a 160 by 160 button.
        inset.width = Screen.width / 12;
        inset.height = Screen.width / 12;
        this.GetComponent<GUITexture>().pixelInset = inset;
        
    }
    public virtual void Update()
    {
        foreach (Touch touch1 in Input.touches)
        {
            if (this.GetComponent<GUITexture>().HitTest(touch1.position))
            {
                weaponGUI = true;
            }
            // Checked after the hit test, so a touch ending on the button clears the flag in that
            // same frame.
            if (touch1.phase == TouchPhase.Ended)
                weaponGUI = false;
        }
    }
    public virtual void OnGUI() 
    {
        if (weaponGUI)
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), weaponBox);
    }
}
