using System;
using System.Collections.Generic;
using UnityEngine;

public class CueCard : MonoBehaviour
{
    public delegate void CueCardClearedDelegate(CueCard cueCard);

    /// <summary>
    /// The pool is static and shared by every card prefab. A card taken from it may come from a
    /// different prefab than the one passed in.
    /// </summary>
    private static List<CueCard> availableCardPool = new List<CueCard>();

    public CueCardPart cardPartPrefab;

    public CardJustification justification;

    /// <summary>
    /// Post duration expiration wait MS. The amount of extra time to wait after the card
    /// expires to flush it out as a fail.
    /// </summary>
    public float postDurationExpirationWaitMS;

    /// <summary>
    /// The completed animation prefab.
    /// </summary>
    public FlashEffect completedEffectPrefab;

    /// <summary>
    /// The completed animation offset from card center
    /// </summary>
    public Vector3 completedEffectOffset;

    /// <summary>
    /// The auto-complete post swipe parts.
    /// </summary>
    public bool autocompletePostSwipeParts;

    /// <summary>
    /// The waiting pool position.
    /// </summary>
    public Vector3 waitingPoolPosition;

    /// <summary>
    /// The game model.
    /// </summary>
    private GameModel _gameModel;

    /// <summary>
    /// The song model.
    /// </summary>
    private LL2SongModel songModel;

    /// <summary>
    /// The parts.
    /// </summary>
    private List<CueCardPart> parts;

    public bool m_DrawHalo = true;

    /// <summary>
    /// Gets the cue card cleared event.
    /// </summary>
    /// <value>
    /// The cue card cleared event.
    /// </value>
    public CueCardClearedDelegate CueCardClearedEvent
    {
        get;
        set;
    }

    /// <summary>
    /// Gets the lyric.
    /// </summary>
    /// <value>
    /// The lyric.
    /// </value>
    public ILyric Lyric
    {
        get;
        private set;
    }

    /// <summary>
    /// Gets the accuracy.
    /// </summary>
    /// <value>
    /// The accuracy.
    /// </value>
    public float Accuracy
    {
        get;
        private set;
    }

    /// <summary>
    /// Gets the active parts count.
    /// </summary>
    /// <value>
    /// The active parts count.
    /// </value>
    public int ActivePartsCount
    {
        get;
        private set;
    }

    /// <summary>
    /// Gets the width of the card parts.
    /// </summary>
    /// <value>
    /// The width of the card parts.
    /// </value>
    protected float CardPartsWidth
    {
        get
        {
            // max width is the width of all the parts
            float width = 0;

            foreach (CueCardPart part in this.parts)
            {
                width += part.Width;
            }

            return width;
        }
    }

    /// <summary>
    /// The center of the cue card
    /// </summary>
    /// <value>The center.</value>
    protected Vector3 Center
    {
        get
        {
            if (this.parts == null || parts.Count < 1)
                return this.transform.localPosition;

            // the card is centered directly in between the first and last cardparts
            float centerDelta =  this.parts[0].transform.localPosition.x - this.parts[parts.Count - 1].transform.localPosition.x;
            return this.parts[0].transform.localPosition + Vector3.left * (centerDelta / 2.0f);
        }
    }

