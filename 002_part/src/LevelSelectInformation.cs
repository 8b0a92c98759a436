using UnityEngine;
#if UNITY_EDITOR
#endif

public class LevelSelectInformation : MonoBehaviour
{
    public GameObject fbTextObject;
    public int level = 1;
    float originalXPos;

    public bool PanelIsOpen { get; private set; }
    private GameObject panel;
    private GameObject expandButton;
    private GameObject inputBlocker;

    private float offset = -115.0f;

    private int score;
    private string time;
    private TextMesh scoreMesh;
    private TextMesh timeMesh;
    Vector3 storyTextStartLoc;
    string[] storyTexts;

    private int animateLevelNumber = 8;

    public void Start()
    {
        storyTextStartLoc = fbTextObject.transform.position;
        
        panel = GameObject.Find("EditorPanel");
        originalXPos = panel.transform.position.x;

        expandButton = GameObject.Find("ExpandButton");
        inputBlocker = GameObject.Find("ShadowOverlayGUI");

        scoreMesh = GameObject.Find("ScoreValues").GetComponent<TextMesh>();
        timeMesh = GameObject.Find("TimeValues").GetComponent<TextMesh>();

        inputBlocker.active = false;
        expandButton.active = false;

        SetupStoryText();
    }

    private void SetupStoryText()
    {
        storyTexts = new string[6];

        for (int i = 0; i < 6; ++i)
        {
            string baseKey = string.Format("Level_{0}_Story", i + 1);
            storyTexts[i] = LocalizationManager.GetLocalizedString(baseKey);
        }
    }

    public void SetSelectedLevel(int _level)
    {
        level = _level;
    }
    
    public void OpenPanel() 
    {

        fbTextObject.GetComponent<Firebrand3dText>().SetNonLocalizableText(
            storyTexts[level-1]
            );
            
        if (PanelIsOpen == false)
        {
            iTween.MoveTo(panel.gameObject, iTween.Hash("position",
                    new Vector3(originalXPos + offset, panel.transform.position.y, panel.transform.position.z), "time", 0.5f));
        }

        PanelIsOpen = true;
        SetTimeAndScore();
        expandButton.active = true;
        inputBlocker.active = true;

        ITweenBuddy itweenBuddy = fbTextObject.GetComponent<ITweenBuddy>();

        if (level == 1)
        {
            fbTextObject.transform.localPosition = new Vector3(fbTextObject.transform.localPosition.x, -285.0f, fbTextObject.transform.localPosition.z);
            itweenBuddy.userDesiredTweenValues[0] = new Vector3(fbTextObject.transform.localPosition.x, 92.0f, 750.0f);
        }
        else if (level == 2 || level == 6)
        {
            itweenBuddy.userDesiredTweenValues[0] = new Vector3(fbTextObject.transform.localPosition.x, 10.0f, 750.0f);
        }
        else if (level == 3)
        {
            fbTextObject.transform.localPosition = new Vector3(fbTextObject.transform.localPosition.x, -245.0f, fbTextObject.transform.localPosition.z);
            itweenBuddy.userDesiredTweenValues[0] = new Vector3(fbTextObject.transform.localPosition.x, 50.0f, 750.0f);
        }
        else if (level == 4 || level == 5)
        {
            fbTextObject.transform.localPosition = new Vector3(fbTextObject.transform.localPosition.x, -260.0f, fbTextObject.transform.localPosition.z);
            itweenBuddy.userDesiredTweenValues[0] = new Vector3(fbTextObject.transform.localPosition.x, 71.0f, 750.0f);
        }
        
        
        itweenBuddy.SetupITweenInfo();
        itweenBuddy.CallITweenFunction();
    }

    public void ClosePanel()
    {
        if (PanelIsOpen == true)
        {
            iTween.MoveTo(panel.gameObject, iTween.Hash("position",
                    new Vector3(originalXPos, panel.transform.position.y, panel.transform.position.z), "time", 0.5f));
        }
        PanelIsOpen = false;
        expandButton.active = false;
        inputBlocker.active = false;

        fbTextObject.GetComponent<Firebrand3dText>().SetNonLocalizableText(string.Empty);
        fbTextObject.GetComponent<ITweenBuddy>().StopITweenFunctionOnObject();
        fbTextObject.transform.position = storyTextStartLoc;
    }

    void SetTimeAndScore()
    {
        float temp = GameSaveManager.WhatIsTheBestTime(level, GamePuzzleModeEnum.Story);
        score = GameSaveManager.WhatIsHighestScore(level, GamePuzzleModeEnum.Story);

        int minutes = (int)(temp / 60);
        int seconds = (int)temp % 60;
        scoreMesh.text = LocalizationManager.FormatNumber(score);

        if (minutes > 1600)
        {
            minutes = 0;
            seconds = 0;
            scoreMesh.text = "0";
        }

        time = string.Concat( minutes, ":", seconds.ToString("00"));

        if (GameObject.Find("TimeValues") != null)
        {
            timeMesh.text = time;
        }
    }

    public void AnimateLevelNumbers()
    {
        animateLevelNumber++;

        if (animateLevelNumber < 7)
        {
            GameObject effObj = Instantiate(PrefabLibrary.GetParticlePrefab(EffectEnum.GoodSpecialCollide)) as GameObject;
            effObj.transform.position = GameObject.Find(("Level_" + animateLevelNumber)).transform.position;

            iTween.ScaleTo(GameObject.Find(("Level_" + animateLevelNumber)).transform.GetChild(0).gameObject,
                    iTween.Hash("scale", new Vector3(0.85f, 0.85f, 0.85f),
                                "time", 0.25f,
                                "delay", 0.5f,
                                "easetype", iTween.EaseType.linear,
                                 "oncompletetarget", gameObject,
                                "oncomplete", "AnimateLevelNumbers"));

            effObj.transform.position = new Vector3(effObj.transform.position.x - 5.0f,
                                                    effObj.transform.position.y - 2.0f,
                                                    effObj.transform.position.z - 100.0f);
        }
        else
        {
            EnableInput(true);
        }
    }

    public void OnLoadEffectComplete()
    {
    }

    public void EnableInput(bool _enabled)
    {
        InputManager.SetInputEnabled(_enabled);
    }
}
