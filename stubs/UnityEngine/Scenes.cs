// Stands in for the app's two Unity scenes: the Engine builds a scene's objects here when it loads
// it, with the components, AppManager fields and button calls that src/ looks up.
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine
{
    static class Scenes
    {
        internal static void Build(int level)
        {
            AppManager app = Make("AppManager", null).gameObject.AddComponent<AppManager>();
            app.gameObject.AddComponent<AudioSource>();
            if (level == 0)
            {
                BuildGuide(app);
            }
            else
            {
                BuildGame(app);
            }
        }

        static void BuildGuide(AppManager app)
        {
            app.mSprite_NotImage = new Sprite { name = "NotImage" };
            Transform mask = Make("MainMask", null);
            mask.gameObject.AddComponent<Mask>();
            Transform scrollView = Make("ScrollView", mask);
            app.ScrollView = scrollView.gameObject.AddComponent<ScrollRect>();
            app.ContentRect_Animals = Make("ContentRect_Animals", scrollView);

            var animalRect = new GameObject("AnimalRect", new RectTransform { sizeDelta = new Vector2(360, 300) });
            animalRect.transform.SetParent(app.ContentRect_Animals);
            animalRect.transform.localPosition = new Vector3(-180, 450, 0);
            animalRect.AddComponent<Image>();
            animalRect.AddComponent<AnimalRectControl>();
            animalRect.AddComponent<Button>().onClick.AddPersistentListener(app.AnimalButtonClick, animalRect);
            Image smallMenu = MakeImage("SmallMenu", animalRect.transform);
            smallMenu.color = new Color(1, 1, 1, 0);
            MakeButton("DetailBtn", smallMenu.transform, app.DetailViewPanelClick);
            MakeButton("PictureBtn", smallMenu.transform, app.PictureViewPanelClick);
            MakeButton("SoundBtn", smallMenu.transform, app.SoundButtonClick);
            MakeButton("GameBtn", smallMenu.transform, app.GameViewPanelClick);
            for (int i = 0; i < 4; i++)
            {
                smallMenu.transform.GetChild(i).localEulerAngles = new Vector3(0, 90, 0);
            }

            MakeButton("MenuBtn", null, app.MainMenuButtonClick);
            app.MainMenuViewBackGround = MakeImage("MainMenuViewBackGround", null, 0, 0, false).transform;
            app.MainMenuView = Make("MainMenuView", null, 611, 0, false);
            MakeButton("HomeBtn", app.MainMenuView, app.MainMenuHomeBtnClick);
            MakeButton("ApplicationBtn", app.MainMenuView, app.MainMenuApplicationBtnClick);
            MakeButton("CreditsBtn", app.MainMenuView, app.MainMenuCreatorClick);
            app.MainMenuCreatorView = Make("MainMenuCreatorView", null, 720, 0, false);
            MakeButton("Creator0Btn", app.MainMenuCreatorView, app.MainCreator0Click);
            MakeButton("Creator1Btn", app.MainMenuCreatorView, app.MainCreator1Click);
            MakeButton("Creator2Btn", app.MainMenuCreatorView, app.MainCreator2Click);
            MakeButton("Creator3Btn", app.MainMenuCreatorView, app.MainCreator3Click);
            MakeButton("CreatorBackBtn", app.MainMenuCreatorView, app.MainMenuCreatorClick);

            app.DetailViewPanel = Make("DetailViewPanel", null, -720, 0, false);
            app.DetailActionView = MakePages("Detail", "DetailPage", app.DetailViewPanel, out app.DetailScrollView);
            foreach (Transform page in app.DetailActionView.children)
            {
                page.gameObject.AddComponent<DetailActionControl>();
            }
            MakeImage("DetailBackGroundImg", Make("DetailBackGround", app.DetailViewPanel));
            MakeImage("DetailName", app.DetailViewPanel);
            MakeArrows("Detail", app.DetailViewPanel, app.DetailLeftRightButton);
            MakeButton("DetailBackBtn", app.DetailViewPanel, app.DetailViewPanelClick);

            app.PictureViewPanel = Make("PictureViewPanel", null, -720, 0, false);
            app.PictureActionView = MakePages("Picture", "Picture", app.PictureViewPanel, out app.PictureScrollView);
            MakeArrows("Picture", app.PictureViewPanel, app.PictureLeftRightButton);
            MakeButton("PictureBackBtn", app.PictureViewPanel, app.PictureViewPanelClick);

            app.mSprite_NotSound = MakeImage("NotSound", null, 0, 0, false).gameObject;
            app.mSprite_Black = MakeImage("Black", null, 0, 0, false).gameObject;
            app.mSprite_NotSound.GetComponent<Image>().color = app.mSprite_Black.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }

        static void BuildGame(AppManager app)
        {
            app.GameCardBackimg = new Sprite { name = "GameCardBackimg" };
            Make("AdmobControl", null).gameObject.AddComponent<AdmobControl>();
            app.EasyPanel = MakeCards("Easy", 0, 0, 8);
            app.NormalPanel = MakeCards("Normal", 720, 0, 8);
            app.Hard1Panel = MakeCards("Hard1", 720, 500, 4);
            app.Hard2Panel = MakeCards("Hard2", 720, -500, 4);
            app.NormalPanel.SetActive(false);
            app.Hard1Panel.SetActive(false);
            app.Hard2Panel.SetActive(false);
            app.BestTimeTxt = Make("BestTimeTxt", null).gameObject.AddComponent<Text>();
            app.CurrTimeTxt = Make("CurrTimeTxt", null).gameObject.AddComponent<Text>();
            for (int level = 1; level <= 3; level++)
            {
                Button button = MakeButton("Level" + level, null, null);
                button.onClick.AddPersistentListener(app.GameLevelClick, button.gameObject);
            }
            MakeButton("BackBtn", null, app.GameViewPanelClick);
        }

        /// <summary>
        /// A panel of cards: eight stand in two columns of four, four in one row above or below
        /// the others, so that no two cards share a place once the panels have slid in.
        /// </summary>
        static GameObject MakeCards(string level, float x, float y, int count)
        {
            Transform panel = Make(level + "Panel", null, x, y);
            for (int i = 0; i < count; i++)
            {
                GameObject card = count == 8 ? MakeImage(level + "Card" + (i + 1), panel, i % 2 == 0 ? -60 : 60, 300 - (i / 2) * 200).gameObject
                                             : MakeImage(level + "Card" + (i + 1), panel, -180 + i * 120, y > 0 ? 450 : -450).gameObject;
                card.AddComponent<Button>();
                card.AddComponent<GameCard>();
            }
            return panel.gameObject;
        }

        /// <summary>
        /// A scroll view holding the action view and its three pages, page 0 shown at x 720.
        /// </summary>
        static Transform MakePages(string view, string page, Transform panel, out ScrollRect scrollRect)
        {
            Transform scrollView = Make(view + "ScrollView", panel);
            scrollRect = scrollView.gameObject.AddComponent<ScrollRect>();
            Transform actionView = Make(view + "ActionView", scrollView);
            for (int i = 1; i <= 3; i++)
            {
                MakeImage(page + i, actionView, 720 * (i - 2));
            }
            return actionView;
        }

        static void MakeArrows(string view, Transform panel, UnityAction<GameObject> call)
        {
            Transform buttonGroup = Make("ButtonGroup", panel);
            foreach (string side in new[] { "Left", "Right" })
            {
                Button button = MakeButton(view + side + "Btn", buttonGroup, null);
                button.onClick.AddPersistentListener(call, button.gameObject);
                MakeImage("Arrow", button.transform);
            }
        }

        static Transform Make(string name, Transform parent, float x = 0, float y = 0, bool active = true)
        {
            var gameObject = new GameObject(name);
            gameObject.transform.SetParent(parent);
            gameObject.transform.localPosition = new Vector3(x, y, 0);
            if (!active)
            {
                gameObject.SetActive(false);
            }
            return gameObject.transform;
        }

        static Image MakeImage(string name, Transform parent, float x = 0, float y = 0, bool active = true)
        {
            return Make(name, parent, x, y, active).gameObject.AddComponent<Image>();
        }

        static Button MakeButton(string name, Transform parent, UnityAction call)
        {
            Button button = MakeImage(name, parent).gameObject.AddComponent<Button>();
            if (call != null)
            {
                button.onClick.AddListener(call);
            }
            return button;
        }
    }
}
