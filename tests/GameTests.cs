using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps its state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game, played through the example's scenes with typed commands as a user plays it.
/// </summary>
public class GameTests
{
    // Returns what the commands printed.
    static string Play(params string[] commands)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        // Everything the commands print goes to this StringWriter until the finally block puts the
        // old writer back.
        Console.SetOut(output);
        try
        {
            foreach (string command in commands)
            {
                Program.Command(command);
            }
        }
        finally
        {
            // Restoring in finally means a command that throws still leaves the console as it was
            // for later tests and the runner.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    static T Get<T>(string name)
    {
        // List.Find gives the earliest-added object with that name, active or not, unlike
        // GameObject.Find, which skips inactive ones; if no object has the name, Find returns null
        // and GetComponent throws.
        return Engine.objects.Find(o => o.name == name).GetComponent<T>();
    }

    static bool Active(string name)
    {
        return Engine.objects.Find(o => o.name == name).activeSelf;
    }

    static int Count(string name)
    {
        // Counts every object with the name, active or not, so all clones such as "Bullet(Clone)"
        // are included.
        return Engine.objects.Count(o => o.name == name);
    }

    static void RepairBothStations()
    {
        // At 20 per second (Bar0 reads 40 after 2 seconds in the first test), a station's bar
        // fills in 5 seconds, so 5.1 leaves a margin for frame steps.
        Play("enter Station0", "hold Space 5.1", "exit Station0", "enter Station1", "hold Space 5.1", "exit Station1");
    }

    static void Pick(params int[] panels)
    {
        foreach (int panel in panels)
        {
            // One "press" per panel, followed by leaving it, makes one pick.
            Play("enter Panel" + panel, "press Space", "exit Panel" + panel);
        }
    }

    [Fact]
    public void RepairingStationsOpensThePuzzlesInTurn()
    {
        Program.BuildGameScene();
        Play("wait 0.1");
        // Of the eight pointers only the first is on at the start.
        Assert.Equal(new[] { true, false, false, false, false, false, false, false }, Get<TaskPointer>("Pointers").pointerTarget.Select(t => t.enabled));
        Play("enter Station0", "hold Space 2");
        // 2 seconds × 20 per second = 40; the 0.5 tolerance absorbs the frame steps. The score
        // rises with the bar, by the same 40.
        Assert.Equal(40f, Get<Slider>("Bar0").value, 0.5f);
        Assert.True(Get<MeshRenderer>("Repair0").enabled);
        Assert.Equal(40f, Get<ScoreCounter>("Score").score, 0.5f);
        Assert.False(Active("WirePuzzle"));

        // 2 + 3.1 = 5.1 seconds in all, past the 5 needed to fill the bar.
        Play("hold Space 3.1");
        Assert.True(Get<ProgBar>("Bar0").progBarFull);
        Assert.True(Active("WirePuzzle"));
        Assert.False(Get<Target>("Pointer0").enabled);
        Assert.True(Get<Target>("Pointer1").enabled && Get<Target>("Pointer2").enabled);

        Play("exit Station0", "enter Station1", "hold Space 5.1");
        Assert.True(Active("MemoryPuzzle"));
        Assert.True(Get<Target>("Pointer5").enabled);
        Assert.True(Get<TaskInput>("Player").tasksDone);
    }

    [Fact]
    public void TaskInput_FillsOnlyTheEnteredStationWhileSpaceIsHeldAndWinsOnAFullRadio()
    {
        Program.BuildGameScene();
        // The radio does not fill before the stations are repaired, and Bar0 stays at 0 because
        // only the radio was entered.
        Play("wait 0.1", "enter Radio", "hold Space 1");
        Assert.Equal(0f, Get<Slider>("Bar2").value);
        Assert.Equal(0f, Get<Slider>("Bar0").value);
        Play("exit Radio", "enter Station0", "hold Space 1");
        Assert.True(Get<TaskInput>("Player").repairing);
        // The test expects a plain "wait" to leave Space unheld, so repairing stops and the repair
        // effect's renderer is turned off.
        Play("wait 0.1");
        Assert.False(Get<TaskInput>("Player").repairing);
        Assert.False(Get<MeshRenderer>("Repair0").enabled);

        Play("exit Station0");
        RepairBothStations();
        // The radio bar is expected to fill in 5 seconds: 4.9 falls short, and the further 0.2
        // passes the mark.
        Play("enter Radio", "hold Space 4.9");
        Assert.False(Active("WinMenu"));
        Play("hold Space 0.2");
        Assert.True(Active("WinMenu"));
    }

    [Fact]
    public void TheFullRadioWinsWithScoreBonusHighScoreAndMusic()
    {
        PlayerPrefs.SetFloat("highScore", 0f);
        Program.BuildGameScene();
        Play("wait 0.1");
        RepairBothStations();
        Play("enter Radio", "hold Space 5.1");
        ScoreCounter score = Get<ScoreCounter>("Score");
        Assert.True(Active("WinMenu"));
        // Winning stops time entirely, with timeScale at 0.
        Assert.Equal(0f, Time.timeScale);
        // 300 from the repairs and a tenth of about 984 seconds left.
        Assert.InRange(score.score, 398f, 399f);
        // The win menu and the second high-score text both show the score rounded to a whole
        // number.
        Assert.Equal(score.score.ToString("0"), Get<Text>("WinMenu").text);
        Assert.Equal(score.score, PlayerPrefs.GetFloat("highScore"));
        Assert.Equal(score.score.ToString("0"), Get<ScoreCounter>("Score").highScoreText[1].text);
        AudioSource music = Get<AudioSource>("Audio");
        Assert.Equal("WinMenu", music.clip.name);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void ScoreCounter_BonusAndHighScoreRules()
    {
        PlayerPrefs.SetFloat("highScore", 5000f);
        Program.BuildGameScene();
        Play("wait 0.1");
        ScoreCounter score = Get<ScoreCounter>("Score");
        score.AddScore(100f);
        // With timeScore at 0, ScoreToText adds no time bonus, so the text is exactly "100"; 100
        // is below the stored 5000, which stays.
        score.timeScore = 0f;
        score.ScoreToText();
        Assert.Equal("100", score.scoreText.text);
        Assert.Equal(5000f, PlayerPrefs.GetFloat("highScore"));
        score.AddScore(5000f);
        score.ScoreToText();
        // 100 + 5000 = 5100 beats the stored 5000 and replaces it.
        Assert.Equal(5100f, PlayerPrefs.GetFloat("highScore"));

        Program.BuildGameScene();
        // ResetHighscor is set before the first frame runs; after that frame the stored high score
        // reads 0.
        Get<ScoreCounter>("Score").ResetHighscor = true;
        Play("wait 0.1");
        Assert.Equal(0f, PlayerPrefs.GetFloat("highScore"));
    }

    [Fact]
    public void OxygenDrainsThenCostsHealthThenRefillsFromZero()
    {
        Program.BuildGameScene();
        Play("wait 0.1", "wait 10");
        // Oxygen reads about 40 after 10 seconds and 0 by 31 seconds; only then does health start
        // to fall, reaching about 98.
        Assert.Equal(40f, Get<Slider>("OxygenBar").value, 0.2f);
        Play("wait 21");
        Assert.Equal(0f, Get<Slider>("OxygenBar").value);
        Assert.Equal(98f, Get<Slider>("HealthBar").value, 0.2f);
        RepairBothStations();
        Play("wait 1");
        // Repairing both stations starts the refill from zero, to between 2 and 2.5 one second
        // later.
        Assert.InRange(Get<Slider>("OxygenBar").value, 2f, 2.5f);
    }

    [Fact]
    public void PlayerOxygen_FrozenWhileTimeIsSlowed()
    {
        Program.BuildGameScene();
        // The Upgrade click slows time to 0.01 (see the upgrades test), and over 5 seconds the
        // oxygen value does not change at all.
        Play("wait 0.1", "click UpgradesMenu.Upgrade");
        float oxygen = Get<Slider>("OxygenBar").value;
        Play("wait 5");
        Assert.Equal(oxygen, Get<Slider>("OxygenBar").value);
    }

    [Fact]
    public void DeathDissolvesPullsTheCameraBackAndLoses()
    {
        Program.BuildGameScene();
        // Six hits bring health to 0.
        string output = Play("wait 0.1", "hit", "hit", "hit", "hit", "hit", "hit");
        Assert.Equal(0f, Get<Slider>("HealthBar").value);
        Assert.Equal("DissolveMaterial", Get<MeshRenderer>("Player").material.name);
        Play("wait 0.5");
        // Half a second after death, time runs at half speed and the gun is left to physics.
        Assert.Equal(0.5f, Time.timeScale);
        Assert.False(Get<Rigidbody>("Gun").isKinematic);
        // The camera's target zoom; after 5.1 more seconds its height is expected between 6.3 and
        // 7.
        Assert.Equal("(0, 6.3, -12)", Get<CameraController>("CameraRig").newZoom.ToString());
        Assert.False(Active("LoseMenu"));
        output += Play("wait 5.1");
        Assert.True(Active("LoseMenu"));
        // The dissolve value on the player's material ends at exactly 1.
        Assert.Equal(1f, Get<MeshRenderer>("Player").material.floats["Dissolver"]);
        Assert.InRange(Get<Transform>("Camera").localPosition.y, 6.3f, 7f);
        Assert.Equal("LostMenu", Get<AudioSource>("Audio").clip.name);
        Assert.Equal(PlayerPrefs.GetFloat("highScore").ToString("0"), Get<Text>("LoseMenu").text);
        // "Player Dead" must be printed once, however many frames follow the death.
        Assert.Single(output.Split('\n'), l => l == "Player Dead");
    }

    [Fact]
    public void PlayerHealth_OxygenDamageAfterHitsStartsTheDeathOnce()
    {
        Program.BuildGameScene();
        // Four hits and then 47 seconds of oxygen loss also kill the player, and the death is
        // still logged only once.
        string output = Play("wait 0.1", "hit", "hit", "hit", "hit", "wait 47");
        Assert.True(Active("LoseMenu"));
        Assert.Single(output.Split('\n'), l => l == "Player Dead");
    }

    [Fact]
    public void HoldingFire1ShootsEveryFireRateSeconds()
    {
        Program.BuildGameScene();
        Play("wait 0.1", "hold Fire1 1.2");
        // Three bullets in 1.2 seconds ties this test to the fire rate; changing the rate changes
        // the count.
        Assert.Equal(3, Count("Bullet(Clone)"));
        // The unrotated player shoots along +z at 20; an upgraded bullet at 40.
        Assert.Equal(new Vector3(0f, 0f, 20f), Get<Rigidbody>("Bullet(Clone)").velocity);
        Assert.Equal("GunShot", Get<PlayerShoot>("Player").setAudioClip.audioSourceFX.clip.name);

        // ResumeFromUpgrade sets timeScale back to 1, so the 0.4-second hold runs at normal speed.
        Play("click UpgradesMenu.Upgrade", "click UpgradesMenu.WeaponUpgrade", "click UpgradesMenu.ResumeFromUpgrade", "hold Fire1 0.4");
        Assert.Equal(new Vector3(0f, 0f, 40f), Get<Rigidbody>("UpgradedBullet(Clone)").velocity);
    }

    [Fact]
    public void PlayerShoot_NoShotWhileRepairingOrInTheUpgradeMenu()
    {
        Program.BuildGameScene();
        // "Space+Fire1" holds both at once; no bullet appears while repairing, nor while the
        // upgrade menu has time slowed.
        Play("wait 0.1", "enter Station1", "hold Space+Fire1 1", "exit Station1", "click UpgradesMenu.Upgrade", "hold Fire1 1");
        Assert.Equal(0, Count("Bullet(Clone)"));
    }

    [Fact]
    public void TurningBothWiresUnlocksDoor1()
    {
        Program.BuildGameScene();
        // Wire 0 starts with a larger z than its target's, wire 1 with a smaller one: neither is
        // done untouched.
        Get<Transform>("Wire0").rotation = Quaternion.AngleAxis(180f, Vector3.forward);
        Play("wait 0.1", "enter Station0", "hold Space 5.1", "exit Station0", "wait 0.1");
        Assert.False(Get<RotateWire>("Wire0").done || Get<RotateWire>("Wire1").done);
        // One press starts the wire turning; it is not done 0.1 seconds later but is done after 3
        // more seconds.
        Play("enter Wire0", "press Space", "wait 0.1");
        Assert.False(Get<RotateWire>("Wire0").done);
        Play("wait 3", "exit Wire0");
        Assert.True(Get<RotateWire>("Wire0").done);
        Assert.Equal(Color.green, Get<Renderer>("Wire0").material.color);
        Assert.False(Get<Target>("Pointer1").enabled);
        // Door1 stays until both wires are done.
        Assert.True(Active("Door1"));

        Play("enter Wire1", "press Space", "wait 3");
        Assert.Equal(Color.green, Get<Renderer>("WirePath3").material.color);
        Assert.False(Active("Door1"));
        Assert.Equal(Color.green, Get<Renderer>("DoorLight1").material.color);
        Assert.True(Get<Target>("Pointer3").enabled);
    }

    [Fact]
    public void FiveMemoryRoundsUnlockDoor2()
    {
        Program.BuildGameScene();
        Play("wait 0.1");
        RepairBothStations();
        Puzzle2 puzzle = Get<Puzzle2>("MemoryPuzzle");
        // The memory sequence starts as panel 4, shown in yellow.
        Assert.Equal(new[] { 4 }, puzzle.arr);
        Assert.Equal(Color.yellow, Get<Renderer>("Panel4").material.color);
        Play("wait 3");
        for (int round = 1; round <= 5; round++)
        {
            // Each round's sequence has one more distinct panel: round n holds n.
            Assert.Equal(round, puzzle.arr.Distinct().Count());
            Play("wait 2.1");
            // The lowest of the nine panels 0 to 8 that is not in the sequence, used for the
            // ignored pick.
            int other = Enumerable.Range(0, 9).Except(puzzle.arr).First();
            Pick(puzzle.arr);
            // A pick during the result's flash is ignored.
            Assert.DoesNotContain("Cannot do", Play("enter Panel" + other, "press Space", "exit Panel" + other));
            // The ignored pick leaves that panel unchosen.
            Assert.False(puzzle.panelChosen[other]);
            // After 1.3 seconds the flash is over and the next round can begin.
            Play("wait 1.3");
        }
        Assert.True(puzzle.done);
        Assert.All(puzzle.panelColor, p => Assert.Equal(Color.green, p.material.color));
        Assert.False(Active("Door2"));
        Assert.Equal(Color.green, Get<Renderer>("DoorLight2").material.color);
        Assert.True(Get<Target>("Pointer6").enabled);
    }

    [Fact]
    public void Puzzle2_SpaceAgainUnchoosesAndAWrongPickRestartsAtPanel4()
    {
        Program.BuildGameScene();
        Play("wait 0.1");
        RepairBothStations();
        Play("wait 3");
        Pick(4);
        Play("wait 3.3");
        Puzzle2 puzzle = Get<Puzzle2>("MemoryPuzzle");
        // Two panels from 1 to 7 outside the sequence; after one won round the sequence has two
        // panels, so two picks end the attempt.
        int[] wrong = Enumerable.Range(1, 7).Except(puzzle.arr).Take(2).ToArray();
        Play("enter Panel" + wrong[0], "press Space", "press Space");
        // Pressing Space a second time on the same panel unchooses it and turns it white again.
        Assert.False(puzzle.panelChosen[wrong[0]]);
        Assert.Equal(Color.white, puzzle.panelColor[wrong[0]].material.color);
        Play("press Space", "exit Panel" + wrong[0]);
        Pick(wrong[1]);
        // The second wrong pick ends the attempt and the first wrong panel flashes red.
        Assert.Equal(Color.red, puzzle.panelColor[wrong[0]].material.color);
        Play("wait 1.3");
        // A wrong attempt restarts the sequence at panel 4 alone.
        Assert.Equal(new[] { 4 }, puzzle.arr);
        Assert.Equal(Color.yellow, Get<Renderer>("Panel4").material.color);
    }

    [Fact]
    public void TaskPointer_IndexOutsideTheEightChangesNothing()
    {
        Program.BuildGameScene();
        Play("wait 0.1");
        TaskPointer pointers = Get<TaskPointer>("Pointers");
        // 8 and -1 lie outside indices 0 to 7; neither call throws or changes a pointer.
        pointers.ShowIndicator(8);
        pointers.HideIndicator(-1);
        Assert.Equal(new[] { true, false, false, false, false, false, false, false }, pointers.pointerTarget.Select(t => t.enabled));
    }

    [Fact]
    public void UpgradesBuyFasterRepairsAndStrongerBulletsOnce()
    {
        Program.BuildGameScene();
        Play("wait 0.5");
        Assert.InRange(Get<Image>("Border").color.r, 0.4f, 0.6f);
        Play("click UpgradesMenu.Upgrade");
        Assert.True(Active("UpgradeMenuUI"));
        // The upgrade menu slows time to 0.01 rather than stopping it.
        Assert.Equal(0.01f, Time.timeScale);
        // The second click buys nothing more: the bar speed doubles once, from 20 to 40, the score
        // per repair goes to 1.5, and the repair animation speed to 2.
        Play("click UpgradesMenu.EquipmentUpgrade", "click UpgradesMenu.EquipmentUpgrade");
        TaskInput taskInput = Get<TaskInput>("Player");
        Assert.Equal(40f, taskInput.taskBarSpeed);
        Assert.Equal(1.5f, taskInput.addScore);
        Assert.Equal(2f, Get<Animator>("Repair2").floats["RepairSpeed"]);
        Assert.Equal(Get<UpgradesMenu>("UpgradesMenu").upgradedColor, Get<Renderer>("Repair0").material.color);
        Assert.Equal("1", Get<Text>("UpgradeMenuUI").text);
        Assert.True(Active("Border"));

        Play("click UpgradesMenu.WeaponUpgrade", "click UpgradesMenu.ResumeFromUpgrade", "wait 1");
        Assert.False(Active("UpgradeMenuUI"));
        Assert.Equal(1f, Time.timeScale);
        // The weapon upgrade doubles the damage to enemies, from 10 (see the next test) to 20.
        Assert.Equal(20, Get<Enemy>("Enemy0").damageToEnemy);
        Assert.Equal(20, Get<Enemy>("Enemy1").damageToEnemy);
        Assert.False(Active("Border"));
        Assert.False(Active("EquipmentUpgrade"));
        Assert.True(Active("WeaponUpgraded"));
        Assert.Equal("(0.36, 0.38, 0.24)", Get<Transform>("EquipmentUpgradedIcon").localScale.ToString());
    }

    [Fact]
    public void UpgradesMenu_NothingIsBoughtWithoutPoints()
    {
        Program.BuildGameScene();
        // With testingUpgrade off, neither button buys anything: speed stays 20, damage 10.
        Get<UpgradesMenu>("UpgradesMenu").testingUpgrade = false;
        Play("click UpgradesMenu.EquipmentUpgrade", "click UpgradesMenu.WeaponUpgrade");
        Assert.Equal(20f, Get<TaskInput>("Player").taskBarSpeed);
        Assert.Equal(10, Get<Enemy>("Enemy0").damageToEnemy);
        Assert.False(Active("Border"));
    }

    [Theory]
    [InlineData(0f, 0f, "1")]
    [InlineData(-15f, 0f, "2")]
    [InlineData(-15f, 25f, "3")]
    public void TheRoomFollowsThePlayersPosition(float x, float z, string room)
    {
        Program.BuildGameScene();
        Get<Transform>("Player").position = new Vector3(x, 0f, z);
        // The room number is worked out from the player's x and z: (0, 0) is room 1, (-15, 0) room
        // 2 and (-15, 25) room 3.
        Play("click RoomIndicator.CheckRoomNo");
        Assert.Equal(room, Get<Text>("RoomIndicator").text);
    }

    [Fact]
    public void TheMenuDisplayTurnsAndPushesEveryFiveSeconds()
    {
        Program.BuildMenuScene();
        Time.timeScale = 0.5f;
        Play("wait 1");
        // The menu scene sets timeScale back to 1 within its first second.
        Assert.Equal(1f, Time.timeScale);
        Assert.NotEqual(Quaternion.identity, Get<Transform>("EnemyUI").rotation);
        Vector3 pushed = Get<Rigidbody>("PlayerModelUI").velocity;
        Assert.NotEqual(new Vector3(0f, 0f, 0f), pushed);
        // The push stays unchanged from 1 to 4.9 seconds and changes by 5.1, once every 5 seconds.
        Play("wait 3.9");
        Assert.Equal(pushed, Get<Rigidbody>("PlayerModelUI").velocity);
        Play("wait 0.2");
        Assert.NotEqual(pushed, Get<Rigidbody>("PlayerModelUI").velocity);
    }

    [Fact]
    public void ADifficultyChoiceIsSaved()
    {
        Program.BuildMenuScene();
        Play("wait 0.1", "set Difficulty 2");
        // The dropdown choice is stored in PlayerPrefs under "Difficulty".
        Assert.Equal(2, PlayerPrefs.GetInt("Difficulty"));
    }

    [Fact]
    public void VolumeSlidersSetTheMixerAndComeBackStored()
    {
        Program.BuildMenuScene();
        Play("wait 0.1", "set MusicSlider 0.5", "set SoundSlider 0.1");
        AudioMixer mixer = Get<SetVolume>("MusicSlider").mixer;
        // The mixer gets 20·log10 of the slider value: 20·log10(0.5) ≈ -6.02 and 20·log10(0.1) =
        // -20.
        Assert.Equal(-6.02f, mixer.floats["MusicVol"], 0.01f);
        Assert.Equal(-20f, mixer.floats["SoundFX"], 0.01f);
        Assert.Equal(0.1f, PlayerPrefs.GetFloat("Audio"));

        Program.BuildMenuScene();
        Play("wait 0.1");
        // PlayerPrefs outlive the rebuild, so the music slider comes back at 0.5.
        Assert.Equal(0.5f, Get<Slider>("MusicSlider").value);
    }

    [Fact]
    public void TheImageBarFillsFromCurrent()
    {
        Program.BuildGameScene();
        Play("click ImageBar.GetCurrentFill");
        // The mask shows a quarter filled, and the fill turns green.
        Assert.Equal(0.25f, Get<Image>("ImageBarMask").fillAmount);
        Assert.Equal(Color.green, Get<Image>("ImageBarFill").color);
    }
}
