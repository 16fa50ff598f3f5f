/*
 * Runs two Unity scenes from one MonoBehaviour. In scene 0 it builds a two-column grid of animal
 * buttons from GetData and slides the menu, detail and picture panels in and out with coroutines.
 * In scene 1 it runs a card-matching game across up to four card panels and keeps a best time for
 * each level in PlayerPrefs. A tapped grid button is held in mSelectObject, and the detail,
 * picture and sound actions use its name to fetch sprites and clips from GetData. Each slide is a
 * coroutine that is stopped by name before it is restarted, so a second tap reverses the motion
 * from wherever the panel is. In the game, ChooseCard_Call collects two cards,
 * ChooseCard_CallCheck scores or closes them, and GameClear saves the time and lets GameInit deal
 * the next level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AppManager : MonoBehaviour
{
    /// <summary>
    /// Public static handle to this manager, assigned in Start.
    /// </summary>
    public static AppManager Instance;

    /// <summary>
    /// Supplies the animal list and every sprite and sound lookup; Start creates a new one.
    /// </summary>
    GetData getAnimals;
    /// <summary>
    /// Grid buttons. Index 0 is the button already placed in the scene as AnimalRect, and every
    /// other entry is a clone of it.
    /// </summary>
    Button[] Animals;
    /// <summary>
    /// Currently selected grid button, or null. Its GameObject name is the animal's English name,
    /// which is the key passed to every GetData lookup.
    /// </summary>
    GameObject mSelectObject;
    /// <summary>
    /// Shown in a picture slot whose source sprite is null.
    /// </summary>
    public Sprite mSprite_NotImage;

    public Transform ContentRect_Animals;
    public ScrollRect ScrollView;

    public GameObject mSprite_NotSound;

    public GameObject mSprite_Black;

    #region [MainMenuView]
    public Transform MainMenuView;
    public Transform MainMenuViewBackGround;
    public Transform MainMenuCreatorView;
    #endregion
    #region [DetailView]
    public Transform DetailViewPanel;
    public ScrollRect DetailScrollView;
    public Transform DetailActionView;
    #endregion
    #region [PictureView]
    public Transform PictureViewPanel;
    public ScrollRect PictureScrollView;
    public Transform PictureActionView;
    #endregion
    #region [GameView]
    public Transform GameViewPanel;
    public GameObject EasyPanel;
    public GameObject NormalPanel;
    public GameObject Hard1Panel;
    public GameObject Hard2Panel;

    public Sprite GameCardBackimg;
    /// <summary>
    /// The two cards flipped this turn. A null slot is free.
    /// </summary>
    GameCard[] ChooseCard = new GameCard[2];
    /// <summary>
    /// A pair that did not match. It stays open until TempCard_Close flips it back.
    /// </summary>
    GameCard[] TempCard = new GameCard[2];
    /// <summary>
    /// Pairs still to find. GameInit sets it to GameLevel * 4, for example 8 on level 2, and the
    /// board clears when it reaches zero.
    /// </summary>
    int GameLeftCard;
    #endregion

    public Text BestTimeTxt;
    public Text CurrTimeTxt;

    /// <summary>
    /// Seconds elapsed on the current board, counted by CurrentTimer.
    /// </summary>
    public int CurrTimeVal;
    readonly string KEY_TimeTable = "TimeTable";
    /// <summary>
    /// Best time in seconds for each level, indexed by GameLevel - 1. A value of 0 means no record
    /// yet.
    /// </summary>
    int[] TimeTable = new int[3];

    void Start()
    {
        Instance = this;
        getAnimals = new GetData();
        // Scene index 1 is the game scene and starts directly on level 1 with the saved times. Any
        // other scene builds the animal grid.
        if (Application.loadedLevel == 1)
        {
            GameLevel = 1;
            TimeTable_read();
            GameInit();
        }
        else
        {
            GameObject.Find("MainMask").GetComponent<Mask>().enabled = true;
            getAnimals.GetSprite_Main();
            AnimalInit();
        }
    }

    void AnimalInit()
    {

        // Writing Animals[0] below requires GetData to list at least one animal.
        Animals = new Button[getAnimals.Animals.Count];

        Animals[0] = GameObject.Find("AnimalRect").GetComponent<Button>();
        float SizeX = Animals[0].GetComponent<RectTransform>().rect.width;
        float SizeY = Animals[0].GetComponent<RectTransform>().rect.height;
        float PosiX = Animals[0].transform.localPosition.x;
        float PosiY = Animals[0].transform.localPosition.y;

        Vector2 TempPosition = new Vector2();
        for (int i = 0; i < Animals.Length; i++)
        {
            if (i != 0)
            {
                Animals[i] = Instantiate(Animals[0]);
                Animals[i].transform.SetParent(ContentRect_Animals);
                Animals[i].transform.localScale = Vector3.one;
                // Odd indexes go to the right column, one button width over. Row i/2 moves down
                // one button height, so i = 5 lands at (PosiX + SizeX, PosiY - 2 * SizeY).
                TempPosition.x = ((i % 2 == 1) ? SizeX : 0) + PosiX;
                TempPosition.y = PosiY - (i / 2) * SizeY;
                Animals[i].transform.localPosition = TempPosition;
            }
            Animals[i].image.sprite = getAnimals.Animals[i].mSpriteButton;
            // Renaming the button to the English name is what lets later lookups through
            // mSelectObject.name find this animal.
            Animals[i].name = getAnimals.Animals[i].mNameEng;
        }
    }

    /// <summary>
    /// A first tap stores the button. Tapping a different button sends ButtonHide to the old one
    /// before switching. ButtonShow goes to the current button in every case, including a repeat
    /// tap on the same one.
    /// </summary>
    public void AnimalButtonClick(GameObject mSelect)
    {
        if (mSelectObject == null)
        {
            mSelectObject = mSelect;
        }
        else if (!mSelectObject.Equals(mSelect))
        {
            mSelectObject.SendMessage("ButtonHide", SendMessageOptions.DontRequireReceiver);
            mSelectObject = mSelect;
        }
        mSelectObject.SendMessage("ButtonShow", SendMessageOptions.DontRequireReceiver);
    }

    #region [MainMenuFlow]
    public void MainMenuButtonClick()
    {
        // Stopping by name before starting keeps only one MainMenuFlow running.
        // StopCoroutine(string) only stops coroutines that were started with a string, so both
        // calls must use the name.
        StopCoroutine("MainMenuFlow");
        StartCoroutine("MainMenuFlow");
    }
    public void MainMenuCreatorClick()
    {
        StopCoroutine("MainMenuCreatorFlow");
        StartCoroutine("MainMenuCreatorFlow");
    }
    public void MainMenuHomeBtnClick()
    {
        Application.OpenURL("http://zoo-park.example/main.do");
    }
    public void MainMenuApplicationBtnClick()
    {
        Application.OpenURL("http://zoo-park.example/web/40664/kor/info/notice.do?bbsId=1");
    }


    public void MainCreator0Click()
    {
        Application.OpenURL("http://studio-one.example/");
    }
    public void MainCreator1Click()
    {
        Application.OpenURL("http://studio-two.example/");
    }
    public void MainCreator2Click()
    {
        Application.OpenURL("http://studio-three.example/");
    }
    public void MainCreator3Click()
    {
        Application.OpenURL("http://studio-four.example/");
    }

    IEnumerator MainMenuFlow()
    {
        Vector2 TempPosition = MainMenuView.localPosition;
        float timer = 0.0f;

        float startX = MainMenuView.localPosition.x;
        float endX = 0.0f;

        Image MainBackImg = MainMenuViewBackGround.GetComponent<Image>();
        Color TempColor = Color.white;
        float startC = 0.0f;
        float endC = 0.0f;

        // An x above 500 means the menu is parked offscreen at 611. It then opens toward 110 and
        // fades the backdrop in from transparent, and opening also drops the grid selection.
        // Otherwise it slides back to 611 and fades out.
        if (startX > 500)       //MENU OFF
        {
            endX = 110;
            TempColor.a = startC = 0.0f;
            endC = 1.0f;
            MainBackImg.color = TempColor;
            MainMenuView.gameObject.SetActive(true);
            MainMenuViewBackGround.gameObject.SetActive(true);
            SelectObjectFree();
        }
        else                    //MENU ON
        {
            endX = 611;
            TempColor.a = startC = 1.0f;
            endC = 0.0f;
        }

        // The timer advances three times per second, so a slide takes about a third of a second.
        // Mathf.Lerp clamps t to 1, so overshooting on the last frame still lands exactly on endX.
        while (timer < 1.0f)
        {
            timer += Time.deltaTime * 3.0f;
            TempPosition.x = Mathf.Lerp(startX, endX, timer);
            MainMenuView.localPosition = TempPosition;

            TempColor.a = Mathf.Lerp(startC, endC, timer);
            MainBackImg.color = TempColor;

            yield return null;
        }
        // The views are deactivated only after the closing slide finishes, so they stay visible
        // while moving out.
        if (endC <= 0.0f)
        {
            MainMenuView.gameObject.SetActive(false);
            MainMenuViewBackGround.gameObject.SetActive(false);
        }
    }

    IEnumerator MainMenuCreatorFlow()
    {
        Vector2 TempPosition = MainMenuCreatorView.localPosition;
        float timer = 0.0f;

        float startX = MainMenuCreatorView.localPosition.x;
        float endX = 0.0f;

        // An x beyond 600 means the view is hidden at 720, so it opens to 0. Otherwise it slides
        // to 720 and is deactivated at the end.
        if (startX > 600)
        {
            MainMenuCreatorView.gameObject.SetActive(true);
            endX = 0;
        }
        else endX = 720;

        while (timer < 1.0f)
        {
            timer += Time.deltaTime * 3.0f;
            TempPosition.x = Mathf.Lerp(startX, endX, timer);
            MainMenuCreatorView.localPosition = TempPosition;
            yield return null;
        }

        if (endX > 700)
        {
            MainMenuCreatorView.gameObject.SetActive(false);
        }
    }
    #endregion

    #region [DetailViewFlow]
    public void DetailViewPanelClick()
    {
        StopCoroutine("DetailViewPanelFlow");
        StartCoroutine("DetailViewPanelFlow");
    }
    IEnumerator DetailViewPanelFlow()
    {
        Vector2 TempPosition = DetailViewPanel.localPosition;
        float timer = 0.0f;

        float startX = DetailViewPanel.localPosition.x;
        float endX = 0.0f;

        // An x below -600 means the panel is parked at -720. Opening activates it, puts the action
        // strip on its first page at x 720, and fills the slots only after one end-of-frame wait
        // following activation.
        if (startX < -600)
        {
            endX = 0;
            DetailViewPanel.gameObject.SetActive(true);
            DetailActionView.localPosition = new Vector2(720, 0);
            yield return new WaitForEndOfFrame();
            DetailActionView_Reset();

            // The strip starts on the first page, so the left button is dimmed.
            SetButtonColorAlpha(DetailViewPanel.FindChild("ButtonGroup").GetChild(0).GetChild(0).GetComponent<Image>());
        }
        else endX = -720;

        while (timer < 1.0f)
        {
            timer += Time.deltaTime * 3.0f;
            TempPosition.x = Mathf.Lerp(startX, endX, timer);
            DetailViewPanel.localPosition = TempPosition;
            yield return null;
        }

        if (endX < -700)
        {
            DetailViewPanel.gameObject.SetActive(false);
        }
    }

    void DetailActionView_Reset()
    {
        if (mSelectObject != null)
        {
            // There are exactly three action slots, children 0 to 2. Slot i gets action sprite i
            // of the selected animal and is then told to start animating.
            for (int i = 0; i < 3; i++)
            {
                DetailActionView.GetChild(i).GetComponent<DetailActionControl>().SetSprite(getAnimals.GetSprite_Actions(mSelectObject.name, i));
                DetailActionView.GetChild(i).SendMessage("StartAnimation");
            }

            SetButtonColorAlpha(DetailViewPanel.FindChild("ButtonGroup").GetChild(0).GetChild(0).GetComponent<Image>());
            SetButtonColorWhite(DetailViewPanel.FindChild("ButtonGroup").GetChild(1).GetChild(0).GetComponent<Image>());

            // Child 2 of the panel shows the name image, and the first grandchild under child 1
            // shows the background.
            DetailViewPanel.GetChild(2).GetComponent<Image>().sprite = getAnimals.GetSprite_Name(mSelectObject.name);
            DetailViewPanel.GetChild(1).GetChild(0).GetComponent<Image>().sprite = getAnimals.GetSprite_Back(mSelectObject.name);
        }
        else
        {
            // With nothing selected, the panel still slides in, keeping whatever sprites it showed
            // before.
            Debug.LogError("DetailActionView_Reset : ERROR ( TempAnimal is NULL )");
        }
    }

    public void DetailLeftRightButton(GameObject select)
    {
        if (select.name.Contains("Left")) DetailLeftRight(true, false);
        else DetailLeftRight(false, false);
    }
    void DetailLeftRight(bool IsLeft, bool IsDrag)
    {
        int PageNo = 0;

        // Pages sit at x 720, 0 and -720, with boundaries at ±360. For example, x = -700 gives
        // page 2; Left then moves to page 1, and Right stays on page 2 because the index is
        // clamped. At exactly ±360 this gives page 1.
        if (DetailActionView.localPosition.x < -360) PageNo = 2;
        else if (DetailActionView.localPosition.x > 360) PageNo = 0;
        else PageNo = 1;

        if (IsLeft)
        {
            PageNo--;
            if (PageNo < 0) PageNo = 0;
        }
        else
        {
            PageNo++;
            if (PageNo > 2) PageNo = 2;
        }
        
        StopCoroutine("DetailActionFlow");
        StartCoroutine("DetailActionFlow", PageNo);
    }

    IEnumerator DetailActionFlow(int PageNo)
    {
        Vector2 TempPosition = DetailActionView.localPosition;
        float timer = 0.0f;

        float startX = DetailActionView.localPosition.x;
        // Page 0 maps to x 720, page 1 to x 0 and page 2 to x -720.
        float endX = PageNo == 0 ? 720 : PageNo == 1 ? 0 : -720;

        while (timer < 1.0f)
        {
            timer += Time.deltaTime * 3.0f;
            TempPosition.x = Mathf.Lerp(startX, endX, timer);
            DetailActionView.localPosition = TempPosition;
            yield return null;
        }

        // After the slide, page 0 dims the left button, page 2 dims the right button, and the
        // middle page shows both buttons at full white.
        if (PageNo == 0)
        {
            SetButtonColorAlpha(DetailViewPanel.FindChild("ButtonGroup").GetChild(0).GetChild(0).GetComponent<Image>());
            SetButtonColorWhite(DetailViewPanel.FindChild("ButtonGroup").GetChild(1).GetChild(0).GetComponent<Image>());
        }
        else if (PageNo == 1)
        {
            SetButtonColorWhite(DetailViewPanel.FindChild("ButtonGroup").GetChild(0).GetChild(0).GetComponent<Image>());
            SetButtonColorWhite(DetailViewPanel.FindChild("ButtonGroup").GetChild(1).GetChild(0).GetComponent<Image>());
        }
        else
        {
            SetButtonColorWhite(DetailViewPanel.FindChild("ButtonGroup").GetChild(0).GetChild(0).GetComponent<Image>());
            SetButtonColorAlpha(DetailViewPanel.FindChild("ButtonGroup").GetChild(1).GetChild(0).GetComponent<Image>());
        }
    }
    #endregion

    #region [PictureViewFlow]
    public void PictureViewPanelClick()
    {
        StopCoroutine("PictureViewPanelFlow");
        StartCoroutine("PictureViewPanelFlow");
    }
    void PictureActionView_Reset()
    {
        // mSelectObject must already be set. Opening this panel with nothing selected dereferences
        // null.
        Sprite[] Source = getAnimals.GetSprite_Picture(mSelectObject.name);

        // GetChild(i) needs at least as many children under PictureActionView as there are entries
        // in Source. A null entry shows mSprite_NotImage instead.
        if (Source != null)
        {
            for (int i = 0; i < Source.Length; i++)
            {
                if (Source[i] != null)
                {
                    PictureActionView.GetChild(i).GetComponent<Image>().sprite = Source[i];
                }
                else
                {
                    PictureActionView.GetChild(i).GetComponent<Image>().sprite = mSprite_NotImage;
                }
            }
        }
        else
        {
            Debug.LogError("PictureActionView_Reset : ERROR ( TempAnimal is NULL )");
        }
        // The button state is reset to the first page even when Source is null.
        SetButtonColorAlpha(PictureViewPanel.FindChild("ButtonGroup").GetChild(0).GetChild(0).GetComponent<Image>());
        SetButtonColorWhite(PictureViewPanel.FindChild("ButtonGroup").GetChild(1).GetChild(0).GetComponent<Image>());
    }

    IEnumerator PictureViewPanelFlow()
    {
        Vector2 TempPosition = PictureViewPanel.localPosition;
        float timer = 0.0f;

        float startX = PictureViewPanel.localPosition.x;
        float endX = 0.0f;

        // This works like DetailViewPanelFlow, but here the slots are filled before the strip is
        // moved back to x 720.
        if (startX < -600)
        {
            PictureViewPanel.gameObject.SetActive(true);
            endX = 0;
            yield return new WaitForEndOfFrame();
            PictureActionView_Reset();
            PictureActionView.localPosition = new Vector2(720, 0);
        }
        else endX = -720;

        while (timer < 1.0f)
        {
            timer += Time.deltaTime * 3.0f;
            TempPosition.x = Mathf.Lerp(startX, endX, timer);
            PictureViewPanel.localPosition = TempPosition;
            yield return null;
        }

        if (endX < -700)
        {
            PictureViewPanel.gameObject.SetActive(false);
        }
    }

    public void PictureLeftRightButton(GameObject select)
    {
        if (select.name.Contains("Left")) PictureLeftRight(true, false);
        else PictureLeftRight(false, false);
    }
    void PictureLeftRight(bool IsLeft, bool IsDrag)
    {
        int PageNo = 0;

        // Uses the same ±360 boundaries as the detail strip, but x exactly 360 gives page 0 and x
        // exactly -360 gives page 2.
        if (PictureActionView.localPosition.x < 360)
        {
            if (PictureActionView.localPosition.x > -360) PageNo = 1;
            else PageNo = 2;
        }
        else PageNo = 0;

        if (IsLeft)
        {
            PageNo--;
            if (PageNo < 0) PageNo = 0;
        }
        else
        {
            PageNo++;
            if (PageNo > 2) PageNo = 2;
        }

        StopCoroutine("PictureActionFlow");
        StartCoroutine("PictureActionFlow", PageNo);
    }

    IEnumerator PictureActionFlow(int PageNo)
    {
        Vector2 TempPosition = PictureActionView.localPosition;
        float timer = 0.0f;

        float startX = PictureActionView.localPosition.x;
        float endX = PageNo == 0 ? 720 : PageNo == 1 ? 0 : -720;

        while (timer < 1.0f)
        {
            timer += Time.deltaTime * 3.0f;
            TempPosition.x = Mathf.Lerp(startX, endX, timer);
            PictureActionView.localPosition = TempPosition;
            yield return null;
        }

        if (PageNo == 0)
        {
            SetButtonColorAlpha(PictureViewPanel.FindChild("ButtonGroup").GetChild(0).GetChild(0).GetComponent<Image>());
            SetButtonColorWhite(PictureViewPanel.FindChild("ButtonGroup").GetChild(1).GetChild(0).GetComponent<Image>());
        }
        else if (PageNo == 1)
        {
            SetButtonColorWhite(PictureViewPanel.FindChild("ButtonGroup").GetChild(0).GetChild(0).GetComponent<Image>());
            SetButtonColorWhite(PictureViewPanel.FindChild("ButtonGroup").GetChild(1).GetChild(0).GetComponent<Image>());
        }
        else
        {
            SetButtonColorWhite(PictureViewPanel.FindChild("ButtonGroup").GetChild(0).GetChild(0).GetComponent<Image>());
            SetButtonColorAlpha(PictureViewPanel.FindChild("ButtonGroup").GetChild(1).GetChild(0).GetComponent<Image>());
        }
    }
    #endregion

    #region [GameModePanel]
    public void GameViewPanelClick()
    {
        // Switches scenes: scene 0 loads the game scene 1, and the game scene loads scene 0.
        if (Application.loadedLevel < 1) Application.LoadLevel(1);
        else Application.LoadLevel(0);
    }
    IEnumerator GameViewPanelFlow()
    {
        Vector2 TempPosition = GameViewPanel.localPosition;
        float timer = 0.0f;

        float startY = GameViewPanel.localPosition.y;
        float endY = 0.0f;

        // A y above 1000 means the panel is hidden at 1280. Opening resets to level 1 and deals a
        // board, and closing stops the audio source. The timer runs at double speed, so a slide
        // takes about half a second.
        if (startY > 1000)
        {
            endY = 0;
            GameLevel = 1;
            
            TimeTable_read();
            GameInit();
        }
        else
        {
            endY = 1280;
            GetComponent<AudioSource>().Stop();
        }

        while (timer < 1.0f)
        {
            timer += Time.deltaTime * 2.0f;
            TempPosition.y = Mathf.Lerp(startY, endY, timer);
            GameViewPanel.localPosition = TempPosition;
            yield return null;
        }
    }

    public void GameLevelClick(GameObject select)
    {
        // The level comes from a digit in the button name, checked for 1 before 2. A name
        // containing neither digit selects level 3.
        if (select.name.Contains("1")) GameLevel = 1;
        else if (select.name.Contains("2")) GameLevel = 2;
        else GameLevel = 3;

        GameInit();
    }

    #endregion

    /// <summary>
    /// Ranges from 1 to 3. It sets the board size to 8, 16 or 24 cards and selects
    /// TimeTable[GameLevel - 1].
    /// </summary>
    int GameLevel
    {
        get;
        set;
    }

    void TimeTable_write()
    {
        // Saved as three integers joined by underscores, for example "45_0_120".
        PlayerPrefs.SetString(KEY_TimeTable, TimeTable[0] + "_" + TimeTable[1] +"_"+TimeTable[2]);
    }
    void TimeTable_read()
    {
        // The default "0_0_0" means no record on any level.
        string output = PlayerPrefs.GetString(KEY_TimeTable, "0_0_0");
        TimeTable = SplitInteger(output);
        Debug.Log(output);
    }

    public int[] SplitInteger(string line)
    {
        // Splits on slash, dot, underscore and tab. An empty piece, such as one between two
        // adjacent separators, makes int.Parse throw a FormatException.
        char[] splitChar = { '/', '.', '_', '\t' };
        string[] words = line.Split(splitChar);
        int[] pieces = new int[words.Length];
        for (int i = 0; i < words.Length; ++i)
        {
            Debug.Log(words[i]);
            if (words[i] != null)
                pieces[i] = int.Parse(words[i]);
        }
        return pieces;
    }

    IEnumerator CurrentTimer()
    {
        // Shows 00:00 for the first second, then counts up once per second. The coroutine runs
        // until GameClear or GameInit stops it by name.
        CurrTimeTxt.text = "00:00";
        yield return new WaitForSeconds(1);
        while (true)
        {
            CurrTimeVal++;
            // Minutes and seconds padded to two digits, so 125 seconds reads "02:05".
            CurrTimeTxt.text = string.Format("{0:D2}:{1:D2}", CurrTimeVal/60, CurrTimeVal%60);
            yield return new WaitForSeconds(1);
        }
    }
    void BestTimePrint()
    {
        string timer = "00:00";
        // A level with no record (0) prints 00:00.
        if (TimeTable[GameLevel - 1] > 0) timer = string.Format("{0:D2}:{1:D2}", (TimeTable[GameLevel - 1] / 60), (TimeTable[GameLevel - 1] % 60));
        BestTimeTxt.text = timer;
    }

    #region [GameMode]
    public void ChooseCard_Call(GameCard card)
    {
        // While both slots are held (after the last pair, until GameInit) a tap does nothing.
        if (ChooseCard[0] == null) ChooseCard[0] = card;
        else if (ChooseCard[1] == null) ChooseCard[1] = card;
        else return;

        card.Open();
        if (ChooseCard[1] != null) ChooseCard_CallCheck();
    }

    void ChooseCard_CallCheck()
    {
        // A pair needs equal card numbers on cards at different positions. The position test stops
        // a card that was tapped twice from matching itself. For example, two separate cards both
        // numbered 73 make a pair.
        if (ChooseCard[0].transform.position != ChooseCard[1].transform.position &&
            ChooseCard[0].getNumber() == ChooseCard[1].getNumber())
        {
            ChooseCard[0].StartAnimation();
            ChooseCard[1].StartAnimation();
            GameLeftCard--;
            if (GameLeftCard <= 0)
            {
                GameClear();
            }
            else
            {
                ChooseCard[0] = ChooseCard[1] = null;
            }
        }
        else
        {
            // A pair still waiting to close is closed now, before TempCard takes the new one.
            if (IsInvoking("TempCard_Close")) TempCard_Close();
            // Invoke waits 0.5 s, so the second card stays visible before both flip back. The
            // slots are then freed at once, so a new pair can start while this one is still
            // showing.
            CancelInvoke("TempCard_Close");
            TempCard[0] = ChooseCard[0];
            TempCard[1] = ChooseCard[1];
            Invoke("TempCard_Close", 0.5f);
            ChooseCard[0] = ChooseCard[1] = null;
        }
    }

    void TempCard_Close()
    {
        TempCard[0].Close();
        TempCard[1].Close();
    }

    public void GameClear()
    {
        StopCoroutine("CurrentTimer");

        // The record is replaced when there is none yet or the new time is faster. For example, a
        // stored 90 and a current 75 saves 75.
        if (TimeTable[GameLevel-1] == 0 || TimeTable[GameLevel-1] > CurrTimeVal)
        {
            TimeTable[GameLevel-1] = CurrTimeVal;
            TimeTable_write();
        }

        // The level advances and wraps from 3 back to 1. The next board is dealt one second later,
        // and an interstitial ad is shown now.
        GameLevel++;
        if (GameLevel > 3) GameLevel = 1;
        Invoke("GameInit", 1);

        AdmobControl.instance.ShowInterstitial();
    }

    public void GameInit()
    {
        // GameBoardReset reads GameLevel, so the level must be set before GameInit is called.
        StopCoroutine("GameBoardReset");
        StartCoroutine("GameBoardReset");

        AdmobControl.instance.RequestInterstitial();
        ChooseCard[0] = null;
        ChooseCard[1] = null;
        GameLeftCard = GameLevel * 4;

        int NumberOfCards = GameLevel * 8;
        int[] CardNumbers = new int[NumberOfCards];
        int Count = 0;
        int Temp = 0;
        int RdmPos1 = 0;
        int RdmPos2 = 0;

        for (Count = 0; Count < NumberOfCards / 2; Count++)
        {
            // Card id = animal index * 10 + picture variant. For example, 73 is animal 7, picture
            // 3. The code decodes it with /10 and %10, so Random.Range must stay below 10 for the
            // second part. The first part is any index of Animals.
            CardNumbers[Count] = Random.Range(0, getAnimals.Animals.Count) * 10 + Random.Range(0, 3);
            // If the new id equals an earlier one, Count is decremented. The copy below then
            // rewrites the previous pair's twin with the same value, and the loop increment
            // returns to this slot to draw again. Drawing only ends if animal count × 3 is at
            // least GameLevel * 4 distinct ids.
            for (int i = 0; i <= Count; i++)
            {
                if (Count != i && CardNumbers[Count] == CardNumbers[i])
                {
                    Count--;
                    break;
                }
            }
            // The second half mirrors the first. With 8 cards, slots 0 to 3 hold the ids and slot
            // 4 + k copies slot k.
            CardNumbers[Count + NumberOfCards / 2] = CardNumbers[Count];
        }

        // Swaps random positions NumberOfCards * 3 times, for example 24 swaps on level 1.
        for (Count = 0; Count < NumberOfCards * 3; Count++)
        {
            RdmPos1 = Random.Range(0, NumberOfCards);
            RdmPos2 = Random.Range(0, NumberOfCards);
            Temp = CardNumbers[RdmPos1];
            CardNumbers[RdmPos1] = CardNumbers[RdmPos2];
            CardNumbers[RdmPos2] = Temp;
        }
        Count = 0;
        // Count carries on from panel to panel in the order Easy, Normal, Hard1, Hard2, so the
        // panels used for a level must hold no more cards than CardNumbers. Each card gets the
        // sprite for animal id/10 and picture id%10, and it keeps the id for matching.
        foreach (GameCard card in EasyPanel.GetComponentsInChildren<GameCard>())
        {
            Debug.Log("Easy    : " + getAnimals.Animals[CardNumbers[Count] / 10].mNameEng + "[" + CardNumbers[Count] + "]");
            card.SetSprite(getAnimals.GetSprite_Game(getAnimals.Animals[CardNumbers[Count] / 10].mNameEng, CardNumbers[Count] % 10), CardNumbers[Count]);
            Count++;
        }
        if (GameLevel > 1)
        {
            foreach (GameCard card in NormalPanel.GetComponentsInChildren<GameCard>())
            {
                Debug.Log("Normal  : " + getAnimals.Animals[CardNumbers[Count] / 10].mNameEng + "[" + CardNumbers[Count] + "]");
                card.SetSprite(getAnimals.GetSprite_Game(getAnimals.Animals[CardNumbers[Count] / 10].mNameEng, CardNumbers[Count] % 10), CardNumbers[Count]);
                Count++;
            }
        }
        if (GameLevel > 2)
        {
            foreach (GameCard card in Hard1Panel.GetComponentsInChildren<GameCard>())
            {
                Debug.Log("Hard1   : " + getAnimals.Animals[CardNumbers[Count] / 10].mNameEng + "[" + CardNumbers[Count] + "]");
                card.SetSprite(getAnimals.GetSprite_Game(getAnimals.Animals[CardNumbers[Count] / 10].mNameEng, CardNumbers[Count] % 10), CardNumbers[Count]);
                Count++;
            }
            foreach (GameCard card in Hard2Panel.GetComponentsInChildren<GameCard>())
            {
                Debug.Log("Hard2   : " + getAnimals.Animals[CardNumbers[Count] / 10].mNameEng + "[" + CardNumbers[Count] + "]");
                card.SetSprite(getAnimals.GetSprite_Game(getAnimals.Animals[CardNumbers[Count] / 10].mNameEng, CardNumbers[Count] % 10), CardNumbers[Count]);
                Count++;
            }
        }
        // Resets the timer and shows the best time for the new level.
        CurrTimeVal = 0;
        BestTimePrint();
        StopCoroutine("CurrentTimer");
        StartCoroutine("CurrentTimer");
    }

    IEnumerator GameBoardReset()
    {
        float timer = 0.0f;

        Vector2 StartPosEas = EasyPanel.transform.localPosition;
        Vector2 StartPosNor = NormalPanel.transform.localPosition;
        Vector2 StartPosHa1 = Hard1Panel.transform.localPosition;
        Vector2 StartPosHa2 = Hard2Panel.transform.localPosition;

        Vector2 EndPosNor = new Vector2(720, StartPosNor.y);
        Vector2 EndPosHa1 = new Vector2(StartPosNor.x, 500);
        Vector2 EndPosHa2 = new Vector2(StartPosNor.x, -500);

        // Panels needed for the level are activated before they slide in. Panels not needed are
        // deactivated only once the slide has ended.
        if (GameLevel == 2)
        {
            NormalPanel.SetActive(true);
        }
        if (GameLevel == 3)
        {
            NormalPanel.SetActive(true);
            Hard1Panel.SetActive(true);
            Hard2Panel.SetActive(true);
        }

        // The timer runs at double speed, so the board moves in about half a second. Level 1
        // centres Easy, level 2 places Easy and Normal at x -160 and 160, and level 3 also brings
        // Hard1 and Hard2 to the centre. Unused panels slide off to x 720.
        while (timer <= 1.0f)
        {
            timer += Time.deltaTime * 2;
            switch (GameLevel)
            {
                case 1:
                    EasyPanel.transform.localPosition = Vector2.Lerp(StartPosEas, Vector2.zero, timer);
                    NormalPanel.transform.localPosition = Vector2.Lerp(StartPosNor, EndPosNor, timer);
                    Hard1Panel.transform.localPosition = Vector2.Lerp(StartPosHa1, EndPosNor, timer);
                    Hard2Panel.transform.localPosition = Vector2.Lerp(StartPosHa2, EndPosNor, timer);
                    if (timer >= 1.0f)
                    {
                        NormalPanel.SetActive(false);
                        Hard1Panel.SetActive(false);
                        Hard2Panel.SetActive(false);
                    }
                    break;
                case 2:
                    EasyPanel.transform.localPosition = Vector2.Lerp(StartPosEas, new Vector2(-160, 0), timer);
                    NormalPanel.transform.localPosition = Vector2.Lerp(StartPosNor, new Vector2(160, 0), timer);
                    Hard1Panel.transform.localPosition = Vector2.Lerp(StartPosHa1, EndPosNor, timer);
                    Hard2Panel.transform.localPosition = Vector2.Lerp(StartPosHa2, EndPosNor, timer);
                    if (timer >= 1.0f)
                    {
                        Hard1Panel.SetActive(false);
                        Hard2Panel.SetActive(false);
                    }
                    break;
                case 3:
                    EasyPanel.transform.localPosition = Vector2.Lerp(StartPosEas, new Vector2(-160, 0), timer);
                    NormalPanel.transform.localPosition = Vector2.Lerp(StartPosNor, new Vector2(160, 0), timer);
                    Hard1Panel.transform.localPosition = Vector2.Lerp(StartPosHa1, Vector2.zero, timer);
                    Hard2Panel.transform.localPosition = Vector2.Lerp(StartPosHa2, Vector2.zero, timer);
                    break;
            }

            yield return null;
        }
    }
    #endregion

    void SetButtonColorAlpha(Image img)
    {
        // Alpha 0.3 marks a page arrow at the end of its strip.
        img.GetComponent<Image>().color = new Color(1, 1, 1, 0.3f);
    }

    void SetButtonColorWhite(Image img)
    {
        img.GetComponent<Image>().color = new Color(1, 1, 1, 1);
    }

    //MAIN
    void SelectObjectFree()
    {
        // Clears the selection. After that, a vertical scroll speed within ±0.1 is set to zero so
        // slight drift stops, while faster scrolling is left as it is.
        if (mSelectObject != null)
        {
            mSelectObject.SendMessage("ButtonHide", SendMessageOptions.DontRequireReceiver);
            mSelectObject = null;
        }
        if (ScrollView.velocity.y <= -0.1f || ScrollView.velocity.y >= 0.1f) { }
        else if (ScrollView.velocity.y > -0.1f && ScrollView.velocity.y < 0.1f) ScrollView.velocity = Vector2.zero;
    }

    public void SoundButtonClick()
    {
        if (mSelectObject != null)
        {
            AudioClip Clip = getAnimals.GetSound(mSelectObject.name);
            if(Clip != null)
            {
                // Stops any clip that is playing before the new one starts. A missing clip shows
                // the no-sound overlay instead.
                GetComponent<AudioSource>().Stop();
                GetComponent<AudioSource>().PlayOneShot(Clip);
            }
            else
            {
                Debug.Log("SoundIsNull : " + mSelectObject.name);
                StopCoroutine("SoundIsNull");
                StartCoroutine("SoundIsNull");
            }
        }
    }

    IEnumerator SoundIsNull()
    {
        // Both images take the color read from mSprite_NotSound, alpha included. They fade from
        // its current alpha up to 1 in about a quarter second, hold for 0.3 s, fade out, and are
        // then deactivated.
        Color tempC = mSprite_NotSound.GetComponent<Image>().color;
        float timer = 0.0f;
        float startCa = tempC.a;

        mSprite_NotSound.SetActive(true);
        mSprite_Black.SetActive(true);
        while (timer < 1.0f)
        {
            timer += Time.deltaTime * 4.0f;
            tempC.a = Mathf.Lerp(startCa, 1, timer);
            mSprite_NotSound.GetComponent<Image>().color = tempC;
            mSprite_Black.GetComponent<Image>().color = tempC;
            yield return null;
        }

        yield return new WaitForSeconds(0.3f);

        timer = 0.0f;
        startCa = 1;

        while (timer < 1.0f)
        {
            timer += Time.deltaTime * 4.0f;
            tempC.a = Mathf.Lerp(startCa, 0, timer);
            mSprite_NotSound.GetComponent<Image>().color = tempC;
            mSprite_Black.GetComponent<Image>().color = tempC;
            yield return null;
        }
        mSprite_NotSound.SetActive(false);
        mSprite_Black.SetActive(false);

    }

    void Update()
    {
        #region [MAIN SCENE]
        if (Application.loadedLevel == 0)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape closes the topmost open view first, in the order picture, detail,
                // creator, menu. With none open, the app quits.
                if (PictureViewPanel.gameObject.activeSelf) PictureViewPanelClick();
                else if (DetailViewPanel.gameObject.activeSelf) DetailViewPanelClick();
                else if (MainMenuCreatorView.gameObject.activeSelf) MainMenuCreatorClick();
                else if (MainMenuView.gameObject.activeSelf) MainMenuButtonClick();
                else Application.Quit();
            }
            // While the grid is scrolling vertically, the selection is dropped every frame.
            if (ScrollView.velocity.y > 0.1f || ScrollView.velocity.y < -0.1f)
            {
                SelectObjectFree();
            }
            else if (Input.GetMouseButtonUp(0))
            {
                if (DetailScrollView.velocity.x != 0)
                {
                    // On release, a positive horizontal velocity steps to the previous page and a
                    // negative one steps to the next. The velocity is then zeroed so the scroll
                    // view stops moving while the page coroutine places the strip.
                    if (DetailScrollView.velocity.x > 0) DetailLeftRight(true, true);
                    else DetailLeftRight(false, true);
                    DetailScrollView.velocity = Vector2.zero;
                }
                else if (PictureScrollView.velocity.x != 0)
                {
                    if (PictureScrollView.velocity.x > 0) PictureLeftRight(true, true);
                    else PictureLeftRight(false, true);
                    PictureScrollView.velocity = Vector2.zero;
                }
            }
        #endregion
            #region [GAME SCENE]
        }
        else if (Input.GetKeyDown(KeyCode.Escape)) { GameViewPanelClick(); }
            #endregion
    }
}
