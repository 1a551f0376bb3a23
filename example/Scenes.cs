/*
 * Builds the objects of each scene and wires their script fields. Engine.Load calls Menu or
 * Gameplay while its building flag is set, so no Awake or OnEnable runs until every field here is
 * assigned. Every GameObject adds itself to Engine.scene on creation, and GameObject.Find returns
 * the first active match in that order. Both scenes start with the same sound manager and fader.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds scene 0 (menu) and scene 1 (gameplay) as the Inspector wires them.
/// </summary>
static class Scenes
{
    /// <summary>
    /// Hiding here only clears activeSelf: the new object has just its Transform, so Engine.Sleep
    /// finds no script.
    /// </summary>
    static GameObject Make(string name, bool active = true)
    {
        GameObject obj = new GameObject(name);
        obj.SetActive(active);
        return obj;
    }

    /// <summary>
    /// Adds the component to a new object of that name; on a hidden object its script stays
    /// unawoken until the object is opened.
    /// </summary>
    static T Add<T>(string name, bool active = true) where T : Component, new()
    {
        return Make(name, active).AddComponent<T>();
    }

    /// <summary>
    /// Always four objects, named with a suffix from 0 to 3, such as Bike0 to Bike3.
    /// </summary>
    static GameObject[] Many(string name, bool active)
    {
        GameObject[] objects = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            objects[i] = Make(name + i, active);
        }
        return objects;
    }

    static void SoundAndFader()
    {
        _SoundManager sound = Add<_SoundManager>("Sound");
        sound.buttonClipSound = new AudioClip { name = "click" };
        sound.BG_Music = new AudioClip { name = "music" };
        sound.explosionSound = new AudioClip { name = "explosion" };
        sound.OneClickShot = sound.gameObject.AddComponent<AudioSource>();
        sound.BG_Source = sound.gameObject.AddComponent<AudioSource>();
        sound.soundImage = Add<Image>("SoundButton");
        // The image starts on the same Sprite as soundOn, so the button first shows the sound as
        // on.
        sound.soundImage.sprite = sound.soundOn = new Sprite { name = "SoundOn" };
        sound.soundOff = new Sprite { name = "SoundOff" };

        FadingScript fader = Add<FadingScript>("Fader");
        fader.fadeInGroup = fader.gameObject.AddComponent<CanvasGroup>();
        // The fader starts fully covering the screen.
        fader.fadeInGroup.alpha = 1;
    }

    public static void Menu()
    {
        SoundAndFader();
        Selection_Menu_Script menu = Add<Selection_Menu_Script>("Menu");
        menu._LevelSelectionPanel = Make("Levels", false);
        menu._LoadingPanel = Make("Loading", false);
        menu.loadingImage = Add<Image>("LoadingBar");
        menu.loadingImage.fillAmount = 0;
        menu.loadingText = Add<Text>("LoadingText");

        Selection_Script bikes = Add<Selection_Script>("Bikes");
        menu._CharacterSelection = bikes.gameObject;
        bikes.currentCharacter = CharacterType.Bike;
        bikes.SavePrefsName = "Bike";
        bikes.characters = Many("Bike", false);
        // One price for each of the four bikes, by index: Bike3 costs 2000.
        bikes.characterPrice = new int[] { 0, 500, 1000, 2000 };
        bikes.particles = Many("Particles", false);
        bikes.playerPosition = bikes.transform;
        bikes.selectButton = Make("Select");
        bikes.selectedButton = Make("Selected");
        bikes.buyButton = Make("Buy");
        bikes.NextButton = Make("Next");
        bikes.priceText = Add<Text>("Price");
        bikes.priceButton = bikes.priceText.gameObject;
        bikes.VideoText = Add<Text>("Video");
        bikes.VideoImage = bikes.VideoText.gameObject;
        bikes.totalCashText = Add<Text>("Cash");

        // Created hidden, so Car_Selection's Awake and OnEnable wait for an "open Garage" command.
        Car_Selection garage = Add<Car_Selection>("Garage", false);
        // The same objects as the bike picker's Next button and characters, not copies.
        garage.playButton = bikes.NextButton;
        garage.activePlayer = bikes.characters;
        garage._camera = Make("GarageCamera", false);
        garage.playerPos = Make("GaragePos").transform;
        garage.playerPos.position = new Vector3(0, 0, 5);
        garage.ColorPickers = new GameObject[] { Make("Colors1"), Make("Colors2") };
    }

    public static void Gameplay()
    {
        SoundAndFader();
        _GameManager game = Add<_GameManager>("Game");
        // Each gameplay bike needs the Player tag and a Collider for the enter command, and a
        // controller whose speed the game resets.
        game.players = Many("Bike", false);
        foreach (GameObject bike in game.players)
        {
            bike.tag = "Player";
            bike.AddComponent<Collider>();
            bike.AddComponent<RCC_CarControllerV3>();
        }
        // Spawn and the current checkpoint start as one Transform at (10, 1, 0).
        game.spawnPoint = game.currentCheckPoint = Make("Spawn").transform;
        game.spawnPoint.position = new Vector3(10, 1, 0);

        _LevelManager levels = Add<_LevelManager>("LevelManager");
        Text timer = Add<Text>("Timer");
        levels._allLevel = new _Levels[10];
        for (int i = 0; i < 10; i++)
        {
            // Index i is named Level(i + 1) and gets 30 + 10i seconds: index 4 is Level5 with 70;
            // all ten write to one Timer text.
            levels._allLevel[i] = Add<_Levels>("Level" + (i + 1), false);
            levels._allLevel[i].Timer = 30 + 10 * i;
            levels._allLevel[i].timerText = timer;
        }

        _GamePlayGUI gui = Add<_GamePlayGUI>("GUI");
        gui.HUD_Panel = Make("HUD");
        gui.LevelFailPanel = Make("LevelFail", false);
        gui.LevelCompletePanel = Make("LevelComplete", false);
        gui.PausePanel = Make("Pause", false);
        gui.timeBasedRewardText = Add<Text>("TimeBonus");
        gui.clearBonusText = Add<Text>("ClearBonus");
        gui.totalCashText = Add<Text>("TotalBonus");

        Add<SaveMeScript>("SaveMe").saveMePanel = Make("SaveMePanel", false);

        // Checkpoint i gets id i and x = 100i, and that position becomes the respawn point once it
        // is entered. No physics runs, so these triggers fire only through the enter command.
        for (int i = 1; i <= 2; i++)
        {
            CheckPoints checkPoint = Add<CheckPoints>("CheckPoint" + i);
            checkPoint.checkPointID = i;
            checkPoint.transform.position = new Vector3(100 * i, 0, 0);
        }
        Add<FinishPoint>("Finish").transform.position = new Vector3(300, 0, 0);
        Add<DeathPoint>("Water").transform.position = new Vector3(150, -5, 0);
    }
}
