// The game's scenes, built in code as the editor's scene files would hold them: only the objects that the
// scripts look up or are handed, named as the scripts find them, with the scripts of src/ wired to them.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>Scene 0. The camera looks along +z from 15 units before the characters, which sit at screen x 300, 400 and 500.</summary>
    public static void Menu()
    {
        // Component.tag writes through to the object, so the camera's object carries the
        // MainCamera tag.
        Place("Main Camera", 197, 8, -10).AddComponent<Camera>().tag = "MainCamera";
        StartingSceneScript menu = Place("Menu").AddComponent<StartingSceneScript>();
        menu.pumpkinMan = Character("Pumkin", 97);
        menu.pumpkinMan.AddComponent<Rigidbody>();
        menu.snowman = Character("Snowy", 197);
        menu.snowman.AddComponent<Rigidbody>();
        menu.wizard = Character("Wizard", 297);
        menu.pumpkin = Place("Pumpkin", 150, 0, 20);
        menu.elf = Place("Elf", 250, 0, 20);
        menu.candycane = Place("CandyCane", 230, 0, 20);
        menu.ter = Place("Terrain").AddComponent<Terrain>();
        menu.landscape = Place("Landscape");
        // The children are made before the landscape is deactivated. As inactive descendants they
        // stay out of finds until it is activated.
        foreach (string name in new[] { "Tree1", "Tree2", "Rock1", "Rock2" })
        {
            Place(name, 0, 0, 40, menu.landscape).AddComponent<Renderer>();
        }
        menu.landscape.SetActive(false);
        menu.onScreenMessage = Place("OnScreenMessage", 0.5f, 0.5f).AddComponent<GUIText>();
        menu.buttons = new[] { ScreenButton("EasyButton", 0.25f, 0.1f), ScreenButton("MediumButton", 0.5f, 0.1f), ScreenButton("HardButton", 0.75f, 0.1f) }
            .Select(button => button.gameObject).ToArray();
        // Inactive buttons are missed by GameObject.Find; Host.Find reaches them through its
        // fallback.
        foreach (GameObject button in menu.buttons)
        {
            button.SetActive(false);
        }
        ScreenButton("Buttons", 0.9f, 0.9f).gameObject.AddComponent<StartingSceneButtonsScript>();
    }

    /// <summary>Scenes 1 and 2. The players stand inside the play area, x 320 to 590 and z 20 to 590.</summary>
    public static void Level()
    {
        GameObject camera = Place("Main Camera", 450, 30, 250);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<Skybox>();
        GameObject levelObject = Place("Level");
        levelObject.AddComponent<AudioSource>();
        CalcClosestObjectBurn level = levelObject.AddComponent<CalcClosestObjectBurn>();
        level.nbrOfCandyCanes = 3;
        level.nightSkybox = new Material { name = "NightSkybox" };
        level.wellDoneSkybox = new Material { name = "WellDoneSkybox" };
        level.soundEndingGame = new AudioClip { name = "EndingGame" };
        level.soundBonus = new AudioClip { name = "Bonus" };
        // This object is placed far outside the play area; the tests work on its copy, named
        // BatBoxOne(Clone).
        GameObject box = Place("BatBoxOne", 1000, 1000, 1000);
        box.AddComponent<Rigidbody>();
        box.AddComponent<GiftBoxBehaviour>();
        Place("Candy-Cane", 1000, 1000, 1000);
        // The tag is copied to clones, and the tests count zombies by it.
        level.zombieOne = Place("Zombie", 450, 20, 300);
        level.zombieOne.tag = "Zombie";
        Place("GrassPlane");
        Place("TerrainIsland");
        level.terrain = Place("Terrain");
        level.terrain.AddComponent<Terrain>();
        GameObject water = Place("WaterPlane");
        // The tests expect this collider enabled only in season 1.
        water.AddComponent<MeshCollider>();
        water.AddComponent<Renderer>();
        // Order matters: entries 0, 1 and 2 are the players shown in seasons 0, 1 and 2.
        level.playerTemplate = new[] { Player("PlayerSummer"), Player("PlayerWinter"), Player("PlayerWizard") };
        // A Collider is needed so the enter and leave commands can hand it over.
        Place("JumpTrigger", 460, 1, 300).AddComponent<SphereCollider>();
        level.growSeasonObjects = Place("GrowSeasonObjects");
        level.rainEffect = Place("RainEffect");
        level.snowEffect = Place("SnowEffect");
        // The flake sits under SnowEffect, so it is inactive whenever the effect is.
        GameObject flake = Place("SnowFlake", 200, 40, 20, level.snowEffect);
        flake.AddComponent<Rigidbody>();
        flake.AddComponent<SnowFlakeScript>();
        SnowFlakesCreatorScript snow = level.snowEffect.AddComponent<SnowFlakesCreatorScript>();
        // The tests expect ten flakes, Flake0 to Flake9.
        snow.nbrOfSnowFlakes = 10;
        snow.snowFlakeObject = flake;
        level.zombiesRescuedText = Place("ZombiesRescuedText").AddComponent<Text>();
        level.osmsgText = Place("OsmsgText").AddComponent<Text>();
        level.osmsgText.gameObject.AddComponent<OnScreenMsgTextScript>();
        level.playButton = Place("PlayButton").AddComponent<UnityEngine.UI.Button>();
        level.exitButton = Place("ExitButton").AddComponent<UnityEngine.UI.Button>();
        level.backButton = ScreenButton("BackButton", 0.05f, 0.9f).gameObject;
        GameObject meter = Place("GiftOMeter");
        // Parented to the meter, so deactivating the meter hides the indicator too.
        ScreenButton("GiftOMeterIndicatorRed", 0.95f, 0.5f).transform.parent = meter.transform;
        Place("GiftOMeterFrame");
        Place("MoveButtons");
        Place("TurboButton").AddComponent<TurboButtonScript>();
        Place("TurboIndicator");
        ShootButtonScript shoot = ScreenButton("ShootButton", 0.9f, 0.2f).gameObject.AddComponent<ShootButtonScript>();
        // Indexed by season, like playerTemplate.
        shoot.buttonTexture = new Texture[] { new Texture2D { name = "ShootSummer" }, new Texture2D { name = "ShootWinter" }, new Texture2D { name = "ShootWizard" } };
        foreach (string name in new[] { "Tree1", "House1", "Rock1", "Pumpkin1" })
        {
            Place(name, 500, 0, 400).AddComponent<Renderer>();
        }
    }

    private static GameObject Place(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, z);
        gameObject.transform.parent = parent?.transform;
        return gameObject;
    }

    private static GameObject Character(string name, float x)
    {
        GameObject character = Place(name, x, 8, 5);
        character.AddComponent<SphereCollider>().radius = 10;
        return character;
    }

    private static GameObject Player(string name)
    {
        GameObject player = Place(name, 450, 1, 300);
        player.AddComponent<Animator>();
        player.AddComponent<AnimTriggers>();
        return player;
    }

    /// <summary>A 100 x 40 pixel GUITexture centred on the screen fractions x, y.</summary>
    private static GUITexture ScreenButton(string name, float x, float y)
    {
        GUITexture button = Place(name, x, y).AddComponent<GUITexture>();
        // For a button centred at pixel (400, 300), this spans x 350 to 450 and y 280 to 320.
        button.pixelInset = new Rect(-50, -20, 100, 40);
        return button;
    }
}
