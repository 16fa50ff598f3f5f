/*
 * Drives the guide scene (level 0) through console commands and checks the animal list, the card
 * that opens for a chosen animal, the sliding menu and credits, the detail, picture and sound
 * views, the escape key and the switch to the game scene. State is read from AppManager's
 * transforms and from the captured console, which holds opened addresses, played sounds and
 * errors. Panels move over about half a second, so most actions that move one are followed by a
 * 0.5 s wait before positions are checked.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GuideTests : SceneTest
{
    /// <summary>
    /// Expected order of the list's buttons; the names are also the object names clicked in
    /// commands and the prefixes of the sprite names.
    /// </summary>
    static readonly string[] AnimalNames = { "fox", "gorilla", "dolphin", "marten", "bear", "otter",
                                             "crane", "rhinoceros", "chimpanzee", "tiger", "horse", "elephant" };

    public GuideTests() : base(0)
    {
    }

    /// <summary>
    /// Open means the control reports active and the card's inner image (first child of the first
    /// child) stands at 0 degrees around y; a closed card is left at 90.
    /// </summary>
    static bool CardOpen(string animal)
    {
        GameObject card = GameObject.Find(animal);
        return card.GetComponent<AnimalRectControl>().IsActivate() && card.transform.GetChild(0).GetChild(0).localEulerAngles.y == 0;
    }

    static string Sprite(Transform image)
    {
        return image.GetComponent<Image>().sprite.name;
    }

    [Fact]
    public void ListShowsTwelveAnimalButtonsInTwoColumns()
    {
        Transform content = AppManager.Instance.ContentRect_Animals;

        Assert.Equal(12, content.childCount);
        for (int i = 0; i < 12; i++)
        {
            Transform button = content.GetChild(i);
            Assert.Equal(AnimalNames[i], button.name);
            Assert.Equal(AnimalNames[i] + " button", Sprite(button));
            // Two columns at x −180 and 180, with rows 300 apart from y 450 down; for example,
            // index 5 (otter) sits at (180, −150).
            Assert.Equal(new Vector3(i % 2 == 0 ? -180 : 180, 450 - (i / 2) * 300, 0), button.localPosition);
        }
    }

    [Fact]
    public void ChoosingAnotherAnimalClosesTheFirstCard()
    {
        Do("click fox", "wait 0.5");
        Assert.True(CardOpen("fox"));

        Do("click gorilla", "wait 0.5");
        Assert.True(CardOpen("gorilla"));
        Assert.False(GameObject.Find("fox").GetComponent<AnimalRectControl>().IsActivate());
        Assert.Equal(90, GameObject.Find("fox").transform.GetChild(0).GetChild(0).localEulerAngles.y);
    }

    [Fact]
    public void MenuAndCreditsSlideInAndOut()
    {
        AppManager app = AppManager.Instance;
        Do("click MenuBtn", "wait 0.5");
        Assert.Equal(110, app.MainMenuView.localPosition.x);
        Assert.True(app.MainMenuViewBackGround.gameObject.activeSelf);

        Do("click CreditsBtn", "wait 0.5");
        Assert.Equal(0, app.MainMenuCreatorView.localPosition.x);

        Do("click CreatorBackBtn", "wait 0.5", "click MenuBtn", "wait 0.5");
        // Credits are open at x 0 and shut at 720, the menu is open at 110 and shut at 611, and
        // both panels are deactivated once shut.
        Assert.Equal(720, app.MainMenuCreatorView.localPosition.x);
        Assert.Equal(611, app.MainMenuView.localPosition.x);
        Assert.False(app.MainMenuCreatorView.gameObject.activeSelf);
        Assert.False(app.MainMenuView.gameObject.activeSelf);
    }

    [Fact]
    public void EachLinkOpensItsAddress()
    {
        Do("click MenuBtn", "wait 0.5", "click HomeBtn", "click ApplicationBtn", "click CreditsBtn", "wait 0.5",
           "click Creator0Btn", "click Creator1Btn", "click Creator2Btn", "click Creator3Btn");

        foreach (string url in new[] { "zoo-park.example/main.do", "zoo-park.example/web/40664/kor/info/notice.do?bbsId=1",
                                       "studio-one.example/", "studio-two.example/", "studio-three.example/", "studio-four.example/" })
        {
            Assert.Contains("OpenURL: http://" + url, log.ToString());
        }
    }

    [Fact]
    public void DetailViewShowsChosenAnimalAndPagesWithArrowsAndDrag()
    {
        AppManager app = AppManager.Instance;
        Do("click otter", "click DetailBtn", "wait 0.5");

        // Child 2 holds the animal's name sprite, child 1's first child holds its background, and
        // the three action pages hold character sprites 01 to 03.
        Assert.Equal(0, app.DetailViewPanel.localPosition.x);
        Assert.Equal("otter name", Sprite(app.DetailViewPanel.GetChild(2)));
        Assert.Equal("otter background 720x1080", Sprite(app.DetailViewPanel.GetChild(1).GetChild(0)));
        for (int page = 0; page < 3; page++)
        {
            Assert.StartsWith("otter character_0" + (page + 1) + "-", Sprite(app.DetailActionView.GetChild(page)));
        }
        Transform arrows = app.DetailViewPanel.FindChild("ButtonGroup");
        // An arrow with nowhere further to go is dimmed to alpha 0.3: the first on opening, the
        // second on the last page.
        Assert.Equal(0.3f, arrows.GetChild(0).GetChild(0).GetComponent<Image>().color.a);

        Do("click DetailRightBtn", "wait 0.5");
        // The action view moves 720 per page: one right tap from the start reaches 0 and a second
        // reaches −720, a 500 drag to the right goes back to 0, and a left tap reaches 720.
        Assert.Equal(0, app.DetailActionView.localPosition.x);
        Do("click DetailRightBtn", "wait 0.5");
        Assert.Equal(-720, app.DetailActionView.localPosition.x);
        Assert.Equal(0.3f, arrows.GetChild(1).GetChild(0).GetComponent<Image>().color.a);
        Do("drag DetailScrollView 500 0", "wait 0.5");
        Assert.Equal(0, app.DetailActionView.localPosition.x);
        Do("click DetailLeftBtn", "wait 0.5");
        Assert.Equal(720, app.DetailActionView.localPosition.x);

        Do("click DetailBackBtn", "wait 0.5");
        Assert.False(app.DetailViewPanel.gameObject.activeSelf);
    }

    [Fact]
    public void DetailViewWithoutChosenAnimalLogsItsError()
    {
        Do("click DetailBtn", "wait 0.5");

        // The app's own message with the prefix that the Debug stub adds.
        Assert.Contains("Error: DetailActionView_Reset : ERROR ( TempAnimal is NULL )", log.ToString());
    }

    [Fact]
    public void PictureViewShowsPicturesAndPlaceholderForMissingOne()
    {
        AppManager app = AppManager.Instance;
        // Only the second picture is hidden while the view is built, so its slot gets the NotImage
        // sprite while the others load.
        WithoutResource("AnimalPictures/bear picture_02.png", () => Do("click bear", "click PictureBtn", "wait 0.5"));

        Assert.Equal(0, app.PictureViewPanel.localPosition.x);
        Assert.Equal("bear picture_01", Sprite(app.PictureActionView.GetChild(0)));
        Assert.Equal("NotImage", Sprite(app.PictureActionView.GetChild(1)));
        Assert.Equal("bear picture_03", Sprite(app.PictureActionView.GetChild(2)));
        Do("drag PictureScrollView -500 0", "wait 0.5");
        Assert.Equal(0, app.PictureActionView.localPosition.x);
        Do("click PictureRightBtn", "wait 0.5");
        Assert.Equal(-720, app.PictureActionView.localPosition.x);
    }

    [Fact]
    public void SoundPlaysChosenClipOrShowsNoSoundSign()
    {
        AppManager app = AppManager.Instance;
        Do("click crane", "click SoundBtn");
        Assert.Contains("AudioSource plays crane sound", log.ToString());

        // With the clip hidden, the no-sound sign is fully opaque at 0.3 s and has gone, with the
        // black backdrop, by 1.3 s.
        WithoutResource("AnimalSound/tiger sound.wav", () => Do("click tiger", "click SoundBtn", "wait 0.3"));
        Assert.True(app.mSprite_NotSound.activeSelf);
        Assert.Equal(1, app.mSprite_NotSound.GetComponent<Image>().color.a);
        Do("wait 1");
        Assert.False(app.mSprite_NotSound.activeSelf);
        Assert.False(app.mSprite_Black.activeSelf);
    }

    [Fact]
    public void EscapeClosesTopLayerInOrderThenQuits()
    {
        AppManager app = AppManager.Instance;
        Do("click MenuBtn", "wait 0.5", "click CreditsBtn", "wait 0.5", "click fox", "click DetailBtn", "wait 0.5", "click PictureBtn", "wait 0.5");

        // Each escape closes only the topmost open layer, in the order pictures, details, credits,
        // menu; only when nothing is open does it set the quit flag.
        foreach (Transform layer in new[] { app.PictureViewPanel, app.DetailViewPanel, app.MainMenuCreatorView, app.MainMenuView })
        {
            Assert.True(layer.gameObject.activeSelf);
            Do("key escape", "wait 0.5");
            Assert.False(layer.gameObject.activeSelf);
        }
        Assert.False(Engine.quit);
        Do("key escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void FlingOfListClosesOpenCard()
    {
        // A vertical drag of 300 on the list closes the open card.
        Do("click horse", "wait 0.5", "drag ScrollView 0 300", "wait 0.5");

        Assert.False(GameObject.Find("horse").GetComponent<AnimalRectControl>().IsActivate());
    }

    [Fact]
    public void GameButtonLoadsGameAndEscapeComesBack()
    {
        Do("click fox", "click GameBtn");
        // GameBtn loads scene 1, and escape there returns to scene 0, where the list is found
        // again.
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotNull(GameObject.Find("EasyPanel"));

        Do("key escape");
        Assert.Equal(0, Application.loadedLevel);
        Assert.NotNull(GameObject.Find("fox"));
    }
}
