// The build list's scenes, built as the scene files would be: each object named after the script
// field that holds it, art and sound as blank named placeholders.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Water;
using Object = UnityEngine.Object;

static class Scenes
{
    /// <summary>
    /// The order of calls fixes the build indices: Loading is 0 and Menu is 1. Levels 2 to 20 take
    /// their own number, with 11 named Chap2Intro, and CutScene is 21.
    /// </summary>
    public static void Register()
    {
        SceneManager.AddToBuild("Loading", BuildLoading);
        SceneManager.AddToBuild("Menu", BuildMenu);
        for (var i = 2; i <= 20; i++)
        {
            // The copy gives each builder its own index. The for variable is one shared variable,
            // so capturing i would build every level with 21.
            var index = i;
            SceneManager.AddToBuild(i == 11 ? "Chap2Intro" : "Level" + i, () => BuildLevel(index));
        }
        SceneManager.AddToBuild("CutScene", BuildCutScene);
    }

    static void BuildLoading()
    {
        // maxValue is raised after Fill, whose new Slider keeps the default range of 0 to 1.
        Fill(Add<loading>()).slidee.maxValue = 100;
    }

    static void BuildCutScene()
    {
        var cutScene = Add<CutScene>();
        var voiceOver = cutScene.gameObject.AddComponent<AudioSource>();
        // The voice-over and animator start disabled, so Show reports them as off until a script
        // enables them.
        voiceOver.enabled = false;
        voiceOver.clip = new AudioClip { name = "voiceOver" };
        cutScene.gameObject.AddComponent<Animator>().enabled = false;
        cutScene.plane = Obj("plane");
        cutScene.plane.AddComponent<SkinnedMeshRenderer>();
        // Fill leaves plane, set above, alone, and gives every GameObject array field four hidden
        // objects.
        Fill(cutScene, 4);
    }

    static void BuildMenu()
    {
        var menu = Add<MainManager>();
        menu.MainPanel = Obj("MainPanel");
        menu.countryImg = Obj("countryImg", menu.MainPanel);
        menu.countryImg.AddComponent<Image>();
        menu.Player_Name = Obj("Player_Name", menu.MainPanel).AddComponent<Text>();
        menu.editpanel = Obj("editpanel", active: false);
        menu.nowcountry = Obj("nowcountry", menu.editpanel);
        menu.nowcountry.AddComponent<Image>();
        menu.MainLevels = Obj("MainLevels", active: false);
        menu.LevelPanel_1 = Obj("LevelPanel_1", menu.MainLevels, false);
        menu.LevelPanel_2 = Obj("LevelPanel_2", menu.MainLevels, false);
        // Fill fills only what is still null, so the panels above keep their parents and states.
        // The rest, such as Help and Loading used below, are created here.
        Fill(menu);

        // The first level is open; every other level starts locked.
        var locks1 = Enumerable.Range(0, 10).Select(i => Obj($"lvlLocks[{i}]", menu.LevelPanel_1, i > 0)).ToArray();
        var locks2 = Enumerable.Range(0, 10).Select(i => Obj($"lvlLocks2[{i}]", menu.LevelPanel_2)).ToArray();
        foreach (var panel in new[] { menu.LevelPanel_1, menu.LevelPanel_2 })
        {
            // Both panels get a Levels component that shares the same two lock arrays and the same
            // two chapter panels.
            var levels = panel.AddComponent<Levels>();
            levels.lvlLocks = locks1;
            levels.lvlLocks2 = locks2;
            levels.Loading = menu.Loading;
            levels.chapter1 = menu.LevelPanel_1;
            levels.chapter2 = menu.LevelPanel_2;
        }

        // The help images: the first animates, the next waits for it, the last has no animation.
        var help = Enumerable.Range(0, 3).Select(i => Obj("help" + i, menu.Help, i < 2)).ToArray();
        for (var i = 0; i < 2; i++)
        {
            // help0 points to help1 and help1 to help2. Only help0's Animator starts enabled.
            help[i].AddComponent<helpAnim>().nextImg = help[i + 1];
            help[i].AddComponent<Animator>().enabled = i == 0;
        }
    }

