/// <summary>
/// Holds one difficulty level's number, high score, star count and unlock flag, and turns level
/// numbers into localized display names.
/// </summary>
public class DifficultyLevelModel : Model {
    /// <summary>
    /// Localization keys for levels 0 through 4, passed to LStr.Get.
    /// </summary>
    private const string LS_NAME_BEGINNER = "GDBegginer";
    private const string LS_NAME_EASY = "GDEasy";
    private const string LS_NAME_MEDIUM = "GDMedium";
    private const string LS_NAME_HARD = "GDHard";
    private const string LS_NAME_EXPERT = "GDExpert";

    private int m_difficultyLevel;
    private int m_highScore;
    private bool m_unlocked;
    private int m_stars;

    public DifficultyLevelModel() {}

    public DifficultyLevelModel(int difficultyLevel, bool unlocked, int highScore, int stars) {
        m_difficultyLevel = difficultyLevel;
        m_unlocked = unlocked;
        m_highScore = highScore;
        m_stars = stars;
    }

	public int DifficultyLevel {
		get {
			return m_difficultyLevel;
		}

		set {
			m_difficultyLevel = value;
		}
	}

    public int Stars
    {
        get
        {
            return m_stars;
        }
        set
        {
            m_stars = value;
        }
    }

    public string LevelDisplayName { get { return DisplayNameForDifficulty(m_difficultyLevel); } }

    /// <summary>
    /// Name of the level below this one. For level 0 this is level -1, which falls to the default
    /// text "Level -1".
    /// </summary>
    public string PrevLevelDisplayName { get { return DisplayNameForDifficulty(m_difficultyLevel-1); } }
	
    public int HighScore {
		get {
            return m_highScore;
		}

		set {
            m_highScore = value;
		}
	}

    public bool Unlocked {
        get {
            // Reports unlocked when either the stored flag or the song library's unlock-all
            // setting is true; the setter changes only the stored flag.
            return m_unlocked || ServiceLocator.Get.GetService<SongLibraryModel>().UnlockAllDifficultyLevels;
        }
        set {
            m_unlocked = value;
        }
    }

    private static string DisplayNameForDifficulty(int difficulty) {
        switch(difficulty) {
            case 0: return LStr.Get(LS_NAME_BEGINNER);
            case 1: return LStr.Get(LS_NAME_EASY);
            case 2: return LStr.Get(LS_NAME_MEDIUM);
            case 3: return LStr.Get(LS_NAME_HARD);
            case 4: return LStr.Get(LS_NAME_EXPERT);
            // Numbers outside 0 to 4 are not localized, so difficulty 7 gives "Level 7".
            default: return "Level " + difficulty;
        }
    }
}