    /// <summary>
    /// Gets a value indicating whether this <see cref="Minelix.MinelixGame.CueCards.CueCard"/> is fully completed
    /// </summary>
    /// <value><c>true</c> if completed; otherwise, <c>false</c>.</value>
    private bool Completed
    {
        get
        {
            foreach (CueCardPart part in this.parts)
            {
                // Every part must be done, active or not. An empty part list counts as completed.
                if (!part.Completed) return false;
            }

            return true;
        }
    }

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
            return (this._gameModel != null) ? this._gameModel : this._gameModel = ServiceManager.GetService<GameModelService>().GameModel;
        }
    }

    /// <summary>
    /// Inits the card
    /// </summary>
    /// <param name="lyric">Lyric.</param>
    /// <param name="songModel">Song model.</param>
    public virtual void Init(ILyric lyric, LL2SongModel songModel)
    {
        // Accuracy is reset here because pooled cards keep the value from their previous use.
        this.Accuracy = 0;
        // store a ref to the song model
        this.songModel = songModel;

        // store the lyric
        this.Lyric = lyric;
        
        // position this card at the lyric card position
        transform.localPosition = this.Lyric.Position;

        // create our card parts
        this.AddCardParts();
    }

    /// <summary>
    /// Returns the cue card to the available pool
    /// </summary>
    public void RetireToPool()
    {
        // retire all of our card parts
        foreach (CueCardPart part in this.parts)
        {
            // Unsubscribing before the parts go back to their pool stops a reused part from
            // calling back into this card.
            part.CompletedEvent -= new CueCardPart.CompletedDelegate(this.OnPartCompleted);
            part.ClearedAnimationCompleteEvent -= new CueCardPart.ClearedAnimationCompleteDelegate(OnClearedAnimationComplete);
            part.RetireToPool();
        }

        // clear our parts
        this.parts.Clear();

        // The card is detached from its parent and parked at waitingPoolPosition before it is
        // deactivated.
        this.transform.parent = null;
        this.transform.localPosition = this.waitingPoolPosition;

        // deactivate all the parts
        this.gameObject.SetActiveRecursively(false);

        // Lyric is nulled so that CueCardForLyric cannot match this pooled card, and Update's
        // guard skips it.
        this.Lyric = null;

        // add ourselves to the available card pool
        lock (availableCardPool)
        {
            availableCardPool.Add(this);
        }
    }

    /// <summary>
    /// Pauses all cue cards
    /// </summary>
    public void Pause()
    {
        if (this.parts != null)
        {
            // pause all the parts
            foreach (CueCardPart part in this.parts)
            {
                part.Paused = true;
            }
        }
    }

    /// <summary>
    /// Resumes all cue cards
    /// </summary>
    public void Resume()
    {
        if (this.parts != null)
        {
            // resume all the parts
            foreach (CueCardPart part in this.parts)
            {
                part.Paused = false;
            }
        }
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    private void Update()
    {
        // sanity check
        if (this.songModel == null || this.Lyric == null || this.parts == null)
            return;

        // check if the part has expired without being completed
        if (!this.Completed && this.songModel.PlayerTime - this.Lyric.EndTime > this.postDurationExpirationWaitMS)
        {
            // fail all the parts
            foreach (CueCardPart part in this.parts)
            {
                part.State = CardPartState.Fail;
            }

            // we're failed, so record a special accuracy value to check for
            // only occurs in songs w/o pauses
            this.Accuracy = -1;
        }
    }

    /// <summary>
    /// Raised when a part completes
    /// </summary>
    /// <param name="completedPart">Completed part</param>
    private void OnPartCompleted(CueCardPart completedPart)
    {
        // reposition ourselves to account for text changes
        this.PositionCardParts();

        // mark the next part as completed as well, if there is one, and it's a swipe
        if (completedPart.Part.Type == PartType.Swipe && this.autocompletePostSwipeParts)
        {
            // find the next part, if there is one
            int nextPartIndex = this.parts.IndexOf(completedPart) + 1;
            if (nextPartIndex < this.parts.Count && this.parts[nextPartIndex].Part.Active)
            {
                this.parts[nextPartIndex].Complete();
            }
        }

        // if we're completed, fire off the cleared event
        bool isComplete = true;
        foreach (CueCardPart part in this.parts)
        {
            isComplete &= part.Completed;
        }

        // handle completion
        if (isComplete)
        {
            // calculate our accuracy
            float hitAccuracy = 0;
            foreach (CueCardPart part in this.parts)
            {
                // add it to our running accuracy for the hit, and mark as complete
                if (part.Part.Active)
                {
                    hitAccuracy += part.Quality;
                }

                // Every part is set to Complete, but only active parts add to the quality total.
                part.State = CardPartState.Complete;
            }

            if (this.ActivePartsCount > 0)
            {
                // average it out
                this.Accuracy = hitAccuracy / this.ActivePartsCount;
            
                // create and position the FX
                FlashEffect fx = (FlashEffect)GameObject.Instantiate(this.completedEffectPrefab);
                fx.transform.position = this.parts[0].transform.position + this.completedEffectOffset;
			
                // The text key is "HQ" followed by the quality name returned for this accuracy.
                fx.text = LStr.Get("HQ" + this.GameModel.ScoreModel.GetQualityForHit(this.Accuracy).ToString());
            }
        }
    }

    /// <summary>
    /// Raised when a cleared part is done animating
    /// </summary>
    /// <param name="clearedPart">The cleared part</param>
    private void OnClearedAnimationComplete(CueCardPart clearedPart)
    {
        // unsub all from the cleared animation handler
        foreach (CueCardPart part in this.parts)
        {
            // Each handler is removed so that later parts finishing their animation do not fire
            // the cleared event twice.
            part.ClearedAnimationCompleteEvent -= new CueCardPart.ClearedAnimationCompleteDelegate(this.OnClearedAnimationComplete);
        }

        // inform listeners we're completed
        if (this.CueCardClearedEvent != null)
        {
            this.CueCardClearedEvent(this);
        }
    }

    /// <summary>
    /// Adds the parts
    /// </summary>
    private void AddCardParts()
    {
        // we need to create a part for each part in the lyric
        int partCount = this.Lyric.Parts.Length;
        this.ActivePartsCount = 0;
        this.parts = new List<CueCardPart>(partCount);

        CueCardPart previousPart = null;
        for(int i=0;i<partCount;i++)
        {
            // check if it's the last segment
            IPart part = this.Lyric.Parts[i];
            if (part.Active)
                this.ActivePartsCount++;
            
            // A single part gets Single. Otherwise the index picks Left, Right or Middle.
            CardPieceType pieceType = (partCount == 1 ? CardPieceType.Single :
                    i == 0 ? CardPieceType.Left :
                    i == partCount - 1 ? CardPieceType.Right : CardPieceType.Middle);

            // Each part is handed its predecessor, forming a chain in lyric order.
            previousPart = this.AddCardPart(part, pieceType, previousPart, i == partCount - 1);   
        }
        
        // auto size and position the parts
        this.PositionCardParts();
    }

    /// <summary>
    /// Adds the CardPart
    /// </summary>
    /// <returns>The new card part.</returns>
    /// <param name="part">Part to add.</param>
    /// <param name="pieceType">Type of piece.</param>
    /// <param name="previousPart">The preceding card part, if any.</param>
    /// <param name="isLastPart">If set to <c>true</c> is last part.</param>
    private CueCardPart AddCardPart(IPart part, CardPieceType pieceType, CueCardPart previousPart, bool isLastPart)
    {
        CueCardPart newCardPart = CueCardPart.GetAvailableCardPart(this.cardPartPrefab);
        
        // make a new card part
        if (newCardPart == null)
        {
            // The part pool came up empty, so a new part is instantiated.
            newCardPart = (CueCardPart)GameObject.Instantiate(this.cardPartPrefab);
        }

        // set the new card part
        newCardPart.transform.parent = this.transform;

        newCardPart.m_DrawHalo = m_DrawHalo;
        
        // initialize it and subscribe to its State Changed event
        newCardPart.Init(part, pieceType, this.songModel, previousPart, isLastPart);
        newCardPart.CompletedEvent += new CueCardPart.CompletedDelegate(this.OnPartCompleted);
        newCardPart.ClearedAnimationCompleteEvent += new CueCardPart.ClearedAnimationCompleteDelegate(this.OnClearedAnimationComplete);

        // add a ref
        this.parts.Add(newCardPart);
		
		return newCardPart;
    }

    /// <summary>
    /// Positions the card parts
    /// </summary>
    private void PositionCardParts()
    {
        // start at the leftmost position of the card
        Vector3 position = transform.position + Vector3.left * this.CardPartsWidth;
        foreach (CueCardPart part in this.parts)
        {
			part.transform.position = position;
            position += Vector3.right * part.Width;
        }
    }

    /// <summary>
    /// Gets the available card.
    /// </summary>
    /// <returns>The available card.</returns>
    /// <param name="prefab">Prefab.</param>
    public static CueCard GetAvailableCard(CueCard prefab)
    {
        CueCard card = null;

        // see if there's an available card in the pool
        lock (availableCardPool)
        {
            if (CueCard.availableCardPool.Count > 0)
            {
                // pop the card and remove it from the pool
                card = CueCard.availableCardPool[0];
                // Taken from the front of the list. Cards are returned at the end, so reuse
                // follows the order they were retired in.
                CueCard.availableCardPool.RemoveAt(0);

                // if the card is zero, we got some badness, otherwise activate it
                if (card != null)
                {
                    // Null entries, such as cards destroyed while pooled, are dropped, and a fresh
                    // card is instantiated instead.
                    card.gameObject.SetActiveRecursively(true);
                }
            }
        }

        // make a new card if we didn't find one in the pool
        if (card == null)
        {
            card = (CueCard)GameObject.Instantiate(prefab);
        }

        return card;
    }
    
    /// <summary>
    /// Clears out the card pool, destroying all available instances.
    /// </summary>
    public static void FlushCardPool()
    {
        // lock the card pool
        lock (availableCardPool)
        {
            // destroy all the cards in the pool
            foreach (CueCard card in availableCardPool)
            {
                // Destroying the card takes its object with it. Any parts still parented there are
                // destroyed too, even though they sit in their own pool.
                GameObject.Destroy(card.gameObject);
            }

            // clear the pool
            availableCardPool.Clear();
        }
    }
}
