using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class LyricGameModel : MonoBehaviour, IModel
{
    /// <summary>
    /// The max read ahead seconds.
    /// </summary>
    public float maxReadAheadSeconds;

    /// <summary>
    /// The max read ahead screens.
    /// </summary>
    public int maxReadAheadScreens;
    
    /// <summary>
    /// The cue card prefab.
    /// </summary>
    public CueCard cueCardPrefab;

    /// <summary>
    /// If true, on easy difficulty level, screens will only be filled in order.
    /// </summary>
    public bool fillScreensInOrderOnEasy;

    /// <summary>
    /// If true, on medium difficulty level, screens will only be filled in order.
    /// </summary>
    public bool fillScreensInOrderOnMedium;

    /// <summary>
    /// If true, on hard difficulty level, screens will only be filled in order.
    /// </summary>
    public bool fillScreensInOrderOnHard;

    /// <summary>
    /// If true, on expert difficulty level, screens will only be filled in order.
    /// </summary>
    public bool fillScreensInOrderOnExpert;

    /// <summary>
    /// The game model.
    /// </summary>
    private GameModel _gameModel;

    /// <summary>
    /// The screen start times.
    /// </summary>
    private Dictionary<int, int> screenStartTimes;

    /// <summary>
    /// The active cue cards.
    /// </summary>
    private List<CueCard> activeCueCards = new List<CueCard>();

    /// <summary>
    /// The current screen.
    /// </summary>
    private int currentScreen;

    /// <summary>
    /// The lyrics by screen.
    /// </summary>
    private Dictionary<int, List<ILyric>> lyricsByScreen;

    /// <summary>
    /// Gets the game model.
    /// </summary>
    /// <value>
    /// The game model.
    /// </value>
    private GameModel GameModel
    {
        get
        {
            // The game model is looked up lazily on first use and cached after that.
            return (this._gameModel != null) ? this._gameModel : this._gameModel = ServiceManager.GetService<GameModelService>().GameModel;
        }
    }

    /// <summary>
    /// Gets the song model.
    /// </summary>
    /// <value>
    /// The song model.
    /// </value>
    private LL2SongModel SongModel
    {
        get
        {
            return this.GameModel.SongModel;
        }
    }

    /// <summary>
    /// Gets the difficulty level config.
    /// </summary>
    /// <value>
    /// The difficulty level config.
    /// </value>
    private DifficultyLevelConfig DifficultyLevelConfig
    {
        get
        {
            return this.GameModel.DifficultyLevel;
        }
    }

    /// <summary>
    /// Gets the song lyrics.
    /// </summary>
    /// <value>
    /// The song lyrics.
    /// </value>
    private ILyric[] SongLyrics
    {
        get
        {
            return this.GameModel.SongModel.Song.Lyrics;
        }
    }

    /// <summary>
    /// Gets the next screen.
    /// </summary>
    /// <value>
    /// The next screen.
    /// </value>
    private int NextScreen
    {
        get
        {
            return this.currentScreen + 1;
        }
    }

    /// <summary>
    /// Gets a value indicating whether screens are filled in order.
    /// </summary>
    /// <value>
    /// <c>true</c> if fill screens in order; otherwise, <c>false</c>.
    /// </value>
    private bool FillScreensInOrder
    {
        get
        {
            // switch on the difficulty level settings
            switch (this.DifficultyLevelConfig.level)
            {
                case DifficultyLevel.Easy:
                return this.fillScreensInOrderOnEasy;

                case DifficultyLevel.Medium:
                return this.fillScreensInOrderOnMedium;

                case DifficultyLevel.Hard:
                return this.fillScreensInOrderOnHard;

                case DifficultyLevel.Expert:
                return this.fillScreensInOrderOnExpert;

                default:
                // Any level without its own flag falls back to in-order filling.
                return true;
            }
        }
    }

    /// <summary>
    /// Gets the max read ahead time id MS.
    /// </summary>
    /// <value>
    /// The max read ahead time.
    /// </value>
    private int MaxReadAheadTime
    {
        get
        {
            // Seconds become milliseconds to match PlayerTime. For example, 2.5 s gives 2500.
            return Mathf.RoundToInt(this.maxReadAheadSeconds * 1000);
        }
    }

    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
        // nuke our active cards array
        this.activeCueCards.Clear();
        // build a dictionary of lyrics by screen index
        this.lyricsByScreen = new Dictionary<int, List<ILyric>>(new IntEqualityComparer());
        // SongLyrics is read in Awake, so the song model must already hold the song before this
        // component wakes.
        foreach (ILyric lyric in this.SongLyrics)
        {
            // if we need to make a place in the dict, create an empty array
            if (!this.lyricsByScreen.ContainsKey(lyric.Screen))
            {
                this.lyricsByScreen.Add(lyric.Screen, new List<ILyric>());
            }

            // add our lyric to the dict
            this.lyricsByScreen[lyric.Screen].Add(lyric);
        }

        // build our screen start time dictionary
        this.screenStartTimes = new Dictionary<int, int>(new IntEqualityComparer());
        foreach (ILyric lyric in this.SongLyrics)
        {
            // check if we've already cached a start time for this screen
            if (!this.screenStartTimes.ContainsKey(lyric.Screen) ||
                this.screenStartTimes[lyric.Screen] > lyric.StartTime)
            {
                // add the lyric by screen
                this.screenStartTimes[lyric.Screen] = lyric.StartTime;
            }
        }
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    private void Update()
    {
        // check if we have a start time cached for the next screen, and if
        // the current time has elapsed that entry
        if (this.screenStartTimes.ContainsKey(this.NextScreen) &&
            this.SongModel.PlayerTime >= this.screenStartTimes[this.NextScreen])
        {
            // make the next screen the current
            this.currentScreen++;
        }

        // hit the cards
		this.FillScreen(false);
	}

    /// <summary>
    /// Called when [disable].
    /// </summary>
    private void OnDisable()
    {
    }

    /// <summary>
    /// Called when [cue card cleared].
    /// </summary>
    /// <param name="card">The card.</param>
    public void OnCueCardCleared(CueCard card)
    {
        // mark the lyric and the part as both active and cleared
        card.Lyric.Cleared = true;
        
        // A card with no active parts is marked cleared but not scored.
        if (card.ActivePartsCount > 0)
        {
            // Scoring happens before the card is retired, because RetireToPool sets Lyric to null
            // and empties the parts.
            this.GameModel.ScoreModel.ScoreLyricHit(card);
        }

        // don't let anyone enumerate our cards while we're changing the array
        lock (this.activeCueCards)
        {
            // remove the card from the active cards array
            this.activeCueCards.Remove(card);
        }
        
        // return the card to the pool
        card.RetireToPool();
    }

    /// <summary>
    /// Pauses this instance.
    /// </summary>
    public void Pause()
    {
        if (this.activeCueCards != null)
        {
            foreach (CueCard card in this.activeCueCards)
            {
                card.Pause();
            }
        }
    }

    /// <summary>
    /// Resumes this instance.
    /// </summary>
    public void Resume()
    {
        if (this.activeCueCards != null)
        {
            foreach (CueCard card in this.activeCueCards)
            {
                card.Resume();
            }
        }
    }

    /// <summary>
    /// Clears the screen.
    /// </summary>
    private void ClearScreen()
    {
        // lock the enumeration
        lock (this.activeCueCards)
        {
            foreach (CueCard card in this.activeCueCards)
            {
                // retire the card to the pool
                card.RetireToPool();
            }

            // clear the active cards
            this.activeCueCards.Clear();
        }
    }

    /// <summary>
    /// Fills the screen. If true is passed in, screen will be cleared.
    /// </summary>
    /// <param name="clear">If set to <c>true</c> clear.</param>
    private void FillScreen(bool clear)
    {
        // clear the screen if necessary
        if (clear)
        {
            this.ClearScreen();
        }

        // iterate over all the screens we want to display
        for (int screen = this.currentScreen; screen <= this.currentScreen + this.maxReadAheadScreens; screen++)
        {
            // make sure we pass add a screen that's got a start time
            // that's later than the player's position + the max read
            // ahead time
            if (this.screenStartTimes.ContainsKey(screen) &&
                this.screenStartTimes[screen] <
                this.SongModel.PlayerTime + this.MaxReadAheadTime)
            {
                // add the lyrics
                this.AddLyrics(this.lyricsByScreen[screen]);
            }
        }
    }

    /// <summary>
    /// Adds the lyrics.
    /// </summary>
    /// <param name="lyrics">The lyrics.</param>
    private void AddLyrics(IEnumerable<ILyric> lyrics)
    {
        // iterate all the screen's lyrics
        foreach (ILyric lyric in lyrics)
        {
            // we need to make sure the lyric isn't cleared,
            // not already active, and that it ends before the current
            // position
            if (!lyric.Cleared && 
                !this.IsLyricActive(lyric) &&
                lyric.EndTime > this.SongModel.PlayerTime &&
                this.CanFit(lyric))
            {
                // check if the setting for fill screens in order is
                // true, the screen above is full, or the lyric is in the 
                // current screen
                if (!this.FillScreensInOrder || this.ScreenFilledToLyric(lyric))
                {
                    // lock the enumeration of the cards
                    lock (this.activeCueCards)
                    {
                        // add the cue card
                        this.activeCueCards.Add(this.CreateCueCard(lyric));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Determines whether this instance can fit the specified lyric.
    /// </summary>
    /// <returns>
    /// <c>true</c> if this instance can fit the specified lyric; otherwise, <c>false</c>.
    /// </returns>
    /// <param name="lyric">The lyric.</param>
    private bool CanFit(ILyric lyric)
    {
        // iterate all the screens between the current one and the lyric's screen
        for (int screen = this.currentScreen; screen < lyric.Screen; screen++)
        {
            // make sure we've added lyrics for this screen
            if (!this.lyricsByScreen.ContainsKey(screen)) break;

            // iterate all the lyrics in the screen
            foreach (ILyric screenLyric in this.lyricsByScreen[screen])
            {
                // check if the foreign lyric overlaps with our lyric and isn't cleared
                if (!screenLyric.Cleared && LyricsOverlap(screenLyric, lyric))
                {
                    // An earlier screen's lyric is still occupying a tile this lyric needs.
                    return false;
                }
            }
        }

        // we didn't fail to find any lyrics that we'd overlap
        return true;
    }

    /// <summary>
    /// Screens the filled to lyric.
    /// </summary>
    /// <param name="lyric">The lyric.</param>
    /// <returns></returns>
    private bool ScreenFilledToLyric(ILyric lyric)
    {
        // screen 0 can always be added
        if (lyric.Screen == 0) return true;

        // iterate the screen's cue cards
        foreach (ILyric checkedLyric in this.lyricsByScreen[lyric.Screen])
        {
            // bail once we've found ourselves
            if (checkedLyric == lyric) break;

            // if our lyric isn't active nor complete, the screen isn't filled
            if (CueCardForLyric(checkedLyric) == null && !checkedLyric.Cleared)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Cues the card for lyric.
    /// </summary>
    /// <returns>
    /// The card for lyric.
    /// </returns>
    /// <param name='lyric'>
    /// Lyric.
    /// </param>
    private CueCard CueCardForLyric(ILyric lyric)
    {
        lock (this.activeCueCards)
        {
            foreach (CueCard card in this.activeCueCards)
            {
                // The search is linear over the active cards and runs for each candidate lyric on
                // every frame.
                if (card.Lyric == lyric)
                    return card;
            }
        }

        return null;
    }

    /// <summary>
    /// Determines whether the specified lyric is active.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the specified lyric is active; otherwise, <c>false</c>.
    /// </returns>
    /// <param name="lyric">The lyric.</param>
    private bool IsLyricActive(ILyric lyric)
    {
        return this.CueCardForLyric(lyric) != null;
    }

    /// <summary>
    /// Creates a cue card for a lyric.
    /// </summary>
    /// <returns>The cue card.</returns>
    /// <param name="lyric">The lyric.</param>
    private CueCard CreateCueCard(ILyric lyric)
    {
        // create a new cue card, and position it as a child of
        // ourselves
        CueCard card = CueCard.GetAvailableCard(this.cueCardPrefab);
        card.transform.parent = transform;
        // Copied before Init so that the parts built in Init pick up the halo setting.
        card.m_DrawHalo = this.DifficultyLevelConfig.HintHalos;

        // initialize the card and subscribe to its cleared event
        card.Init(lyric, this.SongModel);
        // Assignment rather than +=, so a pooled card drops any handler it had from earlier use.
        card.CueCardClearedEvent = new CueCard.CueCardClearedDelegate(OnCueCardCleared);
        return card;
    }

    /// <summary>
    /// Checks whether two lyrics share any map tiles.
    /// </summary>
    /// <returns><c>true</c>, if the lyrics overlap, <c>false</c> otherwise.</returns>
    /// <param name="a">The first lyric.</param>
    /// <param name="b">The second lyric.</param>
    private static bool LyricsOverlap(ILyric a, ILyric b)
    {
        // make a copy of a's map tiles we can manipulate
        List<int> aMapTiles = new List<int>(a.MapTiles);

        // check if we contain any of the other's map tiles
        foreach (int mapTile in b.MapTiles)
        {
            if (aMapTiles.Contains(mapTile))
                return true;
        }

        return false;
    }
}
