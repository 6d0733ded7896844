/*
 * Runs a step-by-step tutorial driven by StaticVariables.tutor: whenever that counter is above the
 * local index i, learn shows the next chapter object and hides the previous one. Each button
 * handler advances the counter only when it is at that handler's expected step, and a once entry
 * stops the handler from advancing it twice. In school mode there are four chapters and
 * TutorialProgress is recorded as 2; in default mode there are nine chapters, progress is recorded
 * as 1, and key is shown at step 5 or after three broken pots. Start removes the tutorial if
 * PlayerPrefs show that mode's mark was already reached.
 */
using UnityEngine;

public class tutor : MonoBehaviour
{
    public GameObject[] chapters;
    [SerializeField]
    GameObject key;
    public bool school_level;
    int i;
    bool key_flag;
    public GameObject swipeBG;
    public bool[]once;
    void Start()
    {
        // Default mode starts at 1 so the first Update shows chapter 0; the school level overrides
        // this with 0.
        StaticVariables.tutor = 1;
        StaticVariables.number_of_pots_broken = 0;
        if(school_level)
        {
            StaticVariables.tutor=0;
            if(PlayerPrefs.GetInt("TutorialProgress",0)==2)
            {
                Destroy(gameObject);
            }
        }else if(PlayerPrefs.GetInt("TutorialProgress",0)>=1)
        {
            // Destroy takes effect at the end of the frame, so key is still activated on this
            // line.
            Destroy(gameObject);
            key.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Pressing the 0 key advances the tutorial by one step.
        if(Input.GetKeyDown("0")){
            StaticVariables.tutor++;
        }

        // Shows at most one chapter per frame; if tutor jumps by several steps, learn catches up
        // over the following frames.
        if (i < StaticVariables.tutor)
            learn();
        if(!school_level)
        {
        // key_flag keeps this from running more than once; three broken pots also force tutor to
        // 5, which skips ahead.
        if(StaticVariables.tutor==5||StaticVariables.number_of_pots_broken>=3)
        {
            if(!key_flag){
            key.SetActive(true);
                if(StaticVariables.number_of_pots_broken>=3)
                {
                StaticVariables.tutor=5;
                }
            key_flag=true;}
        }
        }
    }


    /// <summary>
    /// In default mode, for example at i=3, this shows chapters[3], hides chapters[2] and sets i to
    /// 4. When i reaches 9, TutorialProgress is raised to 1, and the next call only hides
    /// chapters[8]. swipeBG is visible only while i is 1, that is, during chapter 0.
    /// </summary>
    void learn()
    {
        if(!school_level)
        {
        if(i<=9)
        {
            if(i!=9)
            {
            chapters[i].SetActive(true);
            
            }
            if(i!=0)
            chapters[i - 1].SetActive(false);
            i++;

            if(i==9)
            if(PlayerPrefs.GetInt("TutorialProgress",0)<1)
            {
                PlayerPrefs.SetInt("TutorialProgress",1);
                
            }
            print("-->"+i);
        }
            if(i==1){
                swipeBG.SetActive(true);
            }else{
                swipeBG.SetActive(false);
            }


        }else 
        {
            
            // School mode follows the same pattern with four chapters and raises TutorialProgress
            // to 2 once chapters[3] is shown.
            if (i != 4)
            {
            chapters[i].SetActive(true);
            }
           if(i!=0)
            chapters[i - 1].SetActive(false);
             i++;
               if(i==4){
            if(PlayerPrefs.GetInt("TutorialProgress",0)<2)
            {
                PlayerPrefs.SetInt("TutorialProgress",2);
            }
            }
        }
    
    }


    /// <summary>
    /// Each handler advances tutor only at its expected step. Default mode: action button at 3,
    /// dodge at 4, weapon store at 6, ball at 7, upgrade at 8. School mode: weapon store at 1, ball
    /// at 2, upgrade at 3.
    /// </summary>
    public void action_button_press()
    {
        if(!once[0])
        if(StaticVariables.tutor ==3)
        {
            StaticVariables.tutor++;
            once[0]=true;
        }
    }

   public void dodge_right()
    {
        if(!once[2])
        if(StaticVariables.tutor ==4)
        {
            StaticVariables.tutor++;
            once[2]=true;
        }
    }
    public void weapon_store()
    {
        print("weapon button click happed"+ StaticVariables.tutor);
          if(school_level){
        if(!once[0]) 
        if (StaticVariables.tutor ==1)
        {
            print("here");

            StaticVariables.tutor++;
            once[0]=true;
        }
          }else
          {
              if(!once[3])
               if (StaticVariables.tutor ==6)
        {
            print("here");

            StaticVariables.tutor++;
            once[3]=true;
        }
          }
    }
    public void ball_selection()
    {
        if(school_level){
        if(!once[1])
        if(StaticVariables.tutor ==2)
        {
           print("here piston selection");
            StaticVariables.tutor++;
            once[1]=true;
        }
        }
        else
        {
             if(!once[4])
             if(StaticVariables.tutor ==7)
        {
            StaticVariables.tutor++;
            once[4]=true;
        }

        }
    }

    public void upgrade_selection()
    {
        if(school_level){
        if(!once[2])
        if(StaticVariables.tutor ==3)
        {
           
              print("here buy bullet selection");
            StaticVariables.tutor++;
            once[2]=true;
        }
        }
        else
         {
             if(!once[5])
             if(StaticVariables.tutor ==8)
        {
            StaticVariables.tutor++;
            once[5]=true;
        }
        }
    }
}
