/*
 * Plays match commentary and crowd sound through two AudioSources. Commentary clips are grouped by
 * situation: match start, ball in the air, misses, wins, losses, outs by type, and shot outcomes
 * chosen first by the batsman's current shot and then by ShotType. Each commentary method picks a
 * random clip from its group and plays it with PlayOneShot only when the commentary source is
 * silent. A new line therefore never overlaps one already playing; it is dropped instead. The
 * crowd source runs independently with its own clip, and other code reaches the component through
 * the lazily found static Instance.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Outcome of a hit; PlayCommentary(ShotType) uses it to choose among a ShotAudio's
/// straighToTheFielder, four and six arrays.
/// </summary>
public enum ShotType
{
    StraighToTheFielder,
    Four,
    Six
}

/// <summary>
/// Kind of dismissal; PlayCommentary(OutType) maps Catch to catchAudio and Bowled to bowledAudio.
/// </summary>
public enum OutType
{
    Catch,
    Bowled
}

public class SoundManager : MonoBehaviour
{
    #region Serialized Fields

    /// <summary>
    /// Source used by every method except PlayCrowdCheerAudio; its isPlaying flag is the single
    /// gate that keeps voice lines from overlapping.
    /// </summary>
    [Header("AudioSource")] [SerializeField]
    private AudioSource m_CommentaryAudioSource;

    /// <summary>
    /// Separate source, so crowd noise plays alongside commentary; the clip it plays is set on the
    /// source itself, not in a field here.
    /// </summary>
    [SerializeField] private AudioSource m_CrowdCheerAudioSource;

    #endregion

    /// <summary>
    /// Clip pools for each kind of dismissal; either array may be empty, and that dismissal is then
    /// silent.
    /// </summary>
    [System.Serializable]
    public struct OutAudio
    {
        public AudioClip[] catchAudio;
        public AudioClip[] bowledAudio;
    }

    /// <summary>
    /// Clip pools for one shot, one array per ShotType value; the field names match the enum member
    /// names, including straighToTheFielder.
    /// </summary>
    [System.Serializable]
    public struct ShotAudio
    {
        public AudioClip[] straighToTheFielder;
        public AudioClip[] four;
        public AudioClip[] six;
    }

    /// <summary>
    /// One ShotAudio for each of the eight BatsmanShot values; PlayCommentary picks the field by
    /// the striker's current shot.
    /// </summary>
    [System.Serializable]
    public struct ShotCommentary
    {
        public ShotAudio lateCut;
        public ShotAudio cut;
        public ShotAudio squareCut;

        public ShotAudio coverDrive;
        public ShotAudio straightDrive;
        public ShotAudio onDrive;

        public ShotAudio pull;
        public ShotAudio hook;
    }


    #region Serialized Fields

    /// <summary>
    /// Pool for PlayMatchStartAudio, the only array pool whose chosen element is checked for null
    /// before it plays.
    /// </summary>
    [Header("Audios Clips")] [SerializeField]
    private AudioClip[] m_MatchStartAudio;

    [SerializeField] private ShotCommentary m_ShotCommentary;

    [SerializeField] private OutAudio m_OutAudio;

    /// <summary>
    /// A single clip, not a pool; PlayBallInAirAudio skips it when it is unassigned.
    /// </summary>
    [SerializeField] private AudioClip m_BallInAir;

    /// <summary>
    /// Pools for a missed ball, a loss and a win; each method plays a random element and stays
    /// silent when its pool is empty.
    /// </summary>
    [SerializeField] private AudioClip[] m_BallMissed;

    [SerializeField] private AudioClip[] m_LoseAudio;
    [SerializeField] private AudioClip[] m_WinAudio;

    #endregion

    private static SoundManager _instance;

    /// <summary>
    /// Finds the scene's SoundManager on first access and caches it; nothing registers it in Awake,
    /// so the first caller triggers the search.
    /// </summary>
    public static SoundManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SoundManager>();
            }

            return _instance;
        }
    }


    /// <summary>
    /// Skips silently when commentary is already playing or the picked slot is unassigned; the
    /// random index is drawn before these checks.
    /// </summary>
    public void PlayMatchStartAudio()
    {
        // Random.Range with ints excludes the upper bound, so the index is always within the
        // array; an empty array plays nothing.
        int randomNumber = Random.Range(0, m_MatchStartAudio.Length);

        if (!m_CommentaryAudioSource.isPlaying && m_MatchStartAudio.Length > 0 && m_MatchStartAudio[randomNumber] != null)
        {
            m_CommentaryAudioSource.PlayOneShot(m_MatchStartAudio[randomNumber]);
        }
    }

    /// <summary>
    /// Two-level lookup: the striker's current BatsmanShot, read from GameManager at call time,
    /// picks the ShotAudio, and shotType picks its array. Example: a Pull hit for Four with three
    /// clips in pull.four draws Random.Range(0, 3), giving index 0, 1 or 2. The shot must be set on
    /// the striker before this call, or the line describes whatever shot the striker still holds.
    /// </summary>
    public void PlayCommentary(ShotType shotType)
    {
        if (!m_CommentaryAudioSource.isPlaying)
        {
            // Every branch assigns this before playing, so the initial 0 is never used as an index
            // on its own.
            int randomNumber = 0;

            switch (GameManager.Instance.BatsmanStriker.BatsmanShot)
            {
                // LateCut reads m_ShotCommentary.lateCut; each inner case checks its array's
                // length, so an empty pool plays nothing instead of indexing out of range.
                case BatsmanShot.LateCut:
                    switch (shotType)
                    {
                        // A hit straight to a fielder draws from the straighToTheFielder pool.
                        case ShotType.StraighToTheFielder:
                            if (m_ShotCommentary.lateCut.straighToTheFielder.Length > 0)
                            {
                                randomNumber = Random.Range(0, m_ShotCommentary.lateCut.straighToTheFielder.Length);
                                m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.lateCut.straighToTheFielder
                                    [randomNumber]);
                            }

                            break;
                        // Example: with one clip in lateCut.four, Random.Range(0, 1) always yields
                        // 0, so that clip plays every time.
                        case ShotType.Four:
                            if (m_ShotCommentary.lateCut.four.Length > 0)
                            {
                                randomNumber = Random.Range(0, m_ShotCommentary.lateCut.four.Length);
                                m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.lateCut.four
                                    [randomNumber]);
                            }

                            break;
                        // Six draws from the six pool under the same empty-pool guard.
                        case ShotType.Six:
                            if (m_ShotCommentary.lateCut.six.Length > 0)
                            {
                                randomNumber = Random.Range(0, m_ShotCommentary.lateCut.six.Length);
                                m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.lateCut.six
                                    [randomNumber]);
                            }

                            break;
                    }

                    break;


                // Cut makes the same three-way choice over the cut pools; only the ShotAudio field
                // differs from the LateCut branch.
                case BatsmanShot.Cut:
                    switch (shotType)
                    {
                        case ShotType.StraighToTheFielder:
                            if (m_ShotCommentary.cut.straighToTheFielder.Length > 0)
                            {
                                randomNumber = Random.Range(0, m_ShotCommentary.cut.straighToTheFielder.Length);
                                m_CommentaryAudioSource.PlayOneShot(
                                    m_ShotCommentary.cut.straighToTheFielder[randomNumber]);
                            }

                            break;
                        case ShotType.Four:
                            if (m_ShotCommentary.cut.four.Length > 0)
                            {
                                randomNumber = Random.Range(0, m_ShotCommentary.cut.four.Length);
                                m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.cut.four[randomNumber]);
                            }

                            break;
                        case ShotType.Six:
                            if (m_ShotCommentary.cut.six.Length > 0)
                            {
                                randomNumber = Random.Range(0, m_ShotCommentary.cut.six.Length);
                                m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.cut.six[randomNumber]);
                            }

                            break;
                    }

                    break;

                // SquareCut branch, reading squareCut.
                case BatsmanShot.SquareCut:
                    switch (shotType)
                    {
                        case ShotType.StraighToTheFielder:
                            if (m_ShotCommentary.squareCut.straighToTheFielder.Length > 0)
                            {
                                randomNumber = Random.Range(0, m_ShotCommentary.squareCut.straighToTheFielder.Length);
                                m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.squareCut.straighToTheFielder
                                    [randomNumber]);
                            }

                            break;
                        case ShotType.Four:
                            if (m_ShotCommentary.squareCut.four.Length > 0)
                            {
                                randomNumber = Random.Range(0, m_ShotCommentary.squareCut.four.Length);
                                m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.squareCut.four
                                    [randomNumber]);
                            }

                            break;
                        case ShotType.Six:
                            if (m_ShotCommentary.squareCut.six.Length > 0)
                            {
                                randomNumber = Random.Range(0, m_ShotCommentary.squareCut.six.Length);
                                m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.squareCut.six
                                    [randomNumber]);
                            }

                            break;
                    }

                    break;

                // CoverDrive branch, reading coverDrive.
                case BatsmanShot.CoverDrive:
                    switch (shotType)
                    {
                        case ShotType.StraighToTheFielder:
                            if (m_ShotCommentary.coverDrive.straighToTheFielder.Length > 0)
                            {
                                randomNumber = Random.Range(0, m_ShotCommentary.coverDrive.straighToTheFielder.Length);
                                m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.coverDrive.straighToTheFielder
                                    [randomNumber]);
                            }

                            break;
                        case ShotType.Four:
                            if (m_ShotCommentary.coverDrive.four.Length > 0)
                            {
                                randomNumber = Random.Range(0, m_ShotCommentary.coverDrive.four.Length);
                                m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.coverDrive.four
                                    [randomNumber]);
                            }

                            break;
                        case ShotType.Six:
                            if (m_ShotCommentary.coverDrive.six.Length > 0)
                            {
                                randomNumber = Random.Range(0, m_ShotCommentary.coverDrive.six.Length);
                                m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.coverDrive.six
                                    [randomNumber]);
                            }

                            break;
                    }

                    break;

                // StraightDrive branch, reading straightDrive.
                case BatsmanShot.StraightDrive:
                    switch (shotType)
                    {
                        case ShotType.StraighToTheFielder:
                            if (m_ShotCommentary.straightDrive.straighToTheFielder.Length > 0)
                            {
                                randomNumber = Random.Range(0, m_ShotCommentary.straightDrive.straighToTheFielder.Length);
                                m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.straightDrive.straighToTheFielder
                                    [randomNumber]);
                            }

                            break;
                        case ShotType.Four:
                            if (m_ShotCommentary.straightDrive.four.Length > 0)
                            {
                                randomNumber = Random.Range(0, m_ShotCommentary.straightDrive.four.Length);
                                m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.straightDrive.four
                                    [randomNumber]);
                            }

                            break;
                        case ShotType.Six:
                            if (m_ShotCommentary.straightDrive.six.Length > 0)
                            {
                                randomNumber = Random.Range(0, m_ShotCommentary.straightDrive.six.Length);
                                m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.straightDrive.six
                                    [randomNumber]);
                            }

                            break;
                    }

                    break;

                // OnDrive branch, reading onDrive.
                case BatsmanShot.OnDrive:
                    switch (shotType)
                    {
                        case ShotType.StraighToTheFielder:
                            if (m_ShotCommentary.onDrive.straighToTheFielder.Length > 0)
                            {
                                randomNumber = Random.Range(0, m_ShotCommentary.onDrive.straighToTheFielder.Length);
                                m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.onDrive.straighToTheFielder
                                    [randomNumber]);
                            }

                            break;
                        case ShotType.Four:
                            if (m_ShotCommentary.onDrive.four.Length > 0)
                            {
                                randomNumber = Random.Range(0, m_ShotCommentary.onDrive.four.Length);
                                m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.onDrive.four
                                    [randomNumber]);
                            }

                            break;
                        case ShotType.Six:
                            if (m_ShotCommentary.onDrive.six.Length > 0)
                            {
                                randomNumber = Random.Range(0, m_ShotCommentary.onDrive.six.Length);
                                m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.onDrive.six
                                    [randomNumber]);
                            }

                            break;
                    }

                    break;

                // Pull branch, reading pull.
                case BatsmanShot.Pull:
                    switch (shotType)
                    {
                        case ShotType.StraighToTheFielder:
                            if (m_ShotCommentary.pull.straighToTheFielder.Length > 0)
                            {
                                randomNumber = Random.Range(0, m_ShotCommentary.pull.straighToTheFielder.Length);
                                m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.pull.straighToTheFielder
                                    [randomNumber]);
                            }

                            break;
                        case ShotType.Four:
                            if (m_ShotCommentary.pull.four.Length > 0)
                            {
                                randomNumber = Random.Range(0, m_ShotCommentary.pull.four.Length);
                                m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.pull.four
                                    [randomNumber]);
                            }

                            break;
                        case ShotType.Six:
                            if (m_ShotCommentary.pull.six.Length > 0)
                            {
                                randomNumber = Random.Range(0, m_ShotCommentary.pull.six.Length);
                                m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.pull.six
                                    [randomNumber]);
                            }

                            break;
                    }

                    break;

                // Hook branch, reading hook; a shot value outside the eight cases matches no
                // branch and plays nothing.
                case BatsmanShot.Hook:
                    switch (shotType)
                    {
                        case ShotType.StraighToTheFielder:
                            if (m_ShotCommentary.hook.straighToTheFielder.Length > 0)
                            {
                                randomNumber = Random.Range(0, m_ShotCommentary.hook.straighToTheFielder.Length);
                                m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.hook.straighToTheFielder
                                    [randomNumber]);
                            }

                            break;
                        case ShotType.Four:
                            if (m_ShotCommentary.hook.four.Length > 0)
                            {
                                randomNumber = Random.Range(0, m_ShotCommentary.hook.four.Length);
                                m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.hook.four
                                    [randomNumber]);
                            }

                            break;
                        case ShotType.Six:
                            if (m_ShotCommentary.hook.six.Length > 0)
                            {
                                randomNumber = Random.Range(0, m_ShotCommentary.hook.six.Length);
                                m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.hook.six
                                    [randomNumber]);
                            }

                            break;
                    }

                    break;
            }
        }
    }


    /// <summary>
    /// No random pick: it always plays the single m_BallInAir clip, skipped when unassigned or when
    /// commentary is playing.
    /// </summary>
    public void PlayBallInAirAudio()
    {
        if (!m_CommentaryAudioSource.isPlaying && m_BallInAir != null)
        {
            m_CommentaryAudioSource.PlayOneShot(m_BallInAir);
        }
    }

    /// <summary>
    /// Same gating and random pick as the shot commentary, applied to the dismissal pools.
    /// </summary>
    public void PlayCommentary(OutType outType)
    {
        if (!m_CommentaryAudioSource.isPlaying)
        {
            int randomNumber = 0;
            switch (outType)
            {
                case OutType.Catch:
                    if (m_OutAudio.catchAudio.Length > 0)
                    {
                        randomNumber = Random.Range(0, m_OutAudio.catchAudio.Length);
                        m_CommentaryAudioSource.PlayOneShot(m_OutAudio.catchAudio[randomNumber]);
                    }

                    break;

                case OutType.Bowled:
                    if (m_OutAudio.bowledAudio.Length > 0)
                    {
                        randomNumber = Random.Range(0, m_OutAudio.bowledAudio.Length);
                        m_CommentaryAudioSource.PlayOneShot(m_OutAudio.bowledAudio[randomNumber]);
                    }

                    break;
            }
        }
    }

    /// <summary>
    /// Example: with two miss clips, Random.Range(0, 2) yields 0 or 1.
    /// </summary>
    public void PlayBallMissAudio()
    {
        if (!m_CommentaryAudioSource.isPlaying && m_BallMissed.Length > 0)
        {
            int randomNumber = Random.Range(0, m_BallMissed.Length);
            m_CommentaryAudioSource.PlayOneShot(m_BallMissed[randomNumber]);
        }
    }

    /// <summary>
    /// Win and loss lines follow the same silent-source rule, so one is dropped if a shot or out
    /// call is still playing when the match ends.
    /// </summary>
    public void PlayLoseAudio()
    {
        if (!m_CommentaryAudioSource.isPlaying && m_LoseAudio.Length > 0)
        {
            int randomNumber = Random.Range(0, m_LoseAudio.Length);
            m_CommentaryAudioSource.PlayOneShot(m_LoseAudio[randomNumber]);
        }
    }

    public void PlayWinAudio()
    {
        if (!m_CommentaryAudioSource.isPlaying && m_WinAudio.Length > 0)
        {
            int randomNumber = Random.Range(0, m_WinAudio.Length);
            m_CommentaryAudioSource.PlayOneShot(m_WinAudio[randomNumber]);
        }
    }

    /// <summary>
    /// Uses Play rather than PlayOneShot, so it starts the source's own clip and is skipped while
    /// that clip is still playing.
    /// </summary>
    public void PlayCrowdCheerAudio()
    {
        if (!m_CrowdCheerAudioSource.isPlaying)
        {
            m_CrowdCheerAudioSource.Play();
        }
    }
}
