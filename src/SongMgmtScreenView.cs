/*
 * Loading-screen view with a top logo and back and home buttons.
 */
using UnityEngine;

public interface SongMgmtScreenView: HasLoadingScreenView {
    PackedSprite TopLogo {get;}
    UIButton BackButton { get;}
    UIButton HomeButton { get;}
}
