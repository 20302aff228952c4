/*
 * Builds the tutorial and game scenes in code, sets their private inspector fields through
 * Host.Set, then advances frames with Host.Run. It reads back what the engine classes record:
 * manager state, each AudioSource's played list, the Animator's triggers and floats, and which
 * objects are active. Every placeholder clip is 44100 samples at 44100 Hz, so one second long.
 * Host.Run(1) moves the host clock by exactly 64 × 1/64 s, so after it the last clip has ended and
 * the next line can play.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The tutorial and game scenes, joined as the scene joins them: the player manager kept from the menu, the game
/// manager with its striker, the sound manager with its two sources and placeholder clips, the UI manager with its
/// screens, the tutorial panels and the batsman with its animator.
/// </summary>
public class GameTests : SceneTest
{
    private readonly PlayerManager m_PlayerManager;
    private readonly BatsmanStriker m_Striker;
    private readonly SoundManager m_SoundManager;
    private readonly AudioSource m_Commentary;
    private readonly AudioSource m_CrowdCheer;
    private readonly AudioClip m_MatchStart;
    private readonly UIManager m_UIManager;
    private readonly GameObject m_PowerButton;
    private readonly GameObject[] m_Panels;
    private readonly TutorialManager m_TutorialManager;
    private readonly Animator m_Animator;
    private readonly BatsmanAnimator m_BatsmanAnimator;

    public GameTests()
    {
        // Starts from the example's sample data: the first country unlocked and ten teams of
        // eleven distinct player objects.
        m_PlayerManager = Program.BuildPlayerManager();
        // This one striker is given to both the GameManager and the BatsmanAnimator, so a shot set
        // on it or timed through one is seen through the other.
        m_Striker = new GameObject("Striker").AddComponent<BatsmanStriker>();
        m_SoundManager = new GameObject("SoundManager").AddComponent<SoundManager>();
        m_Commentary = new GameObject("Commentary").AddComponent<AudioSource>();
        m_CrowdCheer = new GameObject("CrowdCheer").AddComponent<AudioSource>();
        m_MatchStart = Clip("matchStart");
        m_UIManager = new GameObject("UIManager").AddComponent<UIManager>();
        m_PowerButton = Inactive("PowerButton");
        m_Panels = new[] { Inactive("Panel1"), Inactive("Panel2"), Inactive("Panel3") };
        m_TutorialManager = new GameObject("Tutorial").AddComponent<TutorialManager>();
        m_Animator = new GameObject("Batsman").AddComponent<Animator>();

        Host.Set(new GameObject("GameManager").AddComponent<GameManager>(), "m_BatsmanStriker", m_Striker);

        Host.Set(m_SoundManager, "m_CommentaryAudioSource", m_Commentary);
        Host.Set(m_SoundManager, "m_CrowdCheerAudioSource", m_CrowdCheer);
        m_CrowdCheer.clip = Clip("crowdCheer");
        Host.Set(m_SoundManager, "m_MatchStartAudio", new[] { m_MatchStart });
        // Each shot and outcome gets a clip of its own name; the hook's six is left empty.
        object shotCommentary = new SoundManager.ShotCommentary();
        // Walks the public fields, so each shot field gets a ShotAudio whose outcome fields hold
        // clips named shot.outcome from the two field names.
        foreach (FieldInfo shot in typeof(SoundManager.ShotCommentary).GetFields())
        {
            object shotAudio = new SoundManager.ShotAudio();
            foreach (FieldInfo outcome in typeof(SoundManager.ShotAudio).GetFields())
            {
                string name = $"{shot.Name}.{outcome.Name}";
                // Two clips with the same name, so whichever one is picked, the played name
                // matches.
                outcome.SetValue(shotAudio, name == "hook.six" ? new AudioClip[0] : new[] { Clip(name), Clip(name) });
            }

            // Held as object, so SetValue writes into this same instance even if the type is a
            // struct.
            shot.SetValue(shotCommentary, shotAudio);
        }

        Host.Set(m_SoundManager, "m_ShotCommentary", shotCommentary);
        Host.Set(m_SoundManager, "m_OutAudio",
            new SoundManager.OutAudio { catchAudio = new[] { Clip("catch") }, bowledAudio = new[] { Clip("bowled") } });
        Host.Set(m_SoundManager, "m_BallInAir", Clip("ballInAir"));
        Host.Set(m_SoundManager, "m_BallMissed", new[] { Clip("ballMissed") });
        Host.Set(m_SoundManager, "m_WinAudio", new[] { Clip("win") });
        Host.Set(m_SoundManager, "m_LoseAudio", new[] { Clip("lose") });

        m_UIManager.objectiveScreen = Inactive("Objective").AddComponent<ObjectiveScreen>();
        m_UIManager.inputScreen = Inactive("Input").AddComponent<InputScreen>();
        Host.Set(m_UIManager.inputScreen, "m_PowerButton", m_PowerButton);
        m_UIManager.pauseScreen = Inactive("Pause").AddComponent<PauseScreen>();
        m_UIManager.tapToContinue = new GameObject("TapToContinue");
        Host.Set(m_TutorialManager, "m_Tutorials", m_Panels);

        m_BatsmanAnimator = m_Animator.gameObject.AddComponent<BatsmanAnimator>();
        Host.Set(m_BatsmanAnimator, "m_BatsmanStriker", m_Striker);
    }

    private static AudioClip Clip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);

    /// <summary>
    /// Deactivated before any run, so Host.Run skips the object until something activates it, and
    /// only then calls Awake and OnEnable.
    /// </summary>
    private static GameObject Inactive(string name)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    [Fact]
    public void TutorialStartsOnTheFirstCountrysSecondStadiumAndStartsTheMatch()
    {
        m_PlayerManager.isTutorial = true;
        // Changes the home team of country 0's stadium 1, so the homeTeam check below follows this
        // value rather than the sample's.
        m_PlayerManager.playerData.countryData[0].stadiumData[1].homeTeam = Team.Afghanistan;

        Host.Run(0.1f);

        Assert.Equal(GameMode.Tutorial, m_PlayerManager.gameMode);
        Assert.Equal((1, 1), (m_PlayerManager.currentCountryIndex, m_PlayerManager.currentStadiumIndex));
        Assert.Same(m_PlayerManager.playerData.countryData[0], m_PlayerManager.playerData.currentCountryData);
        Assert.Same(m_PlayerManager.teamDataList[9], m_PlayerManager.homeTeam);
        Assert.Same(m_PlayerManager.homeTeam, m_PlayerManager.currentTeam);
        Assert.Same(m_PlayerManager.teamDataList[6], m_PlayerManager.awayTeam);
        Assert.Same(m_PlayerManager.awayTeam, m_PlayerManager.oppositeTeam);
        Assert.Same(m_PlayerManager.teamDataList[9].teamPlayersData[0], m_PlayerManager.currentPlayer);
        Assert.Equal(new[] { m_MatchStart }, m_Commentary.played);
        Assert.True(m_UIManager.inputScreen.gameObject.activeSelf);
    }

    [Fact]
    public void DummyDataWithTheTestPlayerStartsATournamentMatchWithoutTheObjectiveScreen()
    {
        // m_DummyData is private, so it is set by reflection before the scene wakes.
        Host.Set(m_PlayerManager, "m_DummyData", true);
        m_PlayerManager.testPlayer = true;

        Host.Run(0.1f);

        Assert.Equal(GameMode.Tournament, m_PlayerManager.gameMode);
        Assert.Same(m_PlayerManager.teamDataList[(int) Team.India - 1], m_PlayerManager.homeTeam);
        Assert.Same(m_PlayerManager.homeTeam, m_PlayerManager.currentTeam);
        Assert.Same(m_PlayerManager.teamDataList[7], m_PlayerManager.awayTeam);
        Assert.Same(m_PlayerManager.awayTeam, m_PlayerManager.oppositeTeam);
        Assert.Same(m_PlayerManager.homeTeam.teamPlayersData[3], m_PlayerManager.currentPlayer);
        Assert.Equal(new[] { m_MatchStart }, m_Commentary.played);
        Assert.True(m_UIManager.inputScreen.gameObject.activeSelf);
        // With the test player, the objective screen stays hidden, unlike the plain start in the
        // next test.
        Assert.False(m_UIManager.objectiveScreen.gameObject.activeSelf);
    }

    [Fact]
    public void GameUIStartShowsTheObjectiveAndAppliesTheSavedVolume()
    {
        // Set before the run, so the value is in place when the scene's Start methods read it.
        m_PlayerManager.playerData.volume = 0.4f;

        Host.Run(0.1f);

        Assert.True(m_UIManager.objectiveScreen.gameObject.activeSelf);
        Assert.Equal(0.4f, AudioListener.volume);
    }

    [Fact]
    public void TutorialPanelsShowInTurnPauseTheGameAndWrapAfterTheLast()
    {
        Host.Run(0.1f);

        // ShowTutorial waits on scaled time. After 7 frames (0.109 s) the first panel is still
        // hidden, and after 14 (0.219 s) it is shown, so the delay lies between the two.
        m_TutorialManager.ShowTutorial();
        Host.Run(0.1f);
        Assert.False(m_Panels[0].activeSelf);
        Host.Run(0.1f);
        Assert.True(m_Panels[0].activeSelf);
        // While a panel is up, timeScale is 0 and Time.time stops, so scaled waits stand still
        // until the panel is hidden.
        Assert.Equal(0, Time.timeScale);
        Assert.False(m_PowerButton.activeSelf);

        m_TutorialManager.DisableCurrentTutorial();
        Assert.False(m_Panels[0].activeSelf);
        Assert.Equal(1, Time.timeScale);

        m_TutorialManager.ShowTutorial();
        Host.Run(0.2f);
        Assert.True(m_Panels[1].activeSelf);
        Assert.True(m_PowerButton.activeSelf);
        // CheckLastTutorial goes straight to the last panel and hides tap-to-continue, with no
        // wait.
        m_TutorialManager.CheckLastTutorial();
        Assert.True(m_Panels[2].activeSelf);
        Assert.False(m_UIManager.tapToContinue.activeSelf);

        m_TutorialManager.DisableCurrentTutorial();
        m_TutorialManager.ShowTutorial();
        Host.Run(0.2f);
        m_TutorialManager.DisableCurrentTutorial();
        Assert.False(m_Panels[2].activeSelf);
        // After the third panel the index wraps, so the next ShowTutorial brings back the first.
        m_TutorialManager.ShowTutorial();
        Host.Run(0.2f);
        Assert.True(m_Panels[0].activeSelf);

        // Completing the tutorial loads build index 0, the menu scene.
        m_TutorialManager.TutorialCompletedClick();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void BatsmanAnimatorSetsATriggerPerActionHoldsForThreeSecondsAndTimesTheShot()
    {
        Host.Run(0.1f);

        // Each BatsmanShot value sets a trigger of the same name, in enum order, as the final
        // assertion checks.
        foreach (BatsmanShot shot in Enum.GetValues(typeof(BatsmanShot)))
        {
            m_BatsmanAnimator.PlayShot(shot);
        }

        m_BatsmanAnimator.LeaveTheBall();
        m_BatsmanAnimator.Ready();
        // The hold starts at 7/64 s. After 193 frames (3.016 s) the animator is still off, and
        // after 206 (3.219 s) it is back on.
        m_BatsmanAnimator.HoldAnimation();
        Assert.False(m_Animator.enabled);
        Host.Run(2.9f);
        Assert.False(m_Animator.enabled);
        Host.Run(0.2f);
        Assert.True(m_Animator.enabled);
        m_BatsmanAnimator.HoldAnimation();
        m_BatsmanAnimator.Celebrate();
        Assert.True(m_Animator.enabled);
        m_BatsmanAnimator.HoldAnimation();
        m_BatsmanAnimator.Lose();
        Assert.True(m_Animator.enabled);
        Assert.Equal(Enum.GetNames(typeof(BatsmanShot)).Concat(new[] { "LeaveBall", "Ready", "Win", "Lose" }),
            m_Animator.triggers);

        // ShotTiming takes Time.time, which after 206 frames is 3.219 s, hence above 3.
        m_BatsmanAnimator.SetShotTiming();
        Assert.Equal(Time.time, m_Striker.ShotTiming);
        Assert.True(m_Striker.ShotTiming > 3);
    }

    [Fact]
    public void RandomIdleIsOneOrTwoAfterRebinding()
    {
        Host.Run(0.1f);
        HashSet<float> idles = new HashSet<float>();
        for (int idle = 0; idle < 100; idle++)
        {
            m_Animator.SetFloat("Speed", 2);
            m_Animator.enabled = false;
            m_BatsmanAnimator.SetRandomIdle();
            Assert.True(m_Animator.enabled);
            Assert.Equal(0, m_Animator.GetFloat("Speed"));
            idles.Add(m_Animator.GetFloat("RandomIdle"));
        }

        // Only the values 1 and 2 appear, and both do over the 100 draws.
        Assert.Equal(new float[] { 1, 2 }, idles.OrderBy(idle => idle));
    }

    [Fact]
    public void CommentaryComesFromTheStrikersShotAndTheOutcomeAndWaitsForThePlayingLine()
    {
        Host.Run(0.1f);

        foreach (BatsmanShot shot in Enum.GetValues(typeof(BatsmanShot)))
        {
            foreach (ShotType outcome in Enum.GetValues(typeof(ShotType)))
            {
                m_Striker.BatsmanShot = shot;
                m_Commentary.played.Clear();
                m_SoundManager.PlayCommentary(outcome);
                // The second call and the win line find the first clip still playing and add
                // nothing.
                m_SoundManager.PlayCommentary(outcome);
                m_SoundManager.PlayWinAudio();
                string expected = $"{shot}.{outcome}";
                // hook.six has no clips, so no shot line plays, and the win line is the one
                // recorded.
                if (expected == "Hook.Six")
                {
                    Assert.Equal(new[] { "win" }, m_Commentary.played.Select(clip => clip.name));
                }
                else
                {
                    // Case is ignored because clip names come from the lower-case field names,
                    // while the expected string comes from the enum names.
                    Assert.Equal(expected, Assert.Single(m_Commentary.played).name, true);
                }

                // One second lets the 1 s clip end: the clock reaches its end time exactly, and
                // isPlaying turns false.
                Host.Run(1);
            }
        }
    }

    [Fact]
    public void EachOtherCommentaryPlaysItsOwnClipAndTheCrowdCheerIsNotRestarted()
    {
        Host.Run(0.1f);
        Action[] lines =
        {
            () => m_SoundManager.PlayCommentary(OutType.Catch), () => m_SoundManager.PlayCommentary(OutType.Bowled),
            m_SoundManager.PlayBallInAirAudio, m_SoundManager.PlayBallMissAudio, m_SoundManager.PlayWinAudio,
            m_SoundManager.PlayLoseAudio
        };
        foreach (Action line in lines)
        {
            // Each line is played twice; the second call finds the first clip playing and is
            // dropped.
            line();
            line();
            Host.Run(1);
        }

        // A match-start list holding only a null clip plays nothing, so just the six lines appear.
        Host.Set(m_SoundManager, "m_MatchStartAudio", new AudioClip[] { null });
        m_SoundManager.PlayMatchStartAudio();
        Assert.Equal(new[] { "catch", "bowled", "ballInAir", "ballMissed", "win", "lose" },
            m_Commentary.played.Select(clip => clip.name));

        m_SoundManager.PlayCrowdCheerAudio();
        // The crowd cheer source is still playing its one-second clip, so this call does not
        // restart it.
        m_SoundManager.PlayCrowdCheerAudio();
        Assert.Single(m_CrowdCheer.played);
        Host.Run(1);
        // After one second the clip has ended, and a new call plays it again.
        m_SoundManager.PlayCrowdCheerAudio();
        Assert.Equal(2, m_CrowdCheer.played.Count);
    }
}
