/*
 * Three engine effects are checked, each run frame by frame on a freshly reset player loop: a
 * multiplier sprite that fades and destroys itself, a screen wipe that drives a glow and then
 * switches it off, and a splash screen that changes logos and loads the next scene.
 */
using UnityEngine;
using Xunit;
using static SceneKit;

public class EngineTests
{
	[Fact]
	public void MultiplierEffectFadesFromItsStartThenDestroysItsObject()
	{
		PlayerLoop.Reset();
		GameObject go = new GameObject("x4");
		go.AddComponent<MeshRenderer>().material.mainTextureScale = new Vector2(0.5f, 0.25f);
		go.AddComponent<SpriteMap>();
		NewMultiplierEffect effect = go.AddComponent<NewMultiplierEffect>();
		effect.duration = 1f;
		effect.Value = MultiplierValue.X4;
		// Setting the value moves the texture offset at once, before any frame runs.
		Assert.Equal(0.25f, go.GetComponent<MeshRenderer>().material.mainTextureOffset.y);

		Frames(16);
		// Sixteen frames are about half of the one-second duration, so the alpha is near half.
		Assert.InRange(go.GetComponent<MeshRenderer>().material.color.a, 0.45f, 0.55f);
		Frames(16);
		// Unity's equality operator treats a destroyed object as null.
		Assert.True(go == null);
		Assert.True(effect == null);
	}

	[Fact]
	public void WipeGlowsThroughItsCoroutineAndSwitchesTheGlowOffAfterward()
	{
		PlayerLoop.Reset();
		GlowEffect glow = new GameObject("camera").AddComponent<GlowEffect>();
		// The glow starts switched off, so the assertion below shows that the wipe switched it on.
		glow.enabled = false;
		WipeScreenEffect wipe = glow.gameObject.AddComponent<WipeScreenEffect>();
		wipe.m_glowEffect = glow;

		wipe.WipeScreen(1f);
		Assert.True(glow.enabled);
		Frames(15);
		Assert.InRange(glow.glowIntensity, 2.8f, 3f);
		Frames(17);
		Assert.False(glow.enabled);
	}

	[Fact]
	public void SplashShowsEachLogoForItsTimeThenLoadsTheNextSceneWithoutItself()
	{
		PlayerLoop.Reset();
		object loaded = null;
		// The scene request is recorded rather than carried out.
		PlayerLoop.LevelLoader = level => loaded = level;
		GameObject kept = new GameObject("services");
		// This object shows that the scene load spares objects kept across loads.
		UnityEngine.Object.DontDestroyOnLoad(kept);
		GameObject go = new GameObject("splash");
		go.AddComponent<Camera>();
		// The object stays inactive while its fields are set, so the splash wakes with them in
		// place.
		go.active = false;
		LL2SplashScreenManager splash = go.AddComponent<LL2SplashScreenManager>();
		splash.logoTextures = new Texture[] { new Texture2D(4, 4), new Texture2D(4, 4) };
		splash.backgroundColors = new[] { Color.red, Color.blue };
		splash.logoDisplayTime = 1f;
		splash.nextSceneName = "MainMenu";
		go.active = true;
		Assert.Equal(Color.red, go.GetComponent<Camera>().backgroundColor);

		Frames(35);
		Assert.Equal(Color.blue, go.GetComponent<Camera>().backgroundColor);
		Assert.Null(loaded);
		Frames(35);
		Assert.Equal("MainMenu", loaded);
		Assert.True(go == null);
		Assert.False(kept == null);
	}
}
