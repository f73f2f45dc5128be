/*
 * Main builds one scene, runs a single frame, then feeds each line of standard input to Command
 * until input ends. Each command acts on the scene and then advances it through Engine.Frame at a
 * fixed step: it holds keys, sends trigger messages, calls a component method by reflection, or
 * sets a slider or dropdown. The exception is show, which only prints and runs no frame. Every
 * object is reached by name through Find, active or not. BuildGameScene wires the inspector
 * references, so every name a command uses must match a name given to Make.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part. Builds the game scene (or, with the argument menu, the menu
/// scene), then reads typed commands from standard input and runs frames at 60 a second.
/// </summary>
public static class Program
{
    /// <summary>
    /// Every frame gets this same step, which is why Seconds turns seconds into frames at 60 per
    /// second: 0.5 s is 30 frames.
    /// </summary>
    const float frameTime = 1f / 60f;

    public static void Main(string[] args)
    {
        // Any other first argument, or none at all, gives the game scene.
        if (args.Length > 0 && args[0] == "menu")
        {
            BuildMenuScene();
        }
        else
        {
            BuildGameScene();
        }
        // One frame lets the active objects' components get Awake and Start before any command
        // runs. CameraController, for one, copies the camera's position into newZoom in Start.
        Run(1);
        string line;
        // A null from ReadLine means input has ended, and that ends the program.
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    /// <summary>
    /// The game scene as the Unity scene holds it: objects, inspector values and references.
    /// </summary>
    public static void BuildGameScene()
    {
        // Clears the objects, coroutines and tweens of any earlier scene and resets the time scale
        // before anything new is made.
        Engine.NewScene();
        // One Material shared by the three repair renderers and also handed to UpgradesMenu as
        // repairMaterialColor, so a change through any of these references shows on all of them.
        Material repairMaterial = new Material { name = "RepairMaterial" };

        // The name Player is what the enter, exit and hit commands look up.
        GameObject player = Make("Player", "Player");
        // This Collider is the argument that enter and exit send to a station.
        player.AddComponent<Collider>();
        MeshRenderer playerRenderer = Mesh(player, "PlayerMaterial");
        PlayerHealth playerHealth = player.AddComponent<PlayerHealth>();
        PlayerOxygen playerOxygen = player.AddComponent<PlayerOxygen>();
        TaskInput taskInput = player.AddComponent<TaskInput>();
        PlayerShoot playerShoot = player.AddComponent<PlayerShoot>();

        Rigidbody gun = Make("Gun").AddComponent<Rigidbody>();
        gun.isKinematic = true;
        GameObject firePoint = Make("FirePoint");
        firePoint.transform.position = new Vector3(0f, 1f, 1f);
        // Inactive templates tagged Bullet. UpgradedBullet has half the mass, and EnemyBullet is
        // used only by the hit command.
        GameObject bullet = Bullet("Bullet", 1f);
        GameObject upgradedBullet = Bullet("UpgradedBullet", 0.5f);
        Bullet("EnemyBullet", 1f);

        Make("TaskEventManager").AddComponent<TaskEventManager>();
        // Index i ties station i, Bar i and Repair i together. TriggerArea and TaskController get
        // id i, and TaskInput receives the three arrays in this same order.
        string[] stations = { "Station0", "Station1", "Radio" };
        GameObject[] stationObjects = new GameObject[3];
        ProgBar[] bars = new ProgBar[3];
        GameObject[] repairs = new GameObject[3];
        Animator[] animators = new Animator[3];
        for (int i = 0; i < 3; i++)
        {
            stationObjects[i] = Make(stations[i]);
            stationObjects[i].AddComponent<TriggerArea>().id = i;
            stationObjects[i].AddComponent<TaskController>().id = i;
            GameObject bar = Make("Bar" + i);
            bars[i] = bar.AddComponent<ProgBar>();
            bars[i].slider = bar.AddComponent<Slider>();
            // Task bars run from 0 up to 100.
            bars[i].slider.maxValue = 100f;
            repairs[i] = Make("Repair" + i);
            repairs[i].AddComponent<MeshRenderer>().material = repairMaterial;
            // Repair renderers start hidden.
            repairs[i].GetComponent<MeshRenderer>().enabled = false;
            animators[i] = repairs[i].AddComponent<Animator>();
        }

        GameObject wirePuzzle = Make("WirePuzzle");
        // Both puzzles start inactive, so their components get no Awake, Start or Update until the
        // object is activated.
        wirePuzzle.SetActive(false);
        GameObject memoryPuzzle = Make("MemoryPuzzle");
        memoryPuzzle.SetActive(false);
        Door door1 = Make("Door1").AddComponent<Door>();
        Door door2 = Make("Door2").AddComponent<Door>();
        DoorLightIndicator doorLights = Make("DoorLights").AddComponent<DoorLightIndicator>();
        // Both lights start red. Index 0 is door 1 and index 1 is door 2, because
        // doorIndicatorGreen subtracts one from the door number.
        doorLights.doorLight = new Renderer[] { Mesh(Make("DoorLight1"), "DoorLight1"), Mesh(Make("DoorLight2"), "DoorLight2") };
        doorLights.doorLight[0].material.color = Color.red;
        doorLights.doorLight[1].material.color = Color.red;
        TaskPointer taskPointer = Make("Pointers").AddComponent<TaskPointer>();
        for (int i = 0; i < 8; i++)
        {
            taskPointer.pointers[i] = Make("Pointer" + i);
            taskPointer.pointers[i].AddComponent<Target>();
        }

        Puzzle puzzle = wirePuzzle.AddComponent<Puzzle>();
        puzzle.rotateSpeed = 5f;
        puzzle.desiredRotation = new float[] { 90f, 270f };
        puzzle.compareRotation = new Quaternion[2];
        puzzle.rotateValue = new Quaternion[2];
        puzzle.straightWire = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            puzzle.straightWire[i] = Make("WirePath" + i);
            Mesh(puzzle.straightWire[i], "WirePath" + i);
        }
        // Each of these arrays holds one empty slot, which show prints as [None].
        puzzle.straightWireBefore = new Renderer[1];
        puzzle.straightWireAfter = new Renderer[1];
        puzzle.straight2WireBefore = new Renderer[1];
        puzzle.straight2WireAfter = new Renderer[1];
        puzzle.LshapeWire = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            puzzle.LshapeWire[i] = Make("Wire" + i);
            Mesh(puzzle.LshapeWire[i], "Wire" + i);
            puzzle.LshapeWire[i].AddComponent<RotateWire>();
        }
        puzzle.rotateWireColor = new Renderer[2];
        puzzle.rotateWire = new RotateWire[2];
        puzzle.myColor = Color.green;
        puzzle.doorLightIndicator = doorLights;
        puzzle.taskPointer = taskPointer;
        puzzle.puzzleDone = new bool[2];
        // The wire puzzle opens door1 and the memory puzzle opens door2. Both report to the same
        // door lights and task pointer.
        puzzle.door = door1;

        Puzzle2 puzzle2 = memoryPuzzle.AddComponent<Puzzle2>();
        // Nine panels, each with its own material and trigger area.
        for (int i = 0; i < 9; i++)
        {
            puzzle2.panel[i] = Make("Panel" + i);
            Mesh(puzzle2.panel[i], "Panel" + i);
            puzzle2.panel[i].AddComponent<Puzzle2TriggerArea>();
        }
        puzzle2.door = door2;
        puzzle2.doorLightIndicator = doorLights;
        puzzle2.taskPointer = taskPointer;
        puzzle2.timer = 2f;

        ScoreCounter scoreCounter = Make("Score").AddComponent<ScoreCounter>();
        GameObject winMenu = Make("WinMenu");
        winMenu.SetActive(false);
        GameObject loseMenu = Make("LoseMenu");
        loseMenu.SetActive(false);
        // The win panel carries the score text and the first high-score text. The lose panel
        // carries only the second high-score text.
        scoreCounter.scoreText = winMenu.AddComponent<Text>();
        scoreCounter.highScoreText = new Text[] { winMenu.AddComponent<Text>(), loseMenu.AddComponent<Text>() };

        SetAudioClip setAudioClip = Make("Audio").AddComponent<SetAudioClip>();
        setAudioClip.audioSource = setAudioClip.gameObject.AddComponent<AudioSource>();
        setAudioClip.audioSourceFX = setAudioClip.gameObject.AddComponent<AudioSource>();
        // Clips carry only a name, which is also what show prints for them.
        setAudioClip.idle = new AudioClip { name = "Idle" };
        setAudioClip.bossEncounter = new AudioClip { name = "BossEncounter" };
        setAudioClip.WinMenu = new AudioClip { name = "WinMenu" };
        setAudioClip.LostMenu = new AudioClip { name = "LostMenu" };
        setAudioClip.GunShot = new AudioClip { name = "GunShot" };
        setAudioClip.EnemyDead = new AudioClip { name = "EnemyDead" };

        EndGameMenu endGameMenu = Make("EndGameMenu").AddComponent<EndGameMenu>();
        endGameMenu.winMenuUI = winMenu;
        endGameMenu.loseMenuUI = loseMenu;
        endGameMenu.scoreCounter = scoreCounter;
        endGameMenu.setAudioClip = setAudioClip;

        GameObject healthBar = Make("HealthBar");
        HealthBar health = healthBar.AddComponent<HealthBar>();
        health.slider = healthBar.AddComponent<Slider>();
        GameObject oxygenBar = Make("OxygenBar");
        OxygenBar oxygen = oxygenBar.AddComponent<OxygenBar>();
        oxygen.slider = oxygenBar.AddComponent<Slider>();

        CameraController cameraController = Make("CameraRig").AddComponent<CameraController>();
        cameraController.cameraTransform = Make("Camera").transform;
        // CameraController's Start copies this position into newZoom, so the camera stays where it
        // is until newZoom changes.
        cameraController.cameraTransform.localPosition = new Vector3(0f, 10f, -8f);
        // At time scale 1 each frame closes 2 × 1/60 ≈ 3.3% of the gap that remains to newZoom.
        cameraController.movementTime = 2f;

        UpgradesMenu upgradesMenu = Make("UpgradesMenu").AddComponent<UpgradesMenu>();
        string[] upgradeNames = { "EquipmentUpgrade", "WeaponUpgrade" };
        for (int i = 0; i < 2; i++)
        {
            upgradesMenu.upgradeTextEnable[i] = Make(upgradeNames[i]);
            upgradesMenu.upgradeText[i] = upgradesMenu.upgradeTextEnable[i].AddComponent<RectTransform>();
        }
        // All four upgraded markers start hidden.
        string[] upgradedNames = { "EquipmentUpgraded", "WeaponUpgraded", "EquipmentUpgradedIcon", "WeaponUpgradedIcon" };
        for (int i = 0; i < 4; i++)
        {
            upgradesMenu.upgradedText[i] = Make(upgradedNames[i]);
            upgradesMenu.upgradedText[i].SetActive(false);
        }
        upgradesMenu.upgradeMenuUI = Make("UpgradeMenuUI");
        upgradesMenu.upgradeMenuUI.SetActive(false);
        upgradesMenu.upgradePointText = upgradesMenu.upgradeMenuUI.AddComponent<Text>();
        upgradesMenu.upgradedColor = new Color(0.2f, 0.6f, 1f, 1f);
        upgradesMenu.repairMaterialColor = repairMaterial;
        upgradesMenu.upgradeAnimSpeed = 2f;
        upgradesMenu.repairAnimSpeed = animators;
        upgradesMenu.transitionSpeed = 0.5f;
        upgradesMenu.testingUpgrade = true;
        upgradesMenu.border = Make("Border");
        upgradesMenu.border.AddComponent<Image>();
        for (int i = 0; i < 2; i++)
        {
            // Two enemies, told apart by their index, are tagged Enemy and start with
            // damageToEnemy 10.
            Make("Enemy" + i, "Enemy").AddComponent<Enemy>().damageToEnemy = 10;
        }

        RoomIndicator roomIndicator = Make("RoomIndicator").AddComponent<RoomIndicator>();
        roomIndicator.roomPoints = new Transform[] { Make("RoomPoint0").transform, Make("RoomPoint1").transform };
        roomIndicator.roomPoints[0].position = new Vector3(-10f, 0f, 0f);
        roomIndicator.roomPoints[1].position = new Vector3(0f, 0f, 20f);
        roomIndicator.player = player.transform;
        roomIndicator.roomIndicator = roomIndicator.gameObject.AddComponent<Text>();

        ProgressBar imageBar = Make("ImageBar").AddComponent<ProgressBar>();
        imageBar.maximum = 200;
        imageBar.current = 50f;
        imageBar.mask = Make("ImageBarMask").AddComponent<Image>();
        imageBar.fill = Make("ImageBarFill").AddComponent<Image>();
        imageBar.color = Color.green;

        playerHealth.maxHealth = 100f;
        playerHealth.endGameMenu = endGameMenu;
        playerHealth.healthBar = health;
        playerHealth.dissolvertimer = 3f;
        playerHealth.cameraController = cameraController;
        playerHealth.rendering = playerRenderer;
        playerHealth.material = playerRenderer.material;
        playerHealth.material1 = new Material { name = "DissolveMaterial" };
        playerHealth.gun = gun;

        playerOxygen.maxOxygen = 60;
        playerOxygen.oxygenBar = oxygen;
        playerOxygen.damage = 2f;
        playerOxygen.taskInput = taskInput;
        playerOxygen.playerHealth = playerHealth;

        playerShoot.firePoint = firePoint.transform;
        playerShoot.bulletPrefab = bullet;
        playerShoot.upgradedBulletPrefab = upgradedBullet;
        playerShoot.fireRate = 0.5f;
        playerShoot.setAudioClip = setAudioClip;
        playerShoot.taskInput = taskInput;
        playerShoot.upgradesMenu = upgradesMenu;

        // The station, bar and repair arrays keep the index order built above. puzzle[0] is the
        // wire puzzle and puzzle[1] the memory puzzle.
        taskInput.taskControllerArray = stationObjects;
        taskInput.taskBarSlider = bars;
        taskInput.RepairAnims = repairs;
        taskInput.puzzle = new GameObject[] { wirePuzzle, memoryPuzzle };
        taskInput.scoreCounter = scoreCounter;
        taskInput.endGameMenu = endGameMenu;
        taskInput.taskBarSpeed = 20f;
        taskInput.addScore = 1f;
        taskInput.taskPointer = taskPointer;
    }

    /// <summary>
    /// The menu scene: the turning display, the difficulty dropdown and the two volume sliders.
    /// </summary>
    public static void BuildMenuScene()
    {
        // Same reset as the game scene, so switching scenes leaves nothing behind.
        Engine.NewScene();
        Make("PlayerModelUI").AddComponent<Rigidbody>();
        Make("EnemyUI").AddComponent<Rigidbody>();
        PlayerUIRotate display = Make("MenuDisplay").AddComponent<PlayerUIRotate>();
        display.movementSpeed = 2f;
        display.rotateAmount = 30f;

        GameObject difficulty = Make("Difficulty");
        // The Dropdown lives on the same object, so set Difficulty 2 changes the value
        // SetDifficulty reads.
        difficulty.AddComponent<SetDifficulty>().difficulty = difficulty.AddComponent<Dropdown>();

        AudioMixer mixer = new AudioMixer { name = "MainMixer" };
        string[] sliders = { "MusicSlider", "SoundSlider" };
        // Slider 0 is the music slider and slider 1 the sound slider. Both write to the one mixer.
        for (int i = 0; i < 2; i++)
        {
            GameObject slider = Make(sliders[i]);
            SetVolume setVolume = slider.AddComponent<SetVolume>();
            setVolume.mixer = mixer;
            setVolume.MainMenu = true;
            setVolume.music = i == 0;
            setVolume.slider = slider.AddComponent<Slider>();
            setVolume.slider.minValue = 0.0001f;
            // The listener is added only after this starting value is set, so this assignment
            // cannot reach SetLevel.
            setVolume.slider.value = 1f;
            setVolume.slider.onValueChanged.AddListener(setVolume.SetLevel);
        }
    }

    static GameObject Make(string name, string tag = "Untagged")
    {
        GameObject gameObject = new GameObject(name);
        gameObject.tag = tag;
        return gameObject;
    }

    /// <summary>
    /// Each renderer gets its own new Material named after the argument, and show prints that name.
    /// </summary>
    static MeshRenderer Mesh(GameObject gameObject, string material)
    {
        MeshRenderer renderer = gameObject.AddComponent<MeshRenderer>();
        renderer.material = new Material { name = material };
        return renderer;
    }

    // A prefab or a collider the host hands in: kept out of play.
    static GameObject Bullet(string name, float mass)
    {
        GameObject bullet = Make(name, "Bullet");
        bullet.AddComponent<Collider>();
        bullet.AddComponent<Rigidbody>().mass = mass;
        // Being inactive keeps Engine.Frame from calling its components, though Find still reaches
        // it.
        bullet.SetActive(false);
        return bullet;
    }

    /// <summary>
    /// One typed command: wait, hold, press, enter, exit, hit, click, set or show.
    /// </summary>
    public static void Command(string line)
    {
        // Empty entries are dropped, so extra spaces are ignored and a blank line does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // Missing words, unparsable numbers and unknown names print Cannot do and the loop goes
        // on. Any other exception, such as one thrown inside component code, escapes Command and
        // Main.
        try
        {
            switch (words[0])
            {
                case "wait":
                    // wait 1.5 runs 90 frames.
                    Run(Seconds(words[1]));
                    break;
                case "hold":
                case "press":
                    // Keys are joined by a plus sign, as in hold W+Space 2. If any key is neither
                    // Fire1 nor a KeyCode name, nothing is held and no frame runs.
                    string[] keys = words[1].Split('+');
                    foreach (string key in keys)
                    {
                        if (key != "Fire1" && !Enum.TryParse(key, out KeyCode _))
                        {
                            Console.WriteLine("Unknown key: " + key);
                            return;
                        }
                    }
                    Input.Hold(keys);
                    // press holds for one frame; hold W 0.5 holds for 30 frames. Hold with no keys
                    // then releases everything.
                    Run(words[0] == "press" ? 1 : Seconds(words[2]));
                    Input.Hold();
                    break;
                case "enter":
                case "exit":
                    // Acts as if the player had walked into or out of the named object, then runs
                    // one frame.
                    Find(words[1]).SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Find("Player").GetComponent<Collider>());
                    Run(1);
                    break;
                case "hit":
                    // The bullet's Collider is sent straight to Player, and no bullet object
                    // moves.
                    Find("Player").SendMessage("OnTriggerEnter", Find("EnemyBullet").GetComponent<Collider>());
                    Run(1);
                    break;
                case "click":
                    // The target takes the form Object.Method, as in EndGameMenu.WinGameMenu.
                    Click(words[1]);
                    break;
                case "set":
                    Set(Find(words[1]), words[2]);
                    break;
                case "show":
                    Show(Find(words[1]));
                    break;
                default:
                    Console.WriteLine("Unknown command: " + line);
                    break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is KeyNotFoundException)
        {
            Console.WriteLine("Cannot do: " + line + " (" + e.Message + ")");
        }
    }

    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(frameTime);
        }
    }

    static int Seconds(string seconds)
    {
        return (int)Math.Round(float.Parse(seconds, CultureInfo.InvariantCulture) * 60f);
    }

    // Active or not, as the hierarchy lists it.
    static GameObject Find(string name)
    {
        // Matching is by exact name and takes the first match, so a repeated name leaves the later
        // objects unreachable.
        GameObject found = Engine.objects.Find(o => o.name == name);
        if (found == null)
        {
            // Command catches this type and reports it.
            throw new KeyNotFoundException("no object " + name);
        }
        return found;
    }

    // A UI button's call: a public method with no parameters of a component on the object.
    static void Click(string target)
    {
        // A target with no dot makes parts[1] throw IndexOutOfRangeException, which Command
        // reports.
        string[] parts = target.Split('.');
        foreach (Component component in Find(parts[0]).GetComponents<Component>())
        {
            // With EmptyTypes only a public method with no parameters matches. The first component
            // in GetComponents order that has one gets the call.
            MethodInfo method = component.GetType().GetMethod(parts[1], Type.EmptyTypes);
            if (method != null)
            {
                method.Invoke(component, null);
                Run(1);
                return;
            }
        }
        throw new KeyNotFoundException("no method " + target);
    }

    static void Set(GameObject gameObject, string value)
    {
        // A Slider wins when an object has both. Its value must parse as a float; a dropdown's
        // must be a whole number.
        Slider slider = gameObject.GetComponent<Slider>();
        Dropdown dropdown = gameObject.GetComponent<Dropdown>();
        if (slider != null)
        {
            slider.value = float.Parse(value, CultureInfo.InvariantCulture);
        }
        else if (dropdown != null)
        {
            dropdown.value = int.Parse(value, CultureInfo.InvariantCulture);
        }
        else
        {
            throw new KeyNotFoundException("no Slider or Dropdown on " + gameObject.name);
        }
        // One frame runs so that Updates see the new value.
        Run(1);
    }

    /// <summary>
    /// Each component with its public and [SerializeField] fields, as the inspector shows them.
    /// </summary>
    static void Show(GameObject gameObject)
    {
        // For example: WinMenu (inactive, tag Untagged).
        Console.WriteLine(gameObject.name + " (" + (gameObject.activeSelf ? "active" : "inactive") + ", tag " + gameObject.tag + ")");
        foreach (Component component in gameObject.GetComponents<Component>())
        {
            Console.WriteLine("  " + component.GetType().Name);
            Type type = component.GetType();
            // Private fields come only from the component's own type, never from its base classes.
            // Fields declared on UnityEngine.Object itself are skipped.
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && field.DeclaringType != typeof(UnityEngine.Object))
                {
                    Line(field.Name, field.GetValue(component));
                }
            }
            // Properties declared on Component or Transform are left out; properties from any
            // other class still print.
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (property.DeclaringType != typeof(Component) && property.DeclaringType != typeof(Transform))
                {
                    Line(property.Name, property.GetValue(component));
                }
            }
        }
    }

    static void Line(string name, object value)
    {
        // Any value whose type name starts with UnityEvent, generic ones included, prints no line.
        if (value != null && value.GetType().Name.StartsWith("UnityEvent"))
        {
            return;
        }
        Console.WriteLine("    " + name + ": " + Format(value));
    }

    /// <summary>
    /// References print as names, so a component shows its object's name: firePoint prints
    /// FirePoint. The specific cases must come before the UnityEngine.Object case to be reached.
    /// </summary>
    static string Format(object value)
    {
        switch (value)
        {
            case null:
                return "None";
            case GameObject gameObject:
                return gameObject.name;
            case Component component:
                return component.gameObject.name;
            case Material material:
                // For example, the name, then the color, then {key value, …} if any floats were
                // set.
                return material.name + " " + material.color + (material.floats.Count == 0 ? "" : " " + Format(material.floats));
            case UnityEngine.Object asset:
                return asset.name;
            case Dictionary<string, float> floats:
                return "{" + string.Join(", ", floats.Select(f => f.Key + " " + Format(f.Value))) + "}";
            case Array array:
                // Elements are formatted one by one, so [Station0, Station1, Radio], with None for
                // an empty slot.
                return "[" + string.Join(", ", array.Cast<object>().Select(Format)) + "]";
            case float number:
                // At most four decimals with trailing zeros dropped: 1/3 prints 0.3333 and 2
                // prints 2.
                return number.ToString("0.####", CultureInfo.InvariantCulture);
            default:
                // Vectors, booleans and the like print through their own ToString.
                return value.ToString();
        }
    }
}