    static void BuildLevel(int index)
    {
        // Fill creates GameObject fields hidden, so the two that must be on screen are shown here.
        var game = Fill(Add<GameManager>());
        game.Countandhealth.SetActive(true);
        game.SoundObject.SetActive(true);
        var sound = game.SoundObject.AddComponent<AudioSource>();
        // maxValue goes first because Slider clamps value to its range: with the default maximum
        // of 1, setting 100 would leave 1.
        game.HealthSlider.maxValue = 100;
        game.HealthSlider.value = 100;

        var buttons = Add<PLayerButtons>();
        buttons.map = game.map;
        buttons.SoundObject = game.SoundObject;
        buttons.Gameplay = Obj("Gameplay", active: false);
        buttons.Player = Obj("Player", buttons.Gameplay);
        buttons.Player.AddComponent<FPSPlayer>();
        // With n = 1, each GameObject array field of PLayerButtons gets one hidden object.
        Fill(buttons, 1).Cam.SetActive(true);

        var sounds = Add<GameSounds>();
        sounds.audio_source = sound;
        Fill(sounds);

        // The objective starts hidden, 10 units along x.
        var objective = Obj("obj[0]", active: false);
        objective.transform.position = new Vector3(10, 0, 0);
        objective.AddComponent<bl_MiniMapItem>();
        var pickup = objective.AddComponent<Objectivess>();
        pickup.Player = buttons.Player;
        Fill(pickup);

        // Chapter 2 levels have an objective to pick up after the last kill.
        var counter = Add<EnemyCounter>();
        counter.Instruction = buttons.Instruction;
        // Builds 11 and up, Chap2Intro and Level12 to Level20, get the objective. Earlier levels
        // get an empty array.
        counter.obj = index >= 11 ? new[] { objective } : new GameObject[0];
        // Enemies[0] is active and the other two are hidden, all under enemyObj.
        counter.Enemies = Enumerable.Range(0, 3).Select(i => Obj($"Enemies[{i}]", buttons.enemyObj, i == 0)).ToArray();
        counter.stringInstruct = "Find the documents and pick them up.";
        // Same order as the health slider: the maximum is set before the value.
        Fill(counter).ProgressBar.maxValue = 100;
        counter.ProgressBar.value = 100;

        var levelObjs = Add<LevelObjs>();
        levelObjs.EnemyObj = buttons.enemyObj;
        // With n = 2, each GameObject array field of LevelObjs gets two hidden objects.
        Fill(levelObjs, 2).Gate.SetActive(true);

        var destination = Add<Destination>();
        destination.Player = buttons.Player;
        Fill(destination).heli.SetActive(true);
        destination.heli.AddComponent<Animator>().enabled = false;
        // The helicopter hangs 10 above the point, which is 20 along z from the origin.
        destination.heli.transform.position = new Vector3(0, 10, 20);
        destination.point.SetActive(true);
        destination.point.transform.position = new Vector3(0, 0, 20);

        var flag = Fill(Add<flagscript>());
        flag.flag.AddComponent<SkinnedMeshRenderer>();
        flag.flag_old.SetActive(true);
        flag.btn.SetActive(true);

        var story = Add<TypeIt>();
        story.btnToggle = buttons.Toggle_Button1st;
        story.text = "The city has fallen. Take it back.";
        Fill(story);

        var drone = Obj("Drones", buttons.enemyObj).AddComponent<Drones>();
        drone.player = buttons.Player;
        Fill(drone).fireAudio.SetActive(true);
        drone.fireAudio.AddComponent<AudioSource>().enabled = false;

        // SetFloat stores the number as the x of a vector under that name, so
        // GetFloat("_WaveScale") reads 0.1 back.
        var water = new Material { name = "water" };
        water.SetVector("WaveSpeed", new Vector4(19, 9, -16, -7));
        water.SetFloat("_WaveScale", 0.1f);
        // The water component's object carries a Renderer holding that material as its shared
        // material.
        Add<WaterBasic>().gameObject.AddComponent<Renderer>().sharedMaterial = water;

        var intro = Add<animScript2>();
        intro.gameObject.AddComponent<Animator>();
        intro.nextObj = Obj("nextObj", intro.gameObject);
        // The intro's own Animator stays enabled, while the one on nextObj starts disabled.
        intro.nextObj.AddComponent<Animator>().enabled = false;
    }

    /// <summary>
    /// Objects join the scene's list as they are made. SetActive calls Engine.Awake for an active
    /// one, and that call waits while a scene is being built.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// The script's object is a root object named after the type, such as GameManager.
    /// </summary>
    static T Add<T>() where T : MonoBehaviour => Obj(typeof(T).Name).AddComponent<T>();

    /// <summary>
    /// Fills each unset public field that the script declares: a hidden object named after the field, or a shown
    /// one holding the Text, Slider, Image or AudioSource; n hidden objects for an array of objects.
    /// </summary>
    static T Fill<T>(T script, int n = 0) where T : MonoBehaviour
    {
        // Only public instance fields that T itself declares and that are still null are filled. T
        // is the static type given, and value-type fields are never null, so they are skipped.
        foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(f => f.GetValue(script) == null))
        {
            var type = field.FieldType;
            // A GameObject field gets a hidden object, and a component field gets a shown object
            // of the field's name holding that component. An array gets a set of items, and
            // anything else gets a named asset.
            field.SetValue(script, type == typeof(GameObject) ? Obj(field.Name, active: false)
                : typeof(Component).IsAssignableFrom(type) ? Obj(field.Name).AddComponent(type)
                : type.IsArray ? Items(field.Name, type.GetElementType(), n)
                : Asset(type, field.Name));
        }
        return script;
    }

    /// <summary>
    /// n hidden objects, the four countries' flags for materials and sprites, nine kill sounds, or four
    /// loading tips.
    /// </summary>
    static Array Items(string field, Type element, int n)
    {
        // The length is n for objects, nine for audio clips and four for any other element, such
        // as strings, sprites or materials. With the default n = 0, an object array is empty.
        var items = Array.CreateInstance(element, element == typeof(GameObject) ? n : element == typeof(AudioClip) ? 9 : 4);
        for (var i = 0; i < items.Length; i++)
        {
            // Objects are named like Enemies[0] and strings run from Tip 1 to Tip 4. Clips take
            // the field name with the index appended, and sprites or materials run from Flag0 to
            // Flag3.
            items.SetValue(element == typeof(GameObject) ? Obj($"{field}[{i}]", active: false)
                : element == typeof(string) ? $"Tip {i + 1}"
                : Asset(element, element == typeof(AudioClip) ? field + i : "Flag" + i), i);
        }
        return items;
    }

    static Object Asset(Type type, string name)
    {
        // Activator.CreateInstance needs a public constructor without parameters on the asset
        // type.
        var asset = (Object)Activator.CreateInstance(type);
        asset.name = name;
        return asset;
    }
}
