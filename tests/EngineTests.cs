using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class EngineTests
{
	public class Part : MonoBehaviour
	{
		public Transform target;
		public Texture2D shared;
	}

	public class Waiter : MonoBehaviour
	{
		public List<string> log = new List<string>();

		public IEnumerator Outer()
		{
			log.Add("start");
			yield return StartCoroutine(Wait(1f));
			log.Add("after coroutine");
			yield return Wait(1f);
			log.Add("after enumerator");
		}

		IEnumerator Wait(float seconds)
		{
			yield return new WaitForSeconds(seconds);
			log.Add("waited");
		}
	}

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
		Assert.Equal(0.25f, go.GetComponent<MeshRenderer>().material.mainTextureOffset.y);

		PlayerLoop.Run(16);
		Assert.InRange(go.GetComponent<MeshRenderer>().material.color.a, 0.45f, 0.55f);
		PlayerLoop.Run(16);
		Assert.True(go == null);
		Assert.True(effect == null);
	}

	[Fact]
	public void WipeGlowsThroughItsCoroutineAndSwitchesTheGlowOffAfterward()
	{
		PlayerLoop.Reset();
		GlowEffect glow = new GameObject("camera").AddComponent<GlowEffect>();
		glow.enabled = false;
		WipeScreenEffect wipe = glow.gameObject.AddComponent<WipeScreenEffect>();
		wipe.m_glowEffect = glow;

		wipe.WipeScreen(1f);
		Assert.True(glow.enabled);
		PlayerLoop.Run(15);
		Assert.InRange(glow.glowIntensity, 2.8f, 3f);
		PlayerLoop.Run(17);
		Assert.False(glow.enabled);
	}

	[Fact]
	public void SplashShowsEachLogoForItsTimeThenLoadsTheNextSceneWithoutItself()
	{
		PlayerLoop.Reset();
		object loaded = null;
		PlayerLoop.LevelLoader = level => loaded = level;
		GameObject kept = new GameObject("services");
		UnityEngine.Object.DontDestroyOnLoad(kept);
		GameObject go = new GameObject("splash");
		go.AddComponent<Camera>();
		go.active = false;
		LL2SplashScreenManager splash = go.AddComponent<LL2SplashScreenManager>();
		splash.logoTextures = new Texture[] { new Texture2D(4, 4), new Texture2D(4, 4) };
		splash.backgroundColors = new[] { Color.red, Color.blue };
		splash.logoDisplayTime = 1f;
		splash.nextSceneName = "MainMenu";
		go.active = true;
		Assert.Equal(Color.red, go.GetComponent<Camera>().backgroundColor);

		PlayerLoop.Run(35);
		Assert.Equal(Color.blue, go.GetComponent<Camera>().backgroundColor);
		Assert.Null(loaded);
		PlayerLoop.Run(35);
		Assert.Equal("MainMenu", loaded);
		Assert.True(go == null);
		Assert.False(kept == null);
	}

	[Fact]
	public void InstantiateClonesTheTreeWithReferencesIntoTheCloneAndDestroyedObjectsEqualNull()
	{
		PlayerLoop.Reset();
		GameObject root = new GameObject("root");
		GameObject child = new GameObject("child");
		child.transform.parent = root.transform;
		child.transform.localPosition = new Vector3(1, 2, 3);
		child.active = false;
		Part part = root.AddComponent<Part>();
		part.target = child.transform;
		part.shared = new Texture2D(1, 1);
		root.transform.position = new Vector3(10, 0, 0);

		GameObject clone = (GameObject)UnityEngine.Object.Instantiate(root);
		Part copy = clone.GetComponent<Part>();
		Assert.Same(clone.transform.Find("child"), copy.target);
		Assert.Same(part.shared, copy.shared);
		Assert.Equal(new Vector3(11, 2, 3), copy.target.position);
		Assert.Single(clone.GetComponentsInChildren<Transform>());
		Assert.Equal(2, clone.GetComponentsInChildren<Transform>(true).Length);

		UnityEngine.Object.Destroy(clone);
		Assert.True(copy == null);
		Assert.True(copy.Equals(null));
		Assert.True(copy.target == null);
		Assert.False(part.target == null);
	}

	[Fact]
	public void CoroutineWaitsForNestedOnesOnScaledTimeAndStopsWithItsObject()
	{
		PlayerLoop.Reset();
		Time.timeScale = 0.5f;
		Waiter waiter = new GameObject("waiter").AddComponent<Waiter>();
		waiter.StartCoroutine(waiter.Outer());

		PlayerLoop.Run(55);
		Assert.Equal(new[] { "start" }, waiter.log);
		PlayerLoop.Run(10);
		Assert.Equal(new[] { "start", "waited", "after coroutine" }, waiter.log);
		Assert.Equal(2 * Time.time, Time.realtimeSinceStartup, 3);
		waiter.gameObject.active = false;
		waiter.gameObject.active = true;
		PlayerLoop.Run(100);
		Assert.Equal(3, waiter.log.Count);
	}

	[Fact]
	public void PlayerPrefsAreReadBackFromTheirFileAfterAReset()
	{
		string before = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
		string dir = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid());
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
		try
		{
			PlayerLoop.Reset();
			PlayerPrefs.SetInt("SelectedVenue", 3);
			PlayerPrefs.SetString("AvatarConfig", "{}");
			PlayerLoop.Reset();
			Assert.Equal(3, PlayerPrefs.GetInt("SelectedVenue"));
			Assert.Equal("{}", PlayerPrefs.GetString("AvatarConfig"));
			Assert.Equal(-1, PlayerPrefs.GetInt("AvatarConfig", -1));
			PlayerPrefs.DeleteAll();
			PlayerLoop.Reset();
			Assert.False(PlayerPrefs.HasKey("SelectedVenue"));
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", before);
			Directory.Delete(dir, true);
		}
	}
}
