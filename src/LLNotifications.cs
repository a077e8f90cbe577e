using System;

/// <summary>
/// Every member has an explicit number, so a new entry must use an unused number; the comment on
/// each member gives the parameter type, if any.
/// </summary>
[Serializable]
public enum LLNotifications
{
//notification name			//notification param		//notification description
//-----------------------	---------------------------	--------------
	MAIN_MENU_TUTORIAL = 6,//bool - indicates whether the player began the game using the new player tutorial.
    /// <summary>
    /// Parameter is a string naming the social gaming service.
    /// </summary>
    MAIN_MENU_SOCIAL_GAMING = 7,//string "OpenFeint", "GameCenter", "Facebook"

//App registered notifications
    LAUNCH_GAME_APP = 16,//string - apppid - to be launched
    HOME_BUTTON = 17, //signals a user has clicked on the home button
    BACK_BUTTON = 18, // signals a use has clicked the back button

//song results registered
    SONG_RESULTS_RETRY_SONG = 41,

//store notifications
	SHOW_PACK_DETAILS = 51, //param - SongPack - from views shows details on a pack being viewed...typically includes details presenters for songs in the pack.
	/// <summary>
	/// Parameter is the url string to open.
	/// </summary>
	OPEN_BROWSER = 100, //param - string - url - from any of the store views for buy related functions.
	SONG_UPDATED = 106, //song is in the backend but needss updating to download
	SONG_THUMBNAIL_LOADED = 110, //song updated

    /// <summary>
    /// Listeners should read pack and song ownership only after this fires, because it marks
    /// ownership as up to date.
    /// </summary>
    PACK_OWNERSHIP_UPDATE = 111, //sent by pack and song store models when store is loaded and pack and song ownerships are now up-to-date

//gold notes
	OPEN_WHAT_ARE_GOLD_NOTES_POPUP = 130, //Opens the "What are gold notes?" popup

//Difficulty Selection
	DIFFICULTY_LOCKED_POPUP_OPEN = 133, //Open the popup to confirm the unlocking of the "Locked" difficulty level
	/// <summary>
	/// Follows DIFFICULTY_LOCKED_POPUP_OPEN once the user accepts.
	/// </summary>
	DIFFICULTY_LOCKED_POPUP_CONFIRMED = 134, //User confirms that they would like to open the "Locked" difficulty level

    PAUSE_GAME = 135,
    RESUME_GAME = 136,
    RESTART_GAME = 137,
    EXIT_GAME = 138,

    SHOW_STORE_LIBRARY = 140,
    MODAL_ALERT_OPEN = 144, //param - data object containing the button types and params to show. Typically results from some operation that needs input from the user before proceeding.
    MODAL_ALERT_CLOSE = 145, //param - data object containing the button type and params that were show on open.

    INTRO_COMPLETE = 146,
    SPLASH_VIDEO_COMPLETE = 147, // signals that the splash screen video is complete and we can proceed to the game.

    LEADER_BOARD_SET_REGION = 163, // used when the user changes regions on the leader board.

    CURRENT_LOCATION_UPDATED = 182, // current location model updated
    SONG_SAMPLE_PLAY_STATE = 252,// the play state for the song samples has been updated

    /// <summary>
    /// Pause raised by player inactivity, kept apart from PAUSE_GAME.
    /// </summary>
    PAUSE_GAME_PLAYER_INACTIVE = 280,

    DEVICE_BUTTON_BACK_DOWN = 300,
    DEVICE_BUTTON_MENU_DOWN = 301,

    GOLD_NOTE_PURCHASE_CONFIRMATION_REQUESTED = 310, //to be distributed after item selected in GoldNotePackStore screen. Rquest that the user confirm the purchase of the selected item.
    /// <summary>
    /// Sending this starts the server request; the answer comes back as
    /// GOLD_NOTE_REQUEST_PURCHASE_RESPONSE.
    /// </summary>
    GOLD_NOTE_PURCHASE_CONFIRMATION_CONFIRMED = 311, //to be distributed after user confirms the purchase. The confirmation request will be sent to the server and GOLD_NOTE_REQUEST_PURCHASE_RESPONSE will be distributed back to this system.
    GOLD_NOTE_REQUEST_PURCHASE_RESPONSE = 312, // The response to the GOLD_NOTE_PURCHASE_CONFIRMATION_CONFIRMED which is sent by our server.
    GOLD_NOTE_PURCHASE_CANCELLED = 313,

    /// <summary>
    /// Start and stop bracket a gold note balance update, for example to show a busy state.
    /// </summary>
    GOLD_NOTES_UPDATING_START = 320,
    GOLD_NOTES_UPDATING_STOP = 321,

    TRANSFER_ACCOUNT_EXPORT_ERROR = 322,
	TRANSFER_ACCOUNT_EXPORT_SUCCESS = 323,
	TRANSFER_ACCOUNT_IMPORT_ERROR = 324,
	TRANSFER_ACCOUNT_IMPORT_SUCCESS = 325,

    BANNER_AD_LOADED = 326,
    
	/// <summary>
	/// Reply to an inactivity check meaning the player is still there.
	/// </summary>
	RESUME_GAME_STILL_HERE = 327, // response by MultiplayerRow's indicating the Player is still on the app screen

    IN_GAME_PAUSE_HIDE_BUTTON = 328,
    
    //ll2
    LL2_EXIT_GAME = 340, // sent to end the current game and return to the home screen

    ITEM_STORE_INTERNET_FAIL_NOTIFICATION = 350,

    PURCHASE_CREDIT_BOOST = 360,
    PURCHASE_CREDIT_BOOST_SUCCESS = 361,
    PURCHASE_CREDIT_BOOST_FAILED = 362
}
