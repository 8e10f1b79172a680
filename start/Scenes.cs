/*
 * RegisterCards turns 52 new objects into prefabs before any scene exists. Build is the builder
 * that the frame loop calls with a scene index: every scene gets a camera, a Sound object with its
 * clips and a Language object, then the loading, menu or game objects. The helpers at the end
 * create named objects, and the names matter because scripts look them up with GameObject.Find.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity's part: the scenes by index, with the objects, tags and inspector values that the scripts use,
/// and the 52 card prefabs. 0 loading, 1 and 2 the menu, 3 the game.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The index of the last built scene, which Program.Show prints.
    /// </summary>
    public static int Index;
    static List<GameObject> Deck = new List<GameObject>();

    public static void RegisterCards()
    {
        // Cleared first so that a second call does not hold 104 cards; Resources.Add replaces
        // prefabs by name.
        Deck.Clear();
        for (int type = 1; type <= 4; type++)
        {
            for (int number = 2; number <= 14; number++)
            {
                // Three-character names: type 2 and number 7 give "D07". AiChosenCard in
                // GameManager matches these three characters.
                GameObject card = new GameObject("CDHS"[type - 1] + number.ToString("00"));
                // 1.2 by 1.7 world units, the size that Program.Show reports.
                card.AddComponent<SpriteRenderer>().sprite = Sprite(card.name, 1.2f, 1.7f);
                card.AddComponent<BoxCollider2D>();
                CardIdetity identity = card.AddComponent<CardIdetity>();
                identity.CardType = (byte)type;
                identity.CardNumber = (byte)number;
                card.AddComponent<MoveCardOnTouchC>();
                // Taken out of the scene, so cards exist there only as copies made by Instantiate.
                Resources.Add(card);
                Deck.Add(card);
            }
        }
    }

    public static void Build(int index)
    {
        Index = index;
        // Size 5 at z -10 sees y from -5 to 5 and, at 1920 by 1080, x from about -8.9 to 8.9.
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>().orthographicSize = 5;
        camera.transform.position = new Vector3(0, 0, -10);
        // GameManager finds this object by the name Sound.
        GameObject sound = new GameObject("Sound");
        sound.AddComponent<AudioSource>().clip = new AudioClip { name = "TimerSound" };
        AudioManager audio = sound.AddComponent<AudioManager>();
        audio.CardFan = new AudioClip { name = "CardFan" };
        audio.CardPlace = new AudioClip { name = "CardPlace" };
        audio.Click = new AudioClip { name = "Click" };
        new GameObject("Language").AddComponent<Lang>();
        if (index == 0)
        {
            new GameObject("Loader").AddComponent<LoadScript>();
        }
        else if (index == 3)
        {
            Game(camera.transform);
        }
        else
        {
            Menu();
        }
    }

    static void Menu()
    {
        new GameObject("Menu").AddComponent<HomeMenuScript>();
        Label("StartText", "Start", null);
        Label("RoomText", "Room", null);

        // Named Info because RewardManager finds it by that name.
        InfoManager info = new GameObject("Info").AddComponent<InfoManager>();
        Label("PointsLabel", "Points", null);
        info.Punten = Text("Points", null);
        Label("PlayersLabel", "Players", null);
        info.Spelers = Text("Players", null);

        GameObject free = new GameObject("FreePoints");
        Button button = free.AddComponent<Button>();
        // The button starts not interactable, and its Timer turns Active 10 seconds after Start.
        button.interactable = false;
        Timer timer = free.AddComponent<Timer>();
        timer.Cooldown = 10;
        AdManager ad = free.AddComponent<AdManager>();
        ad.Adbutton = ad.Button = button;
        ad.timer = timer;
        ad.AdText = Text("FreePointsText", free.transform);
        free.AddComponent<RewardManager>();

        InstellingenManager settings = new GameObject("Settings").AddComponent<InstellingenManager>();
        settings.TR = Sprite("TR");
        settings.UK = Sprite("UK");
        settings.GER = Sprite("GER");
        settings.NL = Sprite("NL");
        settings.OnSound = Sprite("OnSound");
        settings.OffSound = Sprite("OffSound");
        settings.On = Sprite("On");
        settings.Off = Sprite("Off");
        settings.MainInstPage = new GameObject("SettingsPage");
        settings.InstScreen = Child("SettingsScreen", settings.MainInstPage.transform);
        Label("SettingsText", "Settings", settings.InstScreen.transform);
        Label("LanguageText", "Language", settings.InstScreen.transform);
        settings.Lang = Image("Flag", settings.UK, settings.InstScreen.transform);
        Label("SoundText", "Sound", settings.InstScreen.transform);
        settings.SoundButton = Image("SoundButton", settings.On, settings.InstScreen.transform);
        Image("SoundIcon", settings.OnSound, settings.SoundButton.transform);
        Label("LogoutText", "Logout", settings.InstScreen.transform);
        settings.LangChoiseScreen = Child("LanguageChoice", settings.MainInstPage.transform);
        Image("Turkey", settings.TR, settings.LangChoiseScreen.transform);
        Image("English", settings.UK, settings.LangChoiseScreen.transform);
        Image("German", settings.GER, settings.LangChoiseScreen.transform);
        Image("Nederlands", settings.NL, settings.LangChoiseScreen.transform);
        // Hiding the page also hides its children from Find and Show, since both skip objects that
        // are inactive in the hierarchy.
        settings.LangChoiseScreen.SetActive(false);
        settings.MainInstPage.SetActive(false);

        GameInfo gameInfo = new GameObject("GameInfo").AddComponent<GameInfo>();
        gameInfo.InfoBoard = new GameObject("InfoBoard");
        Label("InfoText", "Info", gameInfo.InfoBoard.transform);
        gameInfo.InfoBoard.SetActive(false);
        new GameObject("Friends").AddComponent<FriendManager>();
    }

    static void Game(Transform camera)
    {
        // Indexed by table position. Each point lies off camera: (0, -8) gives a viewport y of -8
        // / 10 + 0.5 = -0.3, so Program's InView refuses taps on cards sitting there.
        Vector3[] spawnpoints = { new Vector3(0, -8, 0), new Vector3(12, 0, 0), new Vector3(0, 8, 0), new Vector3(-12, 0, 0) };
        for (int i = 0; i < 4; i++)
        {
            Child("Spawnpoint_" + i, camera).transform.position = spawnpoints[i];
        }
        GameObject background = new GameObject("Background");
        background.AddComponent<SpriteRenderer>().sprite = Sprite("Table", 10.24f, 7.68f);
        background.AddComponent<SpriteResizer>();

        // GameManager and Countdown reach the other scripts with GetComponent, so all of them
        // share this one object, and the PhotonView sends RPCs to its components.
        GameObject manager = new GameObject("_Game_Manager");
        manager.AddComponent<PhotonView>();
        NetworkManager network = manager.AddComponent<NetworkManager>();
        GameManager game = manager.AddComponent<GameManager>();
        manager.AddComponent<GameLogic>();
        manager.AddComponent<AI>().networkmanager = network;
        manager.AddComponent<KozManager>().KozByte = 4;
        manager.AddComponent<Countdown>().CountText = Text("Countdown", null);
        // The 52 prefabs in RegisterCards order.
        manager.AddComponent<RandomCardScriptC>().Cards = Deck.ToArray();
        manager.AddComponent<FocusManager>();
        for (int i = 0; i < 4; i++)
        {
            // Index i is a table position, as GameManager uses it.
            game.PuntenText[i] = Text("Points_" + i, null);
            game.TurnSign[i] = Image("Turn_" + i, Sprite("Turn"), null).gameObject;
            game.TurnSign[i].SetActive(false);
        }
    }

    static Sprite Sprite(string name, float width = 1, float height = 1)
    {
        // A sprite with only a name and a size, 1 by 1 unless other sizes are given.
        return new Sprite { name = name, bounds = new Bounds { size = new Vector3(width, height, 0) } };
    }

    static GameObject Child(string name, Transform parent)
    {
        GameObject gameObject = new GameObject(name);
        // Checked because the Transform.parent setter adds to the new parent's child list and
        // would fail on null.
        if (parent != null)
        {
            gameObject.transform.parent = parent;
        }
        return gameObject;
    }

    static Text Text(string name, Transform parent)
    {
        return Child(name, parent).AddComponent<Text>();
    }

    static void Label(string name, string key, Transform parent)
    {
        Text text = Text(name, parent);
        // Every label gets the tag Text and a ChangeText that holds its language key.
        text.gameObject.tag = "Text";
        text.gameObject.AddComponent<ChangeText>().Text = key;
    }

    static Image Image(string name, Sprite sprite, Transform parent)
    {
        Image image = Child(name, parent).AddComponent<Image>();
        image.sprite = sprite;
        return image;
    }
}
